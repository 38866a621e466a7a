/*
 * Runs the in-race HUD and the pause screen. Start caches the player's movement and coin
 * components and the Fire on the pivot, then starts ads. Each Update syncs the time scale and the
 * fire button with the pause flag, pauses on Escape, and recomputes distance and score. OnGUI then
 * draws either the pause overlay with resume, restart and menu buttons or the gameplay readouts
 * from those values. EnemyScript adds to blastScore and MyCarMovement reads it for the saved
 * score.
 */
using UnityEngine;

public class GUIScript : MonoBehaviour {

	public Texture pause_icon;
	public Texture score_icon;
	public Texture speed_icon;
	public Texture distance_icon;
	public Texture left_icon;
	public Texture right_icon;
	public Texture coins_icon;
	public Texture bullet_icon;
	public Texture2D pausedBox;
	public Texture2D restartBtn;
	public Texture2D resumeBtn;
	public Texture2D menuBtn;

	MyCarMovement myCar;
	CoinCollection myCarCoins;
	Fire fire;

	GUIStyle style;

	float score;
	float dist;
	float NOSdist;

	public bool pause = false;

	public Texture2D background;
	public GameObject fireBtn;

	/// <summary>
	/// Points from destroyed enemies, 100 per kill; they are part of both the live score here and
	/// the final score MyCarMovement saves.
	/// </summary>
	public float blastScore;
	// Use this for initialization
	void Start () 
	{

		myCar = GameObject.Find("Player").GetComponent<MyCarMovement>();
		myCarCoins = GameObject.Find("Player").GetComponent<CoinCollection>();
		fire = GameObject.Find("Pivot").GetComponent<Fire>();

		style = new GUIStyle();

		AdMob.SetLayoutPosition(Gravity.BOTTOM);
		AdMob.SetBannerPosition(Gravity.BOTTOM);
		AdMob.startAdMob();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Applied every frame, so setting pause from anywhere freezes or resumes time-scaled
		// motion on the next Update.
		if(pause)
		{
			Time.timeScale = 0;
			fireBtn.SetActive(false);
		}
		else 
		{
			Time.timeScale = 1;
			fireBtn.SetActive(true);
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			AdMob.showInterstitial();
			pause = true;
		}

		// Straight-line distance from the start, not path length, rounded to whole metres;
		// MyCarMovement refreshes currentPosition each frame.
		dist = (Mathf.Round(Vector3.Distance(myCar.startPosition, myCar.currentPosition)));
		print(NOSdist);

		// Example: 400 m, 3 coins and one kill give 400/100*50 + 3*5 + 100 = 315, the same formula
		// MyCarMovement saves on a crash.
		score = (Mathf.Round((dist / 100 * 50) + (myCarCoins.coinsCount * 5) + blastScore));
	}

	void OnGUI()
	{
		style.fontSize = 30;
		style.fontStyle = FontStyle.Bold;
		style.normal.textColor = Color.white;

		if(pause)
		{
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), background);

			//Paused box
			GUI.DrawTexture
				(new Rect((Screen.width*0.1f), (Screen.height*0.35f),
				          (Screen.width*0.8f), (Screen.height*0.3f)), pausedBox);

			//Resume Button
			if(GUI.Button(new Rect((Screen.width*0.2f), (Screen.height*0.46f),
			                      (Screen.width*0.25f), (Screen.height*0.07f)), resumeBtn, "label"))
			{
				// Clearing pause lets the next Update restore the time scale and the fire button.
				pause = false;
			}

			//Restart Button
			if(GUI.Button(new Rect((Screen.width*0.55f), (Screen.height*0.46f),
			                       (Screen.width*0.25f), (Screen.height*0.07f)), restartBtn, "label"))
			{
				// Reloads the current scene, starting a fresh run.
				Application.LoadLevel(Application.loadedLevel);
			}
			//Menu Button
			if(GUI.Button(new Rect((Screen.width*0.37f), (Screen.height*0.54f),
			                       (Screen.width*0.25f), (Screen.height*0.07f)), menuBtn, "label"))
			{
				AdMob.showInterstitial();
				Application.LoadLevel("MainMenu");
			}





		}
		else
		{

			//Gameplay icon and texts

			//Distance Icon
			GUI.DrawTexture(new Rect((Screen.width*0.02f), (Screen.height*0.05f),
			                       (Screen.width*0.2f), (Screen.height*0.05f)), distance_icon);
			
			GUI.Label(new Rect((Screen.width*0.22f), (Screen.height*0.06f),
			                   (Screen.width*0.1f), (Screen.height*0.1f)), string.Empty+ dist + " m", style);

			//Coins Icon
			GUI.DrawTexture(new Rect((Screen.width*0.02f), (Screen.height*0.15f),
			                       (Screen.width*0.2f), (Screen.height*0.05f)), coins_icon);
			
			GUI.Label(new Rect((Screen.width*0.22f), (Screen.height*0.16f),
			                   (Screen.width*0.1f), (Screen.height*0.1f)), string.Empty+ myCarCoins.coinsCount, style);



			//Score Texts
			GUI.DrawTexture(new Rect((Screen.width*0.76f), (Screen.height*0.05f),
			                         (Screen.width*0.2f), (Screen.height*0.05f)), score_icon);

			GUI.Label(new Rect((Screen.width*0.62f), (Screen.height*0.06f),
			                   (Screen.width*0.1f), (Screen.height*0.1f)), string.Empty+ score, style);

			//Speed Icon
			GUI.DrawTexture(new Rect((Screen.width*0.76f), (Screen.height*0.15f),
			                         (Screen.width*0.2f), (Screen.height*0.05f)), speed_icon);
			
			GUI.Label(new Rect((Screen.width*0.62f), (Screen.height*0.16f),
			                   (Screen.width*0.1f), (Screen.height*0.1f)), string.Empty+ Mathf.Round(myCar.CarSpeed) + " km/h", style);

			//Bullet Icon
			float counter = 0;
			// One icon per remaining bullet, each shifted 0.03 of the screen width; with 10
			// bullets the left edges run from 0 to 0.27 while each icon is 0.1 wide, so they
			// overlap.
			for(int i=0; i<fire.totalBullet; i++)
			{
				GUI.DrawTexture(new Rect((Screen.width*(0 +counter)), (Screen.height*0.76f),
				                         (Screen.width*0.1f), (Screen.height*0.15f)), bullet_icon);
				counter+=0.03f;
			}



		}
	}


}
