/*
 * Runs on each road tile. The first time the player reaches it, it asks PathGeneration for a new
 * tile. Once the player is 150 units past, it removes itself while keeping enemy children alive.
 */
using UnityEngine;

public class TileDestroy : MonoBehaviour {
	
	PathGeneration pathGeneration;
	GameObject carHandler;
	
	public bool tileCheck;
	
	Vector3 pos;
	
	public GameObject coins;
	public GameObject player;
	
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	
	public GameObject[] childs;
	
	void Start () {
		childs = new GameObject[transform.childCount];
		
		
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
		
		pathGeneration = GameObject.Find("GeneralScripts").GetComponent<PathGeneration>();
		carHandler = GameObject.FindGameObjectWithTag("CarHandler");
	}

	void Update () {
        // The player is re-found by name every frame, which replaces the car chosen in Start.
        player = GameObject.Find("Player");
		if(gameObject.transform.position.z + 150 <= player.transform.position.z)
		{
			
			
			for( int k = 0; k < transform.childCount; k++)
			{
				childs[k] = transform.GetChild(k).gameObject;
				if(childs[k].transform.tag == "Enemy")
				{
					// Enemy children are moved under the car handler so destroying the tile does
					// not take them with it; the tile itself goes one second later.
					childs[k].transform.parent = carHandler.transform;
				}
			}
			
			Destroy(gameObject, 1);
		
		}//if
		
		if(player.transform.position.z >= gameObject.transform.position.z && tileCheck == false)
		{
			pathGeneration.check = true;
			
			tileCheck = true;
			
		}//if
		
		
	}//update
}
