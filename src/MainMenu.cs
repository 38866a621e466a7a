/*
 * Draws the main menu with immediate-mode GUI and sends each button to a scene or a store page.
 * Play raises three flags that show a loading label and two bar segments, then loads car
 * selection. Options, high scores, rate and more each show an interstitial ad first, and Escape
 * leaves for the Quit scene.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public Texture2D background;
	public Texture2D playBtn;
	public Texture2D optionBtn;
	public Texture2D scoreBtn;
	public Texture2D rateBtn;
	public Texture2D moreBtn;
	public Texture2D logo;
	public Texture2D loading;
	public Texture2D loadingBar;
	/// <summary>
	/// All three start false and only the Play button sets them; each enables one piece of the
	/// loading indicator.
	/// </summary>
	public bool loadingCheck = false;
	public bool loading1Check = false;
	public bool loading2Check = false;

	int buttonCheck = 0;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Escape is the Android back key in Unity, so pressing back on the menu goes to the Quit
		// scene.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("Quit");
		}
	}

	//GUI CODE
	void OnGUI()
	{
		//Background
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), background);

		//Logo
		GUI.DrawTexture(new Rect((Screen.width*0.03f), (Screen.height*0.1f),
		         (Screen.width*0.5f), (Screen.height*0.25f)), logo);


		//Play Button
		if(GUI.Button(new Rect((Screen.width*0.2f), (Screen.height*0.4f),
		                       (Screen.width*0.5f), (Screen.height*0.12f)), playBtn, "label"))
		{
			// The draw checks come later in this same OnGUI pass, so the indicator is drawn in the
			// pass that requests the load.
			loadingCheck = true;
			loading1Check = true;
			loading2Check = true;
			Application.LoadLevel("CarSelection");	

		}
		//Option Button
		if(GUI.Button(new Rect((Screen.width*0.25f), (Screen.height*0.5f),
		                       (Screen.width*0.5f), (Screen.height*0.12f)), optionBtn, "label"))
		{
			AdMob.showInterstitial();
			Application.LoadLevel("Options");
		}

		if(loadingCheck)
		{
			//Loading
			GUI.DrawTexture(new Rect((Screen.width*0.03f), (Screen.height*0.77f),
			                         (Screen.width*0.3f), (Screen.height*0.05f)), loading);
		}
		if(loading1Check)
		{
			GUI.DrawTexture(new Rect((Screen.width*0.34f), (Screen.height*0.79f),
			                         (Screen.width*0.03f), (Screen.height*0.025f)), loadingBar);
		}
		if(loading2Check)
		{
			GUI.DrawTexture(new Rect((Screen.width*0.38f), (Screen.height*0.79f),
			                         (Screen.width*0.03f), (Screen.height*0.025f)), loadingBar);
		}

		//HighScore Button
		if(GUI.Button(new Rect((Screen.width*0.4f), (Screen.height*0.75f),
		                       (Screen.width*0.2f), (Screen.height*0.13f)), scoreBtn, "label"))
		{
			AdMob.showInterstitial();
			Application.LoadLevel("HighScores");
		}
		//Rate Button
		if(GUI.Button(new Rect((Screen.width*0.6f), (Screen.height*0.75f),
		                       (Screen.width*0.2f), (Screen.height*0.13f)), rateBtn, "label"))
		{
			AdMob.showInterstitial();
			// Hands the app's store listing URL to the system handler.
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dratelin.shoot.drive.car.race&hl=en");
		}
		//More Button
		if(GUI.Button(new Rect((Screen.width*0.8f), (Screen.height*0.75f),
		                       (Screen.width*0.2f), (Screen.height*0.13f)), moreBtn, "label"))
		{
			AdMob.showInterstitial();
			// Opens a store search page the same way.
			Application.OpenURL("https://play.google.com/store/search?q=dratelin&hl=en");
		}

	}


}
