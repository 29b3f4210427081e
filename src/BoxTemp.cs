using UnityEngine;

public class BoxTemp : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{

		// Waits 5 scaled seconds, then fades alpha to 0 over 5 more.
		Invoke("After", 5);

	}
	void After()
	{
		iTween.FadeTo(gameObject, iTween.Hash("a", 0, "time", 5));
	}

}
