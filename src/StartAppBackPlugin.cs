using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// The ad is loaded at start so it is ready when back is pressed.
		StartAppWrapper.loadAd ();
	}
	
	// Update is called once per frame
	void Update () {

		// Escape is the Android back key; its release shows an ad and exits.
		if( Input.GetKeyUp(KeyCode.Escape) ){
			showAdAndExit();
		}
	}

	void showAdAndExit() {
		StartAppWrapper.showAdAndExit ();
	}
}
