/*
 * On start, writes the lowest step count stored under "steps" into the textLabel object.
 */
using UnityEngine;

public class exitcountlabel : MonoBehaviour {
	
	void Start () {
		int amount = PlayerPrefs.GetInt("steps");
		GameObject.Find("textLabel").GetComponent<UILabel>().text = "ignaz is free!\n----\n\nyour best result so far: " + amount + " steps.\ntry to get less next time!";
	}

	// Update is called once per frame
	void Update () {
	
	}
}
