using UnityEngine;

/// <summary>
/// The score pop-up of a hit. HandCollider instantiates it before GameManager.IncreaseScore sets
/// val, so the text is written in Start, after that.
/// </summary>
public class ScoreParticle : MonoBehaviour {

	public static int val;

	void Start () {
		GetComponent<TextMesh>().text = val.ToString();
	}
}
