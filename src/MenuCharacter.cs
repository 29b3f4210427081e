using UnityEngine;

public class MenuCharacter : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Onjump()
	{
		// Detaching first keeps the parent's movement from affecting the tween toward these world
		// coordinates.
		transform.parent = null;

		iTween.MoveTo (gameObject, iTween.Hash ("x", -2.29f, "y", 30f, "z", 16.5f, "time", 0.5f, "easeType", iTween.EaseType.linear));
	}

	void HitParticleOnFlipHit()
	{
		MenuManager._instance.HitParticles ();
	}
}
