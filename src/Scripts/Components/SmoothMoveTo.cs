/*
 * Moves its object between two points and calls the arrival callback once at the end. progress
 * starts at 1, so nothing moves before Move; it then grows by speed times the frame time up to 1.
 * With easing 2, progress 0.5 puts the object 0.75 of the way along.
 */
using UnityEngine;

public class SmoothMoveTo : MonoBehaviour {

	private Vector3 startPosition;
	private Vector3 endPosition;
	private System.Action onArrived;
	private float journeysPerSecond;
	private float easing;
	private float progress = 1f;

	// speed is in journeys per second; easing 1 moves evenly, larger eases out harder
	public void Move(Vector3 from, Vector3 to, System.Action arrived, float speed, float easingPower){
		startPosition = from;
		endPosition = to;
		onArrived = arrived;
		journeysPerSecond = speed;
		easing = easingPower;
		progress = 0f;
		transform.position = from;
	}

	void Update(){
		if(progress >= 1f){
			return;
		}
		progress = Mathf.Min(1f, progress + journeysPerSecond * Time.deltaTime);
		float eased = 1f - Mathf.Pow(1f - progress, easing);
		transform.position = startPosition + (endPosition - startPosition) * eased;

		if(progress >= 1f){
			onArrived();
		}
	}
}
