/*
 * Builds each level by destroying everything under the spielfeld object and instantiating the
 * matching level prefab there, then refreshes the status label through numbersToTrack. Levels 1
 * and 2 show tutorial images. Levels 3 to 10 hide them and call inputstring.startInput, so each
 * load opens a new input window. Level 11 saves the lowest step count to PlayerPrefs and switches
 * to the exit scene. The player's collider is turned off on every load and turned back on a few
 * frames later in LateUpdate, once the player is placed on the level's start object.
 */
using UnityEngine;
using System.Collections;

public class levelmanager : MonoBehaviour {

	public static levelmanager Instance;
	/// <summary>
	/// Counts from 1; inputstring's goalReached advances it, and the replay loop reloads whatever
	/// it holds.
	/// </summary>
	public int currentLevel;

	//THIS IS THE STUFF THAT WAS IN STRING
	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	public GameObject level6;
	public GameObject level7;
	public GameObject level8;
	public GameObject level9;
	public GameObject level10;

	//the tuturial images
	public GameObject tutorial1;
	public GameObject tutorial2;
	public GameObject tutorialbutton; //the button that starts the game

	/// <summary>
	/// Eleven slots, of which Awake fills the first ten. loadLevel reads only its Length, which
	/// lets level numbers up to 11 pass the guard.
	/// </summary>
	private GameObject[] levels = new GameObject[11];

	/// <summary>
	/// Set whenever a level clone is placed; it starts the collider countdown in LateUpdate.
	/// </summary>
	private bool setPlayerToStart = false;
	 
	private int playercolliderCountdown;
	private bool playercollideroff = false;

	void Awake(){
		Instance = this;
		levels[0] = level1;
		levels[1] = level2;
		levels[2] = level3;
		levels[3] = level4;
		levels[4] = level5;
		levels[5] = level6;
		levels[6] = level7;
		levels[7] = level8;
		levels[8] = level9;
		levels[9] = level10;
	}

	void Start () {
		currentLevel = 1;
		loadLevel(currentLevel);
		Debug.Log("current levels: " + levels.Length);

		// Seeds the stored best with 1000 each time this scene starts, so a run that reaches level
		// 11 in fewer steps replaces it.
		PlayerPrefs.SetInt("steps", 1000);

	}
	
	public void loadLevel(int levelnumber){
		Debug.Log("loadlevel"+levelnumber);
		GameObject spielfeld = GameObject.Find("spielfeld");

		// With the collider off, no collision fires while the old level is removed and before the
		// player is moved to the new start.
		GameObject.Find("player").GetComponent<BoxCollider>().enabled = false;
		numbersToTrack.Instance.levelcount = levelnumber;
		numbersToTrack.Instance.updateStatusLabel();

		// Destroy takes effect at the end of the frame, so the old children still exist for the
		// rest of this call.
		foreach (Transform child in spielfeld.transform) {
			Object.Destroy(child.gameObject);
		}
			
		// levels.Length is 11, so this admits level numbers up to 11, which the branches below
		// handle one by one.
		if(levels.Length >= levelnumber){

			GameObject clone = null;

			if(levelnumber == 1){
				Debug.Log("me");
				clone = Instantiate(level1) as GameObject;
				tutorial1.SetActive(true);
			}else if(levelnumber == 2){
				clone = Instantiate(level2) as GameObject;
				tutorial1.SetActive(false);
				tutorial2.SetActive(true);
			}else if(levelnumber == 3){
				clone = Instantiate(level3) as GameObject;
				tutorial2.SetActive(false);
				tutorialbutton.SetActive(false);
				inputstring.Instance.startInput();
				numbersToTrack.Instance.updateStatusLabel();
			}else if(levelnumber == 4){
				clone = Instantiate(level4) as GameObject;
				tutorial2.SetActive(false);
				tutorialbutton.SetActive(false);
				inputstring.Instance.startInput();
				numbersToTrack.Instance.updateStatusLabel();
			}else if(levelnumber == 5){
				clone = Instantiate(level5) as GameObject;
				tutorial2.SetActive(false);
				tutorialbutton.SetActive(false);
				inputstring.Instance.startInput();
				numbersToTrack.Instance.updateStatusLabel();
			}else if(levelnumber == 6){
				clone = Instantiate(level6) as GameObject;
				tutorial2.SetActive(false);
				tutorialbutton.SetActive(false);
				inputstring.Instance.startInput();
				numbersToTrack.Instance.updateStatusLabel();
			}else if(levelnumber == 7){
				clone = Instantiate(level7) as GameObject;
				tutorial2.SetActive(false);
				tutorialbutton.SetActive(false);
				inputstring.Instance.startInput();
				numbersToTrack.Instance.updateStatusLabel();
			}else if(levelnumber == 8){
				clone = Instantiate(level8) as GameObject;
				tutorial2.SetActive(false);
				tutorialbutton.SetActive(false);
				inputstring.Instance.startInput();
				numbersToTrack.Instance.updateStatusLabel();
			}else if(levelnumber == 9){
				clone = Instantiate(level9) as GameObject;
				tutorial2.SetActive(false);
				tutorialbutton.SetActive(false);
				inputstring.Instance.startInput();
				numbersToTrack.Instance.updateStatusLabel();
			}else if(levelnumber == 10){
				clone = Instantiate(level10) as GameObject;
				tutorial2.SetActive(false);
				tutorialbutton.SetActive(false);
				inputstring.Instance.startInput();
				numbersToTrack.Instance.updateStatusLabel();
			}
			else if(levelnumber == 11){
				Debug.Log("load the friggin level");
				int number = PlayerPrefs.GetInt("steps");
				Debug.Log(number);


				// Keeps the lower count: with 1000 stored and 57 steps taken, 57 is saved for the
				// exit scene's label.
				if(number > numbersToTrack.Instance.stepcount){
					PlayerPrefs.SetInt("steps", numbersToTrack.Instance.stepcount);
				}
				Application.LoadLevel("exitscene");
			}

			// Level 11 leaves clone null, so only a prefab load parents the clone, zeroes its
			// position and starts the placement countdown.
			if(clone != null){
				clone.transform.parent = GameObject.Find("spielfeld").transform;
				clone.transform.localPosition = new Vector3(0,0,0);
				setPlayerToStart = true;
			}
		}

	}

	void LateUpdate(){
		if(setPlayerToStart){
			// Trace: in the load frame the count is set to 2 and lowered to 1, the next LateUpdate
			// lowers it to 0, and the third turns the collider back on and moves player and
			// playergraphics to the start object. By then the previous level's children are
			// destroyed.
			playercolliderCountdown = 2;
			playercollideroff = true;
		}

		if(playercollideroff && playercolliderCountdown > 0){
			Debug.Log("playercol -");
			playercolliderCountdown -= 1;
			setPlayerToStart = false;
		}else if(playercollideroff && playercolliderCountdown == 0){
			Debug.Log("enable col");
			GameObject.Find("player").GetComponent<BoxCollider>().enabled = true;
			playercollideroff = false;
			GameObject.Find("player").transform.position = GameObject.Find("start").transform.position;
			iTween.MoveTo(GameObject.Find("playergraphics"), iTween.Hash("position", GameObject.Find("start").transform.position, "time", 0.5f, "easetype" , "linear"));

		}

	}

	/// <summary>
	/// Two seconds after it starts, turns the player's collider back on and clears inputstring's
	/// nextLevelAlreadyLoaded flag.
	/// </summary>
	private IEnumerator enablePlayerColliderLater(){
		yield return new WaitForSeconds(2);
		GameObject.Find("player").GetComponent<BoxCollider>().enabled = true;
		inputstring.Instance.nextLevelAlreadyLoaded = false;
	}

	void Update () {
	
	}
}
