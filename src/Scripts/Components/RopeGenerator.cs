/*
 * Keeps the rope segments it creates as its children, with one visibility flag for them all. A
 * segment inserted later takes the current flag, so showing or hiding also holds for segments
 * added afterwards. DestroyRopes removes every segment and empties the list but leaves the flag as
 * it is.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeGenerator : MonoBehaviour {

	[HideInInspector]
	public bool ropeVisible;
	private List<GameObject> ropeSegments = new List<GameObject>();

	public void InsertRopeSegment(Vector3 position){
		GameObject segment = new GameObject("RopeSegment");
		segment.transform.position = position;
		segment.transform.parent = transform;
		segment.AddComponent<SpriteRenderer>().enabled = ropeVisible;
		ropeSegments.Add(segment);
	}

	public void showTheRope(){
		SetRopeVisible(true);
	}

	public void hideTheRope(){
		SetRopeVisible(false);
	}

	void SetRopeVisible(bool visible){
		ropeVisible = visible;
		foreach(GameObject segment in ropeSegments){
			segment.GetComponent<SpriteRenderer>().enabled = visible;
		}
	}

	public void DestroyRopes(){
		foreach(GameObject segment in ropeSegments){
			Destroy(segment);
		}
		ropeSegments.Clear();
	}
}
