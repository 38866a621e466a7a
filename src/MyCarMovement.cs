/*
 * Drives the player car forward, steers it, and ends the run on a crash. Start applies the saved
 * sound setting and finds the GUIScript, the camera shake and the CoinCollection whose boost flag
 * and coin count it reads. Update either runs the coin boost at a fixed 120 or builds speed from a
 * rising base plus a hold-to-boost bonus, then applies tilt and arrow-key steering. Hitting an
 * enemy or a side wall zeroes the base, saves score, distance and coins to PlayerPrefs, and loads
 * GameOver a second later.
 */
using UnityEngine;
using System.Collections;

public class MyCarMovement : MonoBehaviour {

	private PathGeneration pathGeneration;
	public float CarSpeed;
	public Vector3 startPosition;
	public Vector3 currentPosition;
	public bool check = false;
	public bool colStop = false;
	public GameObject blast1;
	public GameObject blast;
	/// <summary>
	/// Hold bonus in speed units: it grows 0.1 per frame while the mouse or touch is held, is
	/// capped at 30, and is reset to 0 on release.
	/// </summary>
	public float race = 0;
	public float health = 100;
	public GameObject nos;
	public GameObject flare;
	public GameObject camera;
	public CameraShake shakeCamera;
	public CoinCollection nosBoost;
	public AudioClip nosSound;
	public AudioClip collisionSound;
	GUIScript guiScript;
	/// <summary>
	/// Base speed: starts at 25 and climbs 0.05 per frame up to 50. Any crash sets it to 0, which
	/// stops the car and also blocks the boost branch.
	/// </summary>
	private float increasingSpeed = 25.0f;

	//NOS Text
	public Vector3 NOSstartPosition;
	public Vector3 NOSfinishPosition;
	float NOSdist;
	public GameObject NOSText;

	// Use this for initialization
	void Start () 
	{
		//Music
		if(PlayerPrefs.GetInt("Sound") == 2)
		{
			// A saved Sound value of 2 mutes the car; any other value, including an unset key,
			// leaves it enabled.
			gameObject.GetComponent<AudioSource>().enabled = false;
		}
		else if(PlayerPrefs.GetInt("Sound") == 1)
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
		}
		else gameObject.GetComponent<AudioSource>().enabled = true;

		guiScript = GameObject.Find("GeneralScripts").GetComponent<GUIScript>();
		pathGeneration = GameObject.Find("GeneralScripts").GetComponent<PathGeneration>();
		shakeCamera = GameObject.Find("Camera").GetComponent<CameraShake>();
		camera = GameObject.FindGameObjectWithTag("MainCamera");
		nosBoost = GameObject.Find("Player").GetComponent<CoinCollection>();
		startPosition = transform.position;

	}
	
	// Update is called once per frame
	void Update () 
	{ 
		
		// While the coin boost is active and the car has not crashed, speed is fixed at 120 and
		// steering and hold-to-boost are skipped.
		if(nosBoost.boost && increasingSpeed > 0)
		{
			//Increase speed and transform forward
			CarSpeed = 120;
			nos.SetActive(true);
			currentPosition = transform.position;
			transform.Translate(0,0, Time.deltaTime * CarSpeed);
		}
		else
		{
			if(Input.GetMouseButton(0))
			{
				if(race < 30)
				{
					race += 0.1f;
				}
				else race = 30;
				if(Input.GetMouseButtonDown(0))
					audio.PlayOneShot(nosSound);
				nos.SetActive(true);
			}
			if(Input.GetMouseButtonUp(0))
			{
				NOSfinishPosition = transform.position;

				
				race = 0;
				audio.Stop();
				nos.SetActive(false);
			}

			currentPosition = transform.position;

			// Example: base 40 with race 12 gives 52; at base 50 with race capped at 30 the top
			// speed is 80; after a crash the speed is 0 whatever is held.
			if(increasingSpeed <= 0)
			{
				CarSpeed = 0;
			}
			else if(increasingSpeed > 0 && increasingSpeed < 50)
			{
				increasingSpeed += 0.05f;
				CarSpeed = increasingSpeed + race; 
			}
			else if (increasingSpeed >= 50)
			{
				CarSpeed = 50 + race;
			}

			transform.Translate(0,0, Time.deltaTime * CarSpeed);

			//for mobiles
			Vector3 accs = Vector3.zero;
			accs.x = Input.acceleration.x;
			// Only the x tilt is used. Normalizing caps it at length 1, and scaling by CarSpeed
			// makes steering faster as the car speeds up.
			if (accs.sqrMagnitude > 1)
				accs.Normalize();
			accs *= Time.deltaTime;
			transform.Translate(accs * CarSpeed);

			//for computer
			if(Input.GetKey(KeyCode.RightArrow))
				transform.Translate(15*Time.deltaTime,0,0);
			if(Input.GetKey(KeyCode.LeftArrow))
				transform.Translate(-15*Time.deltaTime,0,0);

		}

	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "Enemy")
		{
			// Zeroing the base sets CarSpeed to 0 from the next frame and stops the boost branch
			// from running again.
			increasingSpeed = 0;
			colStop = true;
			// The first contact places the explosion, turned so its up axis follows the surface
			// normal and parented so it moves with the car.
			ContactPoint contact = col.contacts[0]; 
			Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
			Vector3 pos = contact.point;
			GameObject blastClone = Instantiate(blast1, pos, rot) as GameObject;
			blastClone.transform.parent = gameObject.transform;

			audio.PlayOneShot(collisionSound);


			// Car and enemy go after 1.5 s, while the wait coroutine loads GameOver after 1 s.
			Destroy(gameObject,1.5f);
			Destroy(col.gameObject,1.5f);

			NOSdist = (Mathf.Round(Vector3.Distance(NOSstartPosition, NOSfinishPosition)));
			float dist = (Mathf.Round(Vector3.Distance(startPosition, currentPosition)));
			// Same formula as the HUD: 400 m, 3 coins and 100 blast points save 315.
			float score = (Mathf.Round((dist / 100 * 50) + (nosBoost.coinsCount * 5) + guiScript.blastScore));
			PlayerPrefs.SetFloat("Score", score);
			PlayerPrefs.SetFloat("Distance", dist);
			PlayerPrefs.SetFloat("Coins", nosBoost.coinsCount);
			StartCoroutine(wait());

		}
		if(col.gameObject.tag == "LeftSideWall")
		{
			shakeCamera.shake = 1;
			increasingSpeed = 0;
			// Nudges the car 1 unit right and forward, away from the left wall, and tilts it; the
			// right-wall case mirrors this.
			transform.Translate(1,0,1);
			transform.Rotate(1,0,0);

			ContactPoint contact = col.contacts[0]; 
			Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
			Vector3 pos = contact.point;
			GameObject blastClone = Instantiate(blast1, pos, rot) as GameObject;
			blastClone.transform.parent = gameObject.transform;


			audio.PlayOneShot(collisionSound);
			NOSdist = (Mathf.Round(Vector3.Distance(NOSstartPosition, NOSfinishPosition)));
			float dist = (Mathf.Round(Vector3.Distance(startPosition, currentPosition)));
			float score = (Mathf.Round((dist / 100 * 50) + (nosBoost.coinsCount * 5) + guiScript.blastScore));
			PlayerPrefs.SetFloat("Score", score);
			PlayerPrefs.SetFloat("Distance", dist);
			PlayerPrefs.SetFloat("Coins", nosBoost.coinsCount);
			StartCoroutine(wait());
		}
		if(col.gameObject.tag == "RightSideWall")
		{
			shakeCamera.shake = 1;
			increasingSpeed = 0;
			transform.Translate(-1,0,1);

			transform.Rotate(1,0,0);

			ContactPoint contact = col.contacts[0]; 
			Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
			Vector3 pos = contact.point;
			GameObject blastClone = Instantiate(blast1, pos, rot) as GameObject;
			blastClone.transform.parent = gameObject.transform;
			audio.PlayOneShot(collisionSound);
			NOSdist = (Mathf.Round(Vector3.Distance(NOSstartPosition, NOSfinishPosition)));

			float dist = (Mathf.Round(Vector3.Distance(startPosition, currentPosition)));
			float score = (Mathf.Round((dist / 100 * 50) + (nosBoost.coinsCount * 5) + guiScript.blastScore));
			PlayerPrefs.SetFloat("Score", score);
			PlayerPrefs.SetFloat("Distance", dist);
			PlayerPrefs.SetFloat("Coins", nosBoost.coinsCount);
			StartCoroutine(wait());
		}
	}

	//WAIT
	IEnumerator wait()
	{
		yield return new WaitForSeconds(1);
		Application.LoadLevel("GameOver");
	}


}
