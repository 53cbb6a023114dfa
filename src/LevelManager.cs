/*
 * Handles pausing, finishing and losing a level by freezing time with timeScale 0 and showing the
 * matching panel, and loads scenes for the buttons. Ads only clears adBool, and Resume sets it
 * again.
 */
using UnityEngine;
using admob;

public class LevelManager : MonoBehaviour {
	public GameObject pausePanel;
	public GameObject levelCompletePanel;
	public GameObject gameOverPanel;
	public bool adBool=true;
	public float timer=8;
	// Use this for initialization
	void Start ()
	{

		adBool=true;

		Time.timeScale=1;

	
	}
	
	// Update is called once per frame
	void Update () 
	{


	}
	public void Pause()
	{
		Time.timeScale=0;
		pausePanel.SetActive(true);

		Ads ();

	}
	public void Resume()
	{
		pausePanel.SetActive(false);
		Time.timeScale=1;
		adBool=true;
	}
	public void Restart()
	{
		// Reloading does not restore timeScale; Start sets it back to 1 in the new scene.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void NextLevel()
	{
		Application.LoadLevel("CarSelection");
	}
	public void MainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
	public void LevelComplete()
	{
		Time.timeScale=0;
		levelCompletePanel.SetActive(true);

		Ads ();

	}
	public void GameOver()
	{
		Time.timeScale=0;
		gameOverPanel.SetActive(true);

		Ads ();
	
	}


	public void Back()
	{
		// Loads the scene one build index below the current one.
		Application.LoadLevel(Application.loadedLevel-1);
	
	}

	public void Ads()
	{
		if(adBool)
		{
			adBool=false;

		}
	}

}
