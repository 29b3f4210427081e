/*
 * Follows a target each frame, easing the camera toward a point behind and above it while aiming
 * just above the target. The follow rate ramps from 0.1 to about 1 over roughly 1.8 seconds, and
 * camDistanceVal, which CharacterControl.OnPunch raises, decays back toward zero.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour {
	public static CameraEffect _instance;
	public Transform target;
	public float yOffset;
	public float distance;
	public float yVelocity;
	public float smooth;
	public float valVelocity;
	public float lookOffset;
	public float valVelocity1;
	public float rotateYVal;
	public float camDistanceVal;
	public float rotZVal;
	private float speedOfCamMovement;
	
	void OnEnable()
	{
		
		if(_instance==null)
		{
			_instance=this;
		}
		
	}
	void OnDisable()
	{
		if(_instance!=null)
		{
			_instance=null;
		}
	}
	void Start () {
	
		speedOfCamMovement=0.1f;

	}

	// Update is called once per frame
	void Update () {
		rotateYVal = Mathf.PingPong(Time.time ,4f);
	
		camDistanceVal = Mathf.SmoothDamp (camDistanceVal, 0f, ref valVelocity, 0.6f);
	
		float distanceVal = distance;

		float rotZVal = 0f;

		if (speedOfCamMovement < 1f) {
		
			speedOfCamMovement += Time.deltaTime * 0.5f;
		}
		Vector3 _pos = target.position;
		// The offset gets zero yaw from the local rotZVal and uses the field rotZVal as roll; e.g.
		// with yOffset 2, distance 5 and no roll, the camera heads for target + (0, 2, -5).
		_pos += Quaternion.Euler(0f, rotZVal, this.rotZVal) * new Vector3 (0f, yOffset, -distanceVal);
		transform.position = Vector3.Lerp (transform.position, _pos, Time.deltaTime * speedOfCamMovement);
		transform.LookAt (target.position + new Vector3 (0f, lookOffset, 0f));

	

	}
	public void CametaEffectShake() {
	
	

	}
}
