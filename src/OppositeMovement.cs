/*
 * Drives this object backward along its local z at a random speed, halting while the selected
 * car's colStop flag is set.
 */
using UnityEngine;

public class OppositeMovement : MonoBehaviour {
    
    void Start () {
		// Saved index 0, 1 or 2 picks car1, car2 or car3; other values keep the Inspector's
		// player.
		if(PlayerPrefs.GetInt("Players") == 0)
		{
			player=car1;
		}
		
		if(PlayerPrefs.GetInt("Players") == 1)
		{
			player=car2;
		}
		
		if(PlayerPrefs.GetInt("Players") == 2)
		{
			player=car3;
		}
		
		car = player.GetComponent<MyCarMovement>();
		
		speed = Random.Range(1f,5f);
    }
   
	public float speed;
	public GameObject player;
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	
	MyCarMovement car;
    
	void Update () {
	    if(car.colStop==true)
		{
			transform.Translate(0, 0, 0);
		}
		else
		{
			transform.Translate(0, 0, -Time.deltaTime * speed); // do this deltaTime is important because of frame rate/frameDrop we need deltaTime.(move accordingly)
		}
	}//update
}
