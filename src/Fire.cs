using UnityEngine;

/// <summary>
/// Spawns a muzzle flash and bullet from the pivot while ammo remains; an empty magazine only plays
/// a click.
/// </summary>
public class Fire : MonoBehaviour {

	//Attach to Pivot

	public GameObject flash;
	public GameObject bullet; 
	public AudioClip fireSound; 
	public AudioClip emptySound;
	
	public int totalBullet = 10;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Firing()
	{
		// totalBullet never refills here, so after 10 shots every call takes the empty branch.
		if(totalBullet > 0)
		{
			//Make a bullet and fire it
			//EFFECTS - LIGHT, AUDIO
			audio.PlayOneShot(fireSound);
			GameObject flashHolder = Instantiate(flash, transform.position, transform.rotation) as GameObject;
			GameObject bulletHolder = Instantiate(bullet, transform.position, transform.rotation) as GameObject;
			
			
			Destroy(flashHolder, 0.1f);
			// Bullets are removed after two seconds whether or not they hit anything.
			Destroy(bulletHolder, 2);
			
			totalBullet--;
		}
		else
		{
			audio.PlayOneShot(emptySound);
			print("No Ammo");
		}

	}

}
