/*
 * Oscillates the object about its starting position on x and y while isFixed is false, easing each
 * axis between origin minus range and origin plus range.
 */
using UnityEngine;

public class BackAndForth : MonoBehaviour {

	public float xSpeed;
	public float ySpeed;
	public float yRange;
	public float xRange;
	public bool isFixed = true;
		
	float xOrigin;
	float yOrigin;
	public bool reverseDirection;
	// Use this for initialization
	void Start () {
		xOrigin = transform.position.x;
		yOrigin = transform.position.y;
		
	}
	
	// Update is called once per frame
	void Update () {	
		if(!isFixed){	
			if(!reverseDirection){
				// PingPong turns Time.time into a 0-to-1-to-0 ramp, so with xSpeed 0.5 one sweep
				// takes 2 seconds, and SmoothStep eases it at both ends; the reversed branch swaps
				// the endpoints, so it starts at origin plus range.
				transform.position = new Vector3(Mathf.SmoothStep(xOrigin - xRange, xOrigin + xRange, Mathf.PingPong(Time.time * xSpeed, 1)), Mathf.SmoothStep(yOrigin - yRange, yOrigin + yRange, Mathf.PingPong(Time.time * ySpeed, 1)), transform.position.z);	
			}else{
				transform.position = new Vector3(Mathf.SmoothStep(xOrigin + xRange, xOrigin - xRange, Mathf.PingPong(Time.time * xSpeed, 1)), Mathf.SmoothStep(yOrigin + yRange, yOrigin - yRange, Mathf.PingPong(Time.time * ySpeed, 1)), transform.position.z);	
			}
		}
	}
}
