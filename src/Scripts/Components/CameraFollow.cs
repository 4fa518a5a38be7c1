/*
 * Moves the camera toward the player on every physics step. In the normal mode it smooths x and y
 * independently with SmoothDamp. In one-direction mode it advances along a single axis and never
 * moves back. The position at the end of each step is kept in the prevCamPos fields, which the
 * one-direction check compares against. reset puts the camera back at startPosition and zeroes
 * those fields.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	[Tooltip("Should the Camera follow on x-axis only?")]
	public bool followX;

	[Tooltip("Set Smooth time")]
	public float smoothTimeX;

	[Tooltip("Set Camera Offset")]
	public Vector2 offset = new Vector2(0,0);

	[Tooltip("Should the Camera follow on y-axis only?")]
	public bool followY = true;

	[Tooltip("Set Smooth time")]
	public float smoothTimeY;

	[Tooltip("Should the camera follow on one direction only?")]
	public bool followOneDirection;
	public enum FollowDirection {UP, DOWN, LEFT, RIGHT};
	[Tooltip("Set one direction only")]
	public FollowDirection followDirection;
	[Tooltip("Camera offset on one direction following")]
	public float aheadOffset;
	public GameObject player;
	public Vector3 startPosition = new Vector3(0f, 0f, -10f);
	
	/// <summary>
	/// SmoothDamp's per-axis velocity, carried between steps so the damping stays continuous.
	/// </summary>
	private Vector2 velocity;
	private float prevCamPosX;
	private float prevCamPosY;

	private float newPosX;
	private float newPosY;
	
	void Start(){
		transform.position = startPosition;
	}
	
	void FixedUpdate () {
		if(followOneDirection){
			transform.position = GetOneDirectionFollowPosition();
		} else {
			//follow x-axis
			if(followX){
				newPosX = Mathf.SmoothDamp(transform.position.x, player.transform.position.x + offset.x, ref velocity.x, smoothTimeX);
				transform.position = new Vector3(newPosX, transform.position.y, transform.position.z);
			}
			if(followY){
				newPosY = Mathf.SmoothDamp(transform.position.y, player.transform.position.y + offset.y, ref velocity.y, smoothTimeY);
				transform.position = new Vector3(transform.position.x, newPosY, transform.position.z);
			}
		}
			// Recorded after every step in both modes, as the baseline for the next one-direction
			// comparison.
			prevCamPosX = transform.position.x;
			prevCamPosY = transform.position.y;
	}
	
	/// <summary>
	/// Ratchet: for UP, if the previous y was 2.0 and the damped target gives 1.9, y stays where it
	/// is; only a value above 2.0 is taken. aheadOffset replaces offset here, and the other axis is
	/// left unchanged.
	/// </summary>
	Vector3 GetOneDirectionFollowPosition(){
		float xPos = transform.position.x;
		float yPos = transform.position.y;
		
		if(followDirection == FollowDirection.UP){
			newPosY = Mathf.SmoothDamp(transform.position.y, player.transform.position.y + aheadOffset, ref velocity.y, smoothTimeY);
			
			if(newPosY > prevCamPosY){
				yPos = newPosY;
			}
		} else if(followDirection == FollowDirection.DOWN){
			newPosY = Mathf.SmoothDamp(transform.position.y, player.transform.position.y + aheadOffset, ref velocity.y, smoothTimeY);
			
			if(newPosY < prevCamPosY){
				yPos = newPosY;
			}
		} else if(followDirection == FollowDirection.LEFT){
			newPosX = Mathf.SmoothDamp(transform.position.x, player.transform.position.x + aheadOffset, ref velocity.x, smoothTimeX);
			
			if(newPosX < prevCamPosX){
				xPos = newPosX;
			}
		} else if(followDirection == FollowDirection.RIGHT){
			newPosX = Mathf.SmoothDamp(transform.position.x, player.transform.position.x + aheadOffset, ref velocity.x, smoothTimeX);
			
			if(newPosX > prevCamPosX){
				xPos = newPosX;
			}
		}
		
		return new Vector3(xPos, yPos, transform.position.z);
	}

	public void reset() {
		// reset position to start ((0, 0, -10)
		transform.position = startPosition;
		// Zeroed, so after reset the ratchet compares against 0 until the next step records the
		// real position.
		prevCamPosX = 0f;
		prevCamPosY = 0f;
		newPosX = 0f;
		newPosY = 0f;
	}


}
