/*
 * Shows the end-of-run summary that MyCarMovement saved (coins, distance, score) and keeps the
 * best score. Each Update compares the saved score with "HighScorer" and stores the higher one.
 * OnGUI draws the panel and offers a replay of the TestTrack scene, or a return to the menu after
 * an interstitial ad.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public Texture2D background;
	public Texture2D gameOverBox;
	public Texture2D replayBtn;
	public Texture2D menuBtn;
	public Texture2D line;

	GUIStyle style;

	// Use this for initialization
	void Start () 
	{
		style = new GUIStyle();
	}
	
	// Update is called once per frame
	void Update () 
	{
		float currentScore = PlayerPrefs.GetFloat("Score");
		float highScore = PlayerPrefs.GetFloat("HighScorer");
		
		// This runs every frame, but after the first write the two values are equal, so later
		// frames store the same number again.
		if(currentScore >= highScore)
		{
			highScore = currentScore;
			PlayerPrefs.SetFloat("HighScorer", highScore);
		}
		

	}

	void OnGUI()
	{
		// Style properties are reapplied on each OnGUI call; the bold yellow 30-point text is
		// shared by every label below.
		style.fontSize = 30;
		style.fontStyle = FontStyle.Bold;
		style.normal.textColor = Color.yellow;

		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), background);

		//Box
		GUI.DrawTexture
			(new Rect((Screen.width*0.1f), (Screen.height*0.25f),
			          (Screen.width*0.8f), (Screen.height*0.5f)), gameOverBox);		

		//Coins Text
		GUI.Label(new Rect((Screen.width*0.18f), (Screen.height*0.37f),
		                   (Screen.width*0.1f), (Screen.height*0.1f)), "Coins Collected", style);

		// Coins were saved as a float, so they are read back with GetFloat to match.
		GUI.Label(new Rect((Screen.width*0.59f), (Screen.height*0.37f),
		                   (Screen.width*0.1f), (Screen.height*0.1f)), string.Empty + PlayerPrefs.GetFloat("Coins"), style);

		//Distance Text
		GUI.Label(new Rect((Screen.width*0.18f), (Screen.height*0.47f),
		                   (Screen.width*0.1f), (Screen.height*0.1f)), "Distance Travelled", style);
		
		GUI.Label(new Rect((Screen.width*0.59f), (Screen.height*0.47f),
		                   (Screen.width*0.1f), (Screen.height*0.1f)), string.Empty + PlayerPrefs.GetFloat("Distance")+ " m", style);
		                  
		//Score Text
		GUI.Label(new Rect((Screen.width*0.18f), (Screen.height*0.57f),
		                   (Screen.width*0.1f), (Screen.height*0.1f)), "Total Score", style);
		
		GUI.Label(new Rect((Screen.width*0.59f), (Screen.height*0.57f),
		                   (Screen.width*0.1f), (Screen.height*0.1f)), string.Empty + PlayerPrefs.GetFloat("Score"), style);
		

		//Replay Button
		if(GUI.Button(new Rect((Screen.width*0.2f), (Screen.height*0.65f),
		                         (Screen.width*0.3f), (Screen.height*0.07f)), replayBtn, "label"))
		{
			// Loads TestTrack by name instead of reloading, so replay always goes to that scene.
			Application.LoadLevel("TestTrack");
		}
		//Menu Button
		if(GUI.Button(new Rect((Screen.width*0.55f), (Screen.height*0.65f),
		                       (Screen.width*0.3f), (Screen.height*0.07f)), menuBtn, "label"))
		{
			AdMob.showInterstitial();
			Application.LoadLevel("MainMenu");
		}

	
	}

}
