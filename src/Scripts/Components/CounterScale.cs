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
			xNewScale = transform.parent.transform.localScale.x;
			yNewScale = transform.parent.transform.localScale.y;
			transform.localScale = new Vector3(xFinalScale * 1f / xNewScale, yFinalScale * 1f / yNewScale, 1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
