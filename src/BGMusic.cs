/*
 * Each frame, plays the AudioSource when the Music preference is 1, and otherwise stops it.
 */
using UnityEngine;

public class BGMusic : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	if (PlayerPrefs.GetInt("Music") == 1) {
if (!GetComponent<AudioSource>().isPlaying) {
GetComponent<AudioSource>().Play ();
} 
} else {
GetComponent<AudioSource>().Stop();
	}
}
}
