using UnityEngine;

public class introbutton : MonoBehaviour {

	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	//LOAD THAT FUCKING LEVEL
	private void OnClick(){
		// The scene is loaded by name, so "level1" must be in the build settings.
		Application.LoadLevel("level1");
	}
}
