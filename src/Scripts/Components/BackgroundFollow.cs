using UnityEngine;

public class BackgroundFollow : MonoBehaviour {

	public Transform camToFollow;
	
	// Update is called once per frame
	void Update () {	
		// Copies only the camera's x; y and z stay where they were placed.
		transform.position = new Vector3(camToFollow.position.x, transform.position.y, transform.position.z);
	}

	public void reset() {
		
	}
}
