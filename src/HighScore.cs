/*
 * Shows the best score stored under "HighScorer", the key GameOver maintains, over a full-screen
 * background, and returns to MainMenu when Escape, the Android back key, is pressed.
 */
using UnityEngine;

public class HighScore : MonoBehaviour {

	public Texture2D background;
	public Texture2D highScoreBox;

	GUIStyle style;

	// Use this for initialization
	void Start () 
	{
		style = new GUIStyle();	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}
	}

	void OnGUI()
	{
		style.fontSize = 50;
		style.fontStyle = FontStyle.Bold;
		style.normal.textColor = Color.yellow;

		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), background);

		GUI.DrawTexture
			(new Rect((Screen.width*0.1f), (Screen.height*0.25f),
			          (Screen.width*0.8f), (Screen.height*0.5f)), highScoreBox);

		//Top Score Text
		GUI.Label(new Rect((Screen.width*0.35f), (Screen.height*0.45f),
		                   (Screen.width*0.1f), (Screen.height*0.1f)), "Top Score", style);

		// A score that was never saved reads as 0, because GetFloat returns its default for a
		// missing key.
		GUI.Label(new Rect((Screen.width*0.42f), (Screen.height*0.55f),
		                   (Screen.width*0.1f), (Screen.height*0.1f)), string.Empty + PlayerPrefs.GetFloat("HighScorer"), style);
		                  
	}

}
