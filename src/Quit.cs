/*
 * Draws a quit dialog: yes closes the application, no returns to MainMenu, and a third button
 * opens an external page.
 */
using UnityEngine;

public class Quit : MonoBehaviour {
    
	public Texture2D background;
	public Texture2D yesBtn;
	public Texture2D noBtn;
	public Texture2D rateBtn;
	
	public Texture2D quitBox;
	
    void Start () {
        
    }
    
	void Update () {
        
    }
	
	void OnGUI()
	{
		GUI.DrawTexture( new Rect( 0, 0, Screen.width, Screen.height), background );
		
		GUI.DrawTexture( new Rect( Screen.width*0.1f, Screen.height*0.35f, Screen.width*0.8f, Screen.height*0.3f), quitBox );
		
		// The buttons use the "label" style so only their textures show, and their positions and
		// sizes are screen fractions, so the layout scales with resolution.
		if (GUI.Button ( new Rect(Screen.width*0.2f, Screen.height * 0.46f, Screen.width*0.25f, Screen.height*0.07f), yesBtn, "label"))
		{
			Application.Quit();
		}
        
        if(GUI.Button ( new Rect(Screen.width*0.55f, Screen.height*0.46f, Screen.width*0.25f, Screen.height*0.07f), noBtn, "label"))
		{
			Application.LoadLevel("MainMenu");
		}
        
        if(GUI.Button ( new Rect(Screen.width*0.34f, Screen.height*0.54f, Screen.width*0.3f, Screen.height*0.2f), rateBtn, "label"))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.roadgame&hl=en");
		}
	}
}
