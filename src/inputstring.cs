/*
 * Runs the input-then-replay loop of a grid puzzle. startInput opens a ten-second window: Update
 * records arrow keys into inputchain (as jumps after space), and a slider counts down. When the
 * window closes, handleInputString replays one entry every half second. Each step moves the
 * player's transform at once, tweens playergraphics, and shows the previous, current and next
 * steps as sprites. A goal, wall or pit collision clears the chain to -1, so the replay stops at
 * its next step and reloads levelmanager's currentLevel, which goalReached has already advanced.
 * Reloading level 3 or higher calls startInput again.
 */
using UnityEngine;
using System.Collections;

public class inputstring : MonoBehaviour {

	/// <summary>
	/// Set in Awake so levelmanager and button scripts can call this component; the last instance
	/// to wake is the one kept.
	/// </summary>
	public static inputstring Instance;
	public bool inputStringOpen;
	/// <summary>
	/// Recorded moves, with -1 for an empty slot: 1 to 4 are single steps up, down, left and right,
	/// and 10 to 40 are the same directions as two-cell jumps.
	/// </summary>
	public int[] inputchain = new int[100];
	/// <summary>
	/// Next slot that Update writes to; set back to 0 each time the window opens.
	/// </summary>
	public int inputstringPosition;
	
	public GameObject player;
	
	public GameObject leftDirection;
	public GameObject middleDirection;
	public GameObject rightDirection;
	public GameObject countdown;

	/// <summary>
	/// Set when the goal is reached or a restart is scheduled; didReachEndOfInputString and
	/// levelmanager's delayed collider routine clear it.
	/// </summary>
	public bool nextLevelAlreadyLoaded = false;

	/// <summary>
	/// Multiplier for the next arrow. Space sets it to 10, and the next arrow multiplies its code
	/// by it and drops it back to 1, so space then up stores 10.
	/// </summary>
	private int jumpmodifier = 1;

	void Awake(){
		Instance = this;
	}

	void Start () {
		// Found by name, so the scene needs objects named player, LeftDirection, MiddleDirection,
		// RightDirection and Countdown.
		player = GameObject.Find("player");

		leftDirection =  GameObject.Find("LeftDirection");
		middleDirection = GameObject.Find("MiddleDirection");
		rightDirection = GameObject.Find("RightDirection");
		countdown = GameObject.Find("Countdown");

		resetinputchain();
		leftDirection.GetComponent<UISprite>().spriteName = "empty";
		middleDirection.GetComponent<UISprite>().spriteName = "empty";
		rightDirection.GetComponent<UISprite>().spriteName = "empty";
	}

	public void startInput(){
		// Each call starts its own coroutine run, since opening, counting down and replaying all
		// wait on real seconds.
		StartCoroutine(openTheInputString());
	}

	//set every direction to -1(empty)
	private void resetinputchain(){
		for (int i = 0; i < inputchain.Length; i++) {
			inputchain[i] = -1;
		}
	}

	//handle the countdown for the input chain
	//!!!Currently a Hack to get a waitingtime between the updates
	private IEnumerator handleCountdown(){
		// Nine one-second steps each lower the slider by 0.1, so a slider that starts at 1 reads
		// about 0.1 when the ten-second window closes. The final wait pads the routine to ten
		// seconds.
		yield return new WaitForSeconds(1);
		countdown.GetComponent<UISlider>().sliderValue -= 0.1f;
		yield return new WaitForSeconds(1);
		countdown.GetComponent<UISlider>().sliderValue -= 0.1f;
		yield return new WaitForSeconds(1);	
		countdown.GetComponent<UISlider>().sliderValue -= 0.1f;
		yield return new WaitForSeconds(1);
		countdown.GetComponent<UISlider>().sliderValue -= 0.1f;
		yield return new WaitForSeconds(1);
		countdown.GetComponent<UISlider>().sliderValue -= 0.1f;
		yield return new WaitForSeconds(1);
		countdown.GetComponent<UISlider>().sliderValue -= 0.1f;
		yield return new WaitForSeconds(1);
		countdown.GetComponent<UISlider>().sliderValue -= 0.1f;
		yield return new WaitForSeconds(1);
		countdown.GetComponent<UISlider>().sliderValue -= 0.1f;
		yield return new WaitForSeconds(1);
		countdown.GetComponent<UISlider>().sliderValue -= 0.1f;
		yield return new WaitForSeconds(1);
	}

	//opening the input string for certain time.
	private IEnumerator openTheInputString(){
		Debug.Log ("open chain");
		// Update records keys only while this is true.
		inputStringOpen = true;
		inputstringPosition = 0;
		// Clearing every slot to -1 lets the replay stop at the first unused slot.
		resetinputchain();

		// Started without waiting for it, so the countdown runs alongside the ten-second wait
		// below.
		StartCoroutine(handleCountdown());
		
		yield return new WaitForSeconds(10);
		inputStringOpen = false;
		Debug.Log ("close chain");

		// Replay begins only after input is closed, so no keys are recorded while the player
		// moves.
		StartCoroutine(handleInputString());

		// Refills the slider for the next window.
		countdown.GetComponent<UISlider>().sliderValue = 1;
	}

	//translate number to string name to get the spritenanmes!
	private string intToStringName(int code){
		//NORMAL!
		if(code == 1){
			return "up";
		}else if(code == 2){
			return "down";
		}else if(code == 3){
			return "left";
		}else if(code == 4){
			return "right";
		}else if(code == -1){
			return "empty";
		//JUMP!
		}else if(code == 10){
			// Jump codes are the single-step codes times 10, produced by jumpmodifier in Update.
			return "jumpUp";
		}else if(code == 20){
			return "jumpDown";
		}else if(code == 30){
			return "jumpleft";
		}else if(code == 40){
			return "jumpRight";
		}

		return "error";

	}

	//scroll through the input chain. shift the spirites!
	private void handleDirectionDisplay(int chainpos){
		// At the first step there is no previous entry, so the left slot is blank. The right slot
		// shows the following entry, which reads empty once the chain ends. For example, chain [1,
		// 10, -1] at position 1 shows up, jumpUp, empty.
		if(chainpos == 0){
			leftDirection.GetComponent<UISprite>().spriteName = "empty";
			middleDirection.GetComponent<UISprite>().spriteName = intToStringName(inputchain[chainpos]);
			rightDirection.GetComponent<UISprite>().spriteName = intToStringName(inputchain[chainpos+1]);
		}else{
			leftDirection.GetComponent<UISprite>().spriteName = intToStringName(inputchain[chainpos-1]);
			middleDirection.GetComponent<UISprite>().spriteName = intToStringName(inputchain[chainpos]);
			rightDirection.GetComponent<UISprite>().spriteName = intToStringName(inputchain[chainpos+1]);
		}
	}
	
	//move the player on the fucking gameboard!
	private void movePlayer(int j){

		// Each replayed non-empty entry counts as one step, jumps included, and the label is
		// refreshed at once.
		numbersToTrack.Instance.stepcount++;
		numbersToTrack.Instance.updateStatusLabel();

		//YO THIS IS SO NORMAL FUCK YEAH

		if(inputchain[j] == 1){
			// The logical player transform moves straight to the new cell, while the tween slides
			// the visible playergraphics there over 0.5 s, matching the half-second gap between
			// replay steps.
			Vector3 up = player.transform.position;
			up.y = up.y + 1;
			iTween.MoveTo(GameObject.Find("playergraphics"), iTween.Hash("position", up, "time", 0.5f, "easetype" , "linear"));
			player.transform.position = up;

		}else if(inputchain[j] == 2){
			Vector3 down = player.transform.position;
			down.y = down.y -1;
			player.transform.position = down;
			iTween.MoveTo(GameObject.Find("playergraphics"), iTween.Hash("position", down, "time", 0.5f, "easetype" , "linear"));

		}else if(inputchain[j] == 3){
			Vector3 left = player.transform.position;
			left.x = left.x -1;
			player.transform.position = left;
			iTween.MoveTo(GameObject.Find("playergraphics"), iTween.Hash("position", left, "time", 0.5f, "easetype" , "linear"));

		}else if(inputchain[j] == 4){
			Vector3 right = player.transform.position;
			right.x = right.x + 1;
			player.transform.position = right;
			iTween.MoveTo(GameObject.Find("playergraphics"), iTween.Hash("position", right, "time", 0.5f, "easetype" , "linear"));
		}

		//BUT NOW COMES THE JUMPY BIT!
		if(inputchain[j] == 10){
			// Jump codes move two cells along the same axis in one step, for example from y = 3 to
			// y = 5.
			Vector3 up = player.transform.position;
			up.y = up.y + 2;
			player.transform.position = up;
			iTween.MoveTo(GameObject.Find("playergraphics"), iTween.Hash("position", up, "time", 0.5f, "easetype" , "linear"));
			
		}else if(inputchain[j] == 20){
			Vector3 down = player.transform.position;
			down.y = down.y - 2;
			player.transform.position = down;
			iTween.MoveTo(GameObject.Find("playergraphics"), iTween.Hash("position", down, "time", 0.5f, "easetype" , "linear"));
			
		}else if(inputchain[j] == 30){
			Vector3 left = player.transform.position;
			left.x = left.x - 2;
			player.transform.position = left;
			iTween.MoveTo(GameObject.Find("playergraphics"), iTween.Hash("position", left, "time", 0.5f, "easetype" , "linear"));

		}else if(inputchain[j] == 40){
			Vector3 right = player.transform.position;
			right.x = right.x + 2;
			player.transform.position = right;
			iTween.MoveTo(GameObject.Find("playergraphics"), iTween.Hash("position", right, "time", 0.5f, "easetype" , "linear"));
		}

	}
	
	//boom
	private IEnumerator handleInputString(){
		yield return new WaitForSeconds(0);
		Debug.Log ("handle input start");
		//scroll through the array
		for (int j = 0; j < inputchain.Length; j++) {
			// The first -1 ends the replay, whether input ran out there or a collision cleared the
			// chain; entries after it are never read.
			if(inputchain[j] != -1){
				movePlayer(j);
				handleDirectionDisplay(j);
			}else{
				Debug.Log ("did reach end of input");
				// Waits for the last tween, then reloads currentLevel: the next level if
				// goalReached ran, the same level otherwise.
				yield return new WaitForSeconds(.5f);
				levelmanager.Instance.loadLevel(levelmanager.Instance.currentLevel);
				break;
			}
			// One move per half second, the same length as each tween.
			yield return new WaitForSeconds(.5f);
		}
		
	}

	/// <summary>
	/// Treats the end of replay as a failure unless a goal or restart set the flag first. It then
	/// clears the flag so the flag counts only once.
	/// </summary>
	private void didReachEndOfInputString(){
		Debug.Log (nextLevelAlreadyLoaded);
		if(!nextLevelAlreadyLoaded){
			didNotReachGoal();
		}else{
			nextLevelAlreadyLoaded = false;
		}
	}

	/// <summary>
	/// Clearing the chain makes handleInputString stop at its next step and reload the current
	/// level.
	/// </summary>
	private void didNotReachGoal(){
		Debug.Log ("not reached goal");
		resetinputchain();
		Debug.Log ("bb");

	}

	private void restartCountDown(){
		Debug.Log("aaa");
		StartCoroutine(startCountDownAgain());
	}

	/// <summary>
	/// After half a second, marks the level as handled, clears the chain and reloads the current
	/// level directly.
	/// </summary>
	private IEnumerator startCountDownAgain(){
		yield return new WaitForSeconds(.5f);
		nextLevelAlreadyLoaded = true;
		resetinputchain();
		levelmanager.Instance.loadLevel(levelmanager.Instance.currentLevel);
	}

	/// <summary>
	/// currentLevel is advanced before the chain is cleared, so the replay loop's reload at the
	/// next -1 loads the following level.
	/// </summary>
	private IEnumerator goalReached(){
		levelmanager.Instance.currentLevel = levelmanager.Instance.currentLevel + 1;
		nextLevelAlreadyLoaded = true;
		resetinputchain();
		Debug.Log ("did reach goal");
		
		yield return new WaitForSeconds(0);
	}
	
	private void didReachGoal(){
		StartCoroutine(goalReached());
	}
	
	// Collision with static objects informs the player on collision point
	void OnCollisionEnter (Collision collision){

		// Only the collider's name decides the outcome. floor is ignored, goal advances, and wall,
		// pit and wall1 to wall7 fail. Only wall, goal and pit play a sound, and names not listed
		// do nothing.
		if(collision.collider.gameObject.name.Equals("floor")){
			//do nothing
		}else if(collision.collider.gameObject.name.Equals("wall")){
			Debug.Log ("omg wall " + collision.collider.gameObject.name);
			didNotReachGoal();
			AudioController.Play("wall");
		}else if(collision.collider.gameObject.name.Equals("goal")){
			Debug.Log ("omg goal");
			didReachGoal();
			AudioController.Play("goal");
		}else if(collision.collider.gameObject.name.Equals("pit")){
			Debug.Log ("omg pit");
			didNotReachGoal();
			AudioController.Play("pit");
		}else if(collision.collider.gameObject.name.Equals("wall1")){
			Debug.Log ("omg wall " + collision.collider.gameObject.name);
			didNotReachGoal();
		}else if(collision.collider.gameObject.name.Equals("wall2")){
				Debug.Log ("omg wall " + collision.collider.gameObject.name);
				didNotReachGoal();
		}else if(collision.collider.gameObject.name.Equals("wall3")){
					Debug.Log ("omg wall " + collision.collider.gameObject.name);
					didNotReachGoal();
		}else if(collision.collider.gameObject.name.Equals("wall4")){
					Debug.Log ("omg wall " + collision.collider.gameObject.name);
					didNotReachGoal();
		}else if(collision.collider.gameObject.name.Equals("wall5")){
					Debug.Log ("omg wall " + collision.collider.gameObject.name);
					didNotReachGoal();
		}else if(collision.collider.gameObject.name.Equals("wall6")){
					Debug.Log ("omg wall " + collision.collider.gameObject.name);
					didNotReachGoal();
		}else if(collision.collider.gameObject.name.Equals("wall7")){
					Debug.Log ("omg wall " + collision.collider.gameObject.name);
					didNotReachGoal();
		}

			}
		
	void Update () {

		// Each arrow writes the next slot and advances inputstringPosition; several arrows pressed
		// in one frame are stored in the order up, down, left, right.
		if(inputStringOpen){

			if(Input.GetKeyDown("up")){
				// A pending jump turns 1 into 10; the modifier then falls back to 1, so only one
				// arrow becomes a jump.
				inputchain[inputstringPosition] = 1 * jumpmodifier;
				inputstringPosition = inputstringPosition +1;

				if(jumpmodifier > 1){
					jumpmodifier = 1;
				}
			}	

			if(Input.GetKeyDown("down")){
				inputchain[inputstringPosition] = 2 * jumpmodifier;
				inputstringPosition = inputstringPosition +1;

				if(jumpmodifier > 1){
					jumpmodifier = 1;
				}
			}

			if(Input.GetKeyDown("left")){
				inputchain[inputstringPosition] = 3 * jumpmodifier;
				inputstringPosition = inputstringPosition +1;

				if(jumpmodifier > 1){
					jumpmodifier = 1;
				}
			}
			
			if(Input.GetKeyDown("right")){
				inputchain[inputstringPosition] = 4 * jumpmodifier;
				inputstringPosition = inputstringPosition +1;

				if(jumpmodifier > 1){
					jumpmodifier = 1;
				}
			}

			// Space only arms the next arrow; pressing it twice still gives 10, not 100.
			if(Input.GetKeyDown("space")){
				jumpmodifier = 10;
			}


		}
	}
}
