using UnityEngine;

/// <summary>
/// Jitters the camera about where it stood while shake is above 0; MyCarMovement sets shake on a
/// wall crash and it runs down with the frame time.
/// </summary>
public class CameraShake : MonoBehaviour {

	public float shake = 0;
	public float shakeAmount = 0.3f;

	Vector3 originalPosition;

	void Start () {
		originalPosition = transform.localPosition;
	}

	void Update () {
		if(shake > 0)
		{
			transform.localPosition = originalPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * shakeAmount;
			shake -= Time.deltaTime;
		}
		else
		{
			shake = 0;
			transform.localPosition = originalPosition;
		}
	}
}
