/*
 * Cancels the parent's scale once, at Start, by dividing the wanted scale by the parent's; for
 * example, a parent x scale of 4 with xFinalScale 1 gives a local x of 0.25.
 */
using UnityEngine;

public class CounterScale : MonoBehaviour {

	private float xNewScale;
	private float yNewScale;
	private bool counterScale;
	public float xFinalScale = 1f;
	public float yFinalScale = 1f;
		
	// Use this for initialization
	void Start () {
		if(transform.parent != null){
			counterScale = true;
		}
		
		if(counterScale){
			xNewScale = transform.parent.localScale.x;
			yNewScale = transform.parent.localScale.y;
			transform.localScale = new Vector3(xFinalScale / xNewScale, yFinalScale / yNewScale, 1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
