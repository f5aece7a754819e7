/*
 * Holds counters shared through Instance: inputstring increments stepcount, levelmanager sets
 * levelcount, and updateStatusLabel writes both into the statusLabel object's text.
 */
using UnityEngine;

public class numbersToTrack : MonoBehaviour {

	public static numbersToTrack Instance;

	//here are the numbers to track
	public int deathcount;
	public int levelcount;
	public int weaponcount;
	public int stepcount;

	public GameObject statusstring;

	void Awake(){
		Instance = this;
		// Found in Awake so other scripts can refresh the label from their own Start.
		statusstring = GameObject.Find("statusLabel");
	}

	void Start () {
		deathcount = 0;
		levelcount = 0;
		weaponcount = 0;
		stepcount = 0;

		AudioController.PlayMusic("snu");
	}

	public void updateStatusLabel(){
		statusstring.GetComponent<UILabel>().text = "level: "+ levelcount + "\nsteps: " + stepcount;

	}

	// Update is called once per frame
	void Update () {
	
	}
}
