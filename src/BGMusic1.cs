/*
 * Plays the AudioSource once at start if the Music preference is 1, and otherwise stops it.
 */
using UnityEngine;

public class BGMusic1 : MonoBehaviour {
void Start () {
	if (PlayerPrefs.GetInt("Music") == 1) {
if (!GetComponent<AudioSource>().isPlaying) {
GetComponent<AudioSource>().Play ();
} 
} else {
GetComponent<AudioSource>().Stop();}
}
	
	void Update () {
	
	}
	}
