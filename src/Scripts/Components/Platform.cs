using UnityEngine;

public class Platform : MonoBehaviour {

	// The point where the player stands at a fraction of the platform's width (0 left, 1 right)
	// and of its height (0 bottom, 1 top); the platform is a unit sprite scaled to its size.
	public Vector3 GetPlayerPosition(float xFraction, float yFraction){
		Vector3 size = transform.localScale;
		Vector3 position = transform.position;
		return new Vector3(position.x + (xFraction - 0.5f) * size.x, position.y + (yFraction - 0.5f) * size.y, position.z);
	}

	// top-right corner, where the rope hangs over
	public Vector3 GetAttachPoint(){
		return GetPlayerPosition(1, 1);
	}
}
