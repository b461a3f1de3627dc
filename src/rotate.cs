using UnityEngine;

public class rotate : MonoBehaviour {
public int speed;

	// Use this for initialization
	void Start () {
		 
	}
	
	// Update is called once per frame
	void Update () {
        // Turns a fixed amount each frame, so the speed depends on frame rate.
        transform.Rotate(Vector3.right * speed);
	}
}
