/*
 * Turns an enemy into a scoring kill when a bullet hits it. A hit spawns sparks, parents a fire
 * effect to the enemy, plays the blast sound, adds 100 to the shared GUIScript blastScore, shows a
 * floating text and removes the enemy one second later.
 */
using UnityEngine;
using System.Collections;

public class EnemyScript : MonoBehaviour {   

	int hitCount;
	public GameObject hitSparkles;
	public GameObject fire;
	float startingTime;
	bool isStarted;
	bool hasBlinked;
	public AudioClip blastSound;
	public AudioSource a_source;
	public float blastPoint;
	public GameObject blastText;

	GUIScript guiScript;

	// Use this for initialization
	void Start () {

		guiScript = GameObject.Find("GeneralScripts").GetComponent<GUIScript>();

		StartCoroutine(wait());

	}

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "Bullet")
		{
			GameObject bulletHit = Instantiate(hitSparkles, col.transform.position, transform.rotation) as GameObject;
			Destroy(bulletHit, 0.2f);

			// As a trigger it stops blocking bodies and raises no further OnCollisionEnter, so one
			// enemy awards its points once.
			collider.isTrigger = true;

			//Fire Effect
			GameObject fireObject = Instantiate(fire, gameObject.transform.position, transform.rotation) as GameObject;
			fireObject.transform.parent = transform;

			//Play blastSound
			a_source.PlayOneShot(blastSound);

			guiScript.blastScore += 100;

			// Clamping constants leaves them at 0.3 and 0.6, used as screen-fraction coordinates
			// for the GUIText clone.
			float x = Mathf.Clamp(0.3f, 0.05f, 0.95f);
			float y = Mathf.Clamp(0.6f, 0.05f, 0.90f);
			Vector3 blastTextPosition = new Vector3(x, y, 0);
			GameObject blastClone = Instantiate(blastText, blastTextPosition, Quaternion.identity) as GameObject;
			blastClone.guiText.text = "+100 Pts";

			Destroy(gameObject, 1);
		}
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds(0.1f);

		a_source = GameObject.Find("Player").GetComponent<AudioSource>();

	}

}
