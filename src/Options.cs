/*
 * Shows an options screen with on/off toggles for two settings saved in PlayerPrefs under "Audio"
 * and "Sound", and returns to MainMenu on Escape. Start turns each saved value into a bool. OnGUI
 * draws the matching texture as a clickable label, and a click flips both the bool and the stored
 * value.
 */
using UnityEngine;

public class Options : MonoBehaviour {
    
	public Texture2D background;
	public Texture2D optionBox;
	public Texture2D on;
	public Texture2D off;
    
	private bool audioCheck = true;
	private bool soundCheck = true;
    
    void Start () {
		// Stored 1 means on and 2 means off; an unset key reads 0 and falls through to on, so a
		// fresh install starts with both enabled.
		if(PlayerPrefs.GetInt("Audio") == 1)
			audioCheck = true;
		else if(PlayerPrefs.GetInt("Audio") == 2)
			audioCheck = false;
		else
			audioCheck = true;
        
		if(PlayerPrefs.GetInt("Sound") == 1)
			soundCheck = true;
		else if(PlayerPrefs.GetInt("Sound") == 2)
			soundCheck = false;
		else
			soundCheck = true;
    }

    void Update () {
        if( Input.GetKeyDown( KeyCode.Escape) ){
			AdMob.showInterstitial ();
            Application.LoadLevel("MainMenu");
        }
    }
    
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), background);
		
		// The dialog box is centred horizontally, 80% of the screen wide and 40% high, starting a
		// quarter of the way down.
		GUI.DrawTexture(new Rect(Screen.width * 0.1f, Screen.height * 0.25f, Screen.width*0.8f , Screen.height*0.4f), optionBox);
		
		// For each setting, only one of its two branches draws a button, chosen by the bool, so
		// the same rectangle shows either the on or the off texture.
		if(audioCheck == true && GUI.Button(new Rect(Screen.width *0.7f, Screen.height *0.41f, Screen.width*0.15f , Screen.height*0.09f), on, "label"))
		{
			GUI.Button(new Rect(Screen.width *0.7f, Screen.height *0.41f, Screen.width*0.15f , Screen.height*0.09f), off, "label");
			PlayerPrefs.SetInt("Audio", 2);
			audioCheck = false;
		}
		
		if(soundCheck == true && GUI.Button(new Rect(Screen.width *0.7f, Screen.height *0.51f, Screen.width*0.15f , Screen.height*0.09f), on, "label"))
		{
			GUI.Button(new Rect(Screen.width *0.7f, Screen.height *0.51f, Screen.width*0.15f , Screen.height*0.09f), off, "label");
			PlayerPrefs.SetInt("Sound", 2);
			soundCheck = false;
		}
		
		
		if(audioCheck == false && GUI.Button(new Rect(Screen.width *0.7f, Screen.height *0.41f, Screen.width*0.15f , Screen.height*0.09f), off, "label"))
		{
			GUI.Button(new Rect(Screen.width *0.7f, Screen.height *0.41f, Screen.width*0.15f , Screen.height*0.09f), on, "label");
			PlayerPrefs.SetInt("Audio", 1);
			audioCheck = true;
		}
		
		if(soundCheck == false && GUI.Button(new Rect(Screen.width *0.7f, Screen.height *0.51f, Screen.width*0.15f , Screen.height*0.09f), off, "label"))
		{
			GUI.Button(new Rect(Screen.width *0.7f, Screen.height *0.51f, Screen.width*0.15f , Screen.height*0.09f), on, "label");
			PlayerPrefs.SetInt("Sound", 1);
			soundCheck = true;
		}
		
	}//onGUI
}
