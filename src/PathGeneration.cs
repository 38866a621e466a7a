/*
 * Builds an endless road one tile at a time. Whenever check is set, Update appends a randomly
 * picked tile 96 units ahead of the last one, lines it with a row of coins, sometimes scatters
 * pickups far ahead, then clears check. TileDestroy sets check when the player reaches a tile, so
 * reaching a tile triggers one more. Start activates the car picked by the saved "Players" index
 * and then looks up the car objects.
 */
using UnityEngine;

public class PathGeneration : MonoBehaviour {

	/// <summary>
	/// This is the most recently placed tile; each new tile is positioned relative to it and then
	/// replaces it.
	/// </summary>
	public GameObject currentStraightTile;
	public GameObject startStraightTile;
	public GameObject straightTile;
	public GameObject Tile_1;
	public GameObject Tile_2;
	public GameObject Tile_3;
	public GameObject Tile_4;
	public GameObject Tile_5;
	public GameObject Tile_6;
	
	GameObject coinsClone;
	GameObject pickup1Clone;
	GameObject pickup2Clone;
	
	MyCarMovement car;
	
	Vector3 pos;
	Vector3 direction;
	
	/// <summary>
	/// TileDestroy sets this true to request one new tile; Update resets it after building.
	/// </summary>
	public bool check;
	
	public GameObject coins;
	public GameObject pickup1;
	public GameObject pickup2;
	GameObject player;
	
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	
	
	void Start ()
	{
		currentStraightTile = startStraightTile;
		
		if(PlayerPrefs.GetInt("Players") == 0)
		{
			car1.SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("Players") == 1)
		{
			car2.SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("Players") == 2)
		{
			car3.SetActive(true);
		}
		
		// GameObject.Find only sees active objects, so this lookup must run after the chosen car
		// is activated.
		car = GameObject.Find("Player").GetComponent<MyCarMovement>();
		player = GameObject.FindGameObjectWithTag("MyCar");
	}

	
	void Update ()
	{
		if(check == true)
		{
			direction = new Vector3 (0, 0, 96);
			
			// num ranges from 0 to 69, and each band of 10 picks one of seven prefabs with equal
			// chance; for example, 35 falls in 30 to 39 and builds Tile_3.
			int num = Random.Range(0,70);
				
				if(num >= 0 && num < 10)
				{
					// The tile goes 96 units further along z than the previous one and keeps its
					// rotation.
					GameObject tileToInstantiate = (GameObject) Instantiate(straightTile, (currentStraightTile.transform.position + direction), currentStraightTile.transform.rotation);
					currentStraightTile = tileToInstantiate;
					for(int k=0;k<7;k++)
					{
						// Coins start at the tile's z and are spaced 3.5 units apart in a fixed
						// lane x; here 7 coins span z to z+21.
						pos = new Vector3(-6, 0.8f, currentStraightTile.transform.position.z+k*3.5f);
						coinsClone = (GameObject) Instantiate(coins, pos, Quaternion.identity);
					}//for
				}//if
				else if(num >= 10 && num < 20)
				{
					GameObject tileToInstantiate = (GameObject) Instantiate(Tile_1, (currentStraightTile.transform.position + direction), currentStraightTile.transform.rotation);
					currentStraightTile = tileToInstantiate;
					
					// Because k starts at 1, this row begins 3.5 units in, and its 9 coins reach
					// z+31.5.
					for(int k=1;k<10;k++)
					{
						pos = new Vector3(3, 0.8f, currentStraightTile.transform.position.z+k*3.5f);
						coinsClone = (GameObject) Instantiate(coins, pos, Quaternion.identity);
					}//for
				}//else if
				else if(num >= 20 && num < 30)
				{
					GameObject tileToInstantiate = (GameObject) Instantiate(Tile_2, (currentStraightTile.transform.position + direction), currentStraightTile.transform.rotation);
					currentStraightTile = tileToInstantiate;
					
					for(int k=0;k<5;k++)
					{
						pos = new Vector3(0, 0.8f, currentStraightTile.transform.position.z+k*3.5f);
						coinsClone = (GameObject) Instantiate(coins, pos, Quaternion.identity);
					}//for
				}//else if
				else if(num >= 30 && num < 40)
				{
					GameObject tileToInstantiate = (GameObject) Instantiate(Tile_3, (currentStraightTile.transform.position + direction), currentStraightTile.transform.rotation);
					currentStraightTile = tileToInstantiate;
					
					for(int k=0;k<10;k++)
					{
						pos = new Vector3(-5, 0.8f, currentStraightTile.transform.position.z+k*3.5f);
						coinsClone = (GameObject) Instantiate(coins, pos, Quaternion.identity);
					}//for
				}//else if
				else if(num >= 40 && num < 50)
				{
					GameObject tileToInstantiate = (GameObject) Instantiate(Tile_4, (currentStraightTile.transform.position + direction), currentStraightTile.transform.rotation);
					currentStraightTile = tileToInstantiate;
					
					for(int k=0;k<7;k++)
					{
						pos = new Vector3(4, 0.8f, currentStraightTile.transform.position.z+k*3.5f);
						coinsClone = (GameObject) Instantiate(coins, pos, Quaternion.identity);
					}//for
				}//else if
				else if(num >= 50 && num < 60)
				{
					GameObject tileToInstantiate = (GameObject) Instantiate(Tile_5, (currentStraightTile.transform.position + direction), currentStraightTile.transform.rotation);
					currentStraightTile = tileToInstantiate;
					
					for(int k=0;k<4;k++)
					{
						pos = new Vector3(-2, 0.8f, currentStraightTile.transform.position.z+k*3.5f);
						coinsClone = (GameObject) Instantiate(coins, pos, Quaternion.identity);
					}//for
				}//else if
				else 
				{
					GameObject tileToInstantiate = (GameObject) Instantiate(Tile_6, (currentStraightTile.transform.position + direction), currentStraightTile.transform.rotation);
					currentStraightTile = tileToInstantiate;
					
					for(int k=0;k<5;k++)
					{
						pos = new Vector3(2, 0.8f, currentStraightTile.transform.position.z+k*3.5f);
						coinsClone = (GameObject) Instantiate(coins, pos, Quaternion.identity);
					}//for
				}//else
			
				
				// The integer draw gives 0 to 9, so about 4 in 10 tiles get three pickup1 items at
				// random x from -10 to 9 and 500 to 2000 units ahead.
				if(Random.Range(0,10) <= 3)
				{
					for(int k = 0; k < 3; k++)
					{
						pos = new Vector3(Random.Range(-10,10), 0.8f, Random.Range(currentStraightTile.transform.position.z+500, currentStraightTile.transform.position.z+2000));
						pickup1Clone = (GameObject) Instantiate(pickup1, pos, Quaternion.identity);
					}//for
				}//if
				else if(Random.Range(0,10) <= 1)
				{
					for(int k = 0; k < 2; k++)
					{
						pos = new Vector3(Random.Range(-10,10), 0.8f, Random.Range(currentStraightTile.transform.position.z+1500, currentStraightTile.transform.position.z+3000));
						pickup2Clone = (GameObject) Instantiate(pickup2, pos, Quaternion.identity);
					}//for
				}//else if
			
			// Clearing check ensures only one tile is built per request.
			check=false;
       }//if
    }
}
