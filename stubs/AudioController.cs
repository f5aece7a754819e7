// Stand-in for the audio toolkit's AudioController: there is no sound device here, so it prints
// what would play.
using UnityEngine;

public static class AudioController
{
	public static void Play(string audioID){
		Debug.Log("sound: " + audioID);
	}

	public static void PlayMusic(string audioID){
		Debug.Log("music: " + audioID);
	}
}
