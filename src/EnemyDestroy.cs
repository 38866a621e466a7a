/*
 * Picks the followed car from the saved "Players" index, then destroys this object once it trails
 * that car on z.
 */
using UnityEngine;

public class EnemyDestroy : MonoBehaviour {

	public GameObject player;
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;

	// Use this for initialization
	void Start () {
		// Values other than 0, 1 or 2 keep the player set in the inspector.
		if(PlayerPrefs.GetInt("Players") == 0)
		{
			player = car1;
		}
		if(PlayerPrefs.GetInt("Players") == 1)
		{
			player = car2;
		}
		if(PlayerPrefs.GetInt("Players") == 2)
		{
			player = car3;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		// Example: with the player at z 100, this object goes once its z drops below 70.
		if (gameObject.transform.position.z < player.transform.position.z-30)
		{
			Destroy(gameObject, 0);
		}
	
	}
}
