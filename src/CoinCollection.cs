using UnityEngine;
using System.Collections;

/// <summary>
/// On the player car: counts the coins it touches and, on a boost pickup, sets boost for a few
/// seconds, during which MyCarMovement holds 120 km/h.
/// </summary>
public class CoinCollection : MonoBehaviour {

	public int coinsCount;
	public bool boost;
	public float boostTime = 5;

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Coin")
		{
			coinsCount++;
			Destroy(other.gameObject);
		}
		if(other.tag == "NOS")
		{
			Destroy(other.gameObject);
			StartCoroutine(Boost());
		}
	}

	IEnumerator Boost()
	{
		boost = true;
		yield return new WaitForSeconds(boostTime);
		boost = false;
	}
}
