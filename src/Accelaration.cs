/*
 * Holds a static throttle value v, set to 1 or 0 by input handlers, and switches the pause,
 * loading and resume UI while setting Time.timeScale.
 */
using UnityEngine;

public class Accelaration : MonoBehaviour {
public GameObject Loding;
	public GameObject PauseMenu;
	public GameObject pauseBtn;
	public  static float v=0;
	void Start () {
	v=0;
		Loding.SetActive(false);
		PauseMenu.SetActive(false);
		pauseBtn.SetActive(true);
		Time.timeScale = 1;
	}
	
	void Update () {
	
	}
	
	public void Accelaration1()
	{
		v=1;
	}
	public void Break()
	{
		v=0;
	}
		public void Up()
	{
		v=0;
	}
	
	/// <summary>
	/// Restart and MainMenu show the loading object before starting an asynchronous scene load.
	/// </summary>
	public void Restart () {
		PauseMenu.SetActive(false);
		pauseBtn.SetActive(false);
		Loding.SetActive(true);
		Application.LoadLevelAsync(Application.loadedLevel);
		
	}
	public void MainMenu () {
		PauseMenu.SetActive(false);
		pauseBtn.SetActive(false);
		Loding.SetActive(true);
		Application.LoadLevelAsync("MainMenu");
	}
	public void Resume () {
		PauseMenu.SetActive(false);
		pauseBtn.SetActive(true);
		Time.timeScale = 1;
	}
	/// <summary>
	/// A timeScale of 0 freezes time-scaled updates; Resume and Start set it back to 1.
	/// </summary>
	public void Pause () {
		pauseBtn.SetActive(false);
		PauseMenu.SetActive(true);
		Time.timeScale = 0;
	}
}
