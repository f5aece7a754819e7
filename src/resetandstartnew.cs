using UnityEngine;

public class resetandstartnew : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Opens a new ten-second input window on click without reloading the level.
	/// </summary>
	void OnClick(){
		inputstring.Instance.startInput();
		numbersToTrack.Instance.updateStatusLabel();
	}

}
