using UnityEngine;

public class Rotation : MonoBehaviour {
	public bool isClock;
	// Use this for initialization
	public float rotation=5f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Positive rotation turns clockwise seen from above, the way isClock asks for, in degrees
		// per second.
		if(isClock)
			transform.Rotate(0, rotation * Time.deltaTime, 0);
		else
			transform.Rotate(0, -rotation * Time.deltaTime, 0);
	}	
}
