/*
 * Jitters its object by up to magnitude on x and y for duration seconds after StartShake, taking
 * back each frame's offset on the next frame so no drift remains.
 */
using UnityEngine;

public class Shake : MonoBehaviour {

	public float duration = 0.3f;
	public float magnitude = 0.15f;
	[HideInInspector]
	public Vector3 shakeOffset;
	private float shakeEndTime;

	public void StartShake(){
		shakeEndTime = Time.time + duration;
	}

	void Update(){
		transform.position = transform.position - shakeOffset;
		shakeOffset = Vector3.zero;

		if(Time.time < shakeEndTime){
			shakeOffset = new Vector3(Random.Range(-magnitude, magnitude), Random.Range(-magnitude, magnitude), 0f);
		}
		transform.position = transform.position + shakeOffset;
	}
}
