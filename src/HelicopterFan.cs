using UnityEngine;

public class HelicopterFan : MonoBehaviour {
	public bool x;
	public bool y;
	public bool z;
	public float speed;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		// Spins about the local up axis at speed degrees per second; x, y and z are not read.
		transform.RotateAround (transform.position, transform.up, Time.deltaTime * speed);
	}
}
