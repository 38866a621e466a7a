using UnityEngine;

/// <summary>
/// Moves a scene object forward at a random speed between 1 and 8, and stops it once the player has
/// crashed.
/// </summary>
public class ObjectsMovement : MonoBehaviour {

	public float speed;
	private MyCarMovement car;

	// Use this for initialization
	void Start () 
	{
		car = GameObject.Find("Player").GetComponent<MyCarMovement>();
		speed = Random.Range(1f, 8f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(car.colStop == true)
		{
			transform.Translate(0,0,0);
		}

		else
		{
			transform.Translate(0,0, Time.deltaTime * speed);
		}
	}
}
