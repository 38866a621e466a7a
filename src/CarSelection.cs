/*
 * Draws a full-screen background with three car buttons; a tap on one stores its index, 0 to 2, as
 * the int "Players" in PlayerPrefs and asks for the TestTrack level.
 */
using UnityEngine;

/// <summary>
/// Car selection; each button saves the chosen car under "Players" and loads the track.
/// </summary>
public class CarSelection : MonoBehaviour {

	public Texture2D background;
	public Texture2D car1Btn;
	public Texture2D car2Btn;
	public Texture2D car3Btn;

	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), background);

		// The buttons span 5–33%, 36–64% and 67–95% of the screen width, so taps between them
		// select nothing.
		if(GUI.Button(new Rect((Screen.width*0.05f), (Screen.height*0.35f),
		                       (Screen.width*0.28f), (Screen.height*0.3f)), car1Btn, "label"))
		{
			Select(0);
		}
		if(GUI.Button(new Rect((Screen.width*0.36f), (Screen.height*0.35f),
		                       (Screen.width*0.28f), (Screen.height*0.3f)), car2Btn, "label"))
		{
			Select(1);
		}
		if(GUI.Button(new Rect((Screen.width*0.67f), (Screen.height*0.35f),
		                       (Screen.width*0.28f), (Screen.height*0.3f)), car3Btn, "label"))
		{
			Select(2);
		}
	}

	void Select(int car)
	{
		PlayerPrefs.SetInt("Players", car);
		Application.LoadLevel("TestTrack");
	}
}
