using UnityEngine;

/// <summary>
/// Music switch checked each frame: "Audio" equal to 2 mutes this source, any other value,
/// including unset 0, plays it.
/// </summary>
public class MusicOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Music
		if(PlayerPrefs.GetInt("Audio") == 2)
		{
			gameObject.GetComponent<AudioSource>().enabled = false;
		}
		else if(PlayerPrefs.GetInt("Audio") == 1)
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
		}
		else gameObject.GetComponent<AudioSource>().enabled = true;

	}
}
