/*
 * Lets the player pick one of ten levels and then load it. Each downN method stores its number in
 * the level field and in PlayerPrefs under "level". play hides the ten buttons, shows the loading
 * page and starts LoadSelectLevel, which loads the scene named "Level" plus that number. A downN
 * call is meant to come before play.
 */
using UnityEngine;
using System.Collections;

public class LevelSelection : MonoBehaviour {
	public GameObject lodingpage;
	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public GameObject btn4;
	public GameObject btn5;
	public GameObject btn6;
	public GameObject btn7;
	public GameObject btn8;
	public GameObject btn9;
	public GameObject btn10;

	bool play1;
	int Level;
	/// <summary>
	/// Defaults to 1, so calling play before any downN method loads "Level1".
	/// </summary>
	int level = 1;

	void Start(){
		// Keeps this object alive through the scene load that LoadSelectLevel starts.
		DontDestroyOnLoad (gameObject);
		
		Level = PlayerPrefs.GetInt ("Level");
		
	}

	void play(){
		lodingpage.SetActive (true);
		btn1.SetActive (false);
		btn2.SetActive (false);
		btn3.SetActive (false);
		btn4.SetActive (false);
		btn5.SetActive (false);
		btn6.SetActive (false);
		btn7.SetActive (false);
		btn8.SetActive (false);
		btn9.SetActive (false);
		btn10.SetActive (false);
		StartCoroutine (LoadSelectLevel ());
	}



	IEnumerator LoadSelectLevel(){
		Handheld.StartActivityIndicator ();
		// The scene name is built by concatenation, so after down7 this loads "Level7".
		Application.LoadLevel ("Level"+ level);
		yield return new WaitForSeconds (0f);
	}

	/// <summary>
	/// Every downN writes the same "level" key, so the last one pressed wins.
	/// </summary>
	void down1(){
		level = 1;
		PlayerPrefs.SetInt ("level", level);
	
	}

	void down2(){
		level = 2;
		PlayerPrefs.SetInt ("level", level);
	}

	void down3(){
		level = 3;
		PlayerPrefs.SetInt ("level", level);
	}

	void down4(){
		level = 4;
		PlayerPrefs.SetInt ("level", level);
	}

	void down5(){
		level = 5;
		PlayerPrefs.SetInt ("level", level);
	}

	void down6(){
		level = 6;
		PlayerPrefs.SetInt ("level", level);
	}

	void down7(){
		level = 7;
		PlayerPrefs.SetInt ("level", level);
		}

	void down8(){
		level = 8;
		PlayerPrefs.SetInt ("level", level);
	}

	void down9(){
		level = 9;
		PlayerPrefs.SetInt ("level", level);
	}

	void down10(){
		level = 10;
		PlayerPrefs.SetInt ("level", level);
	}


}
