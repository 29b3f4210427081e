/*
 * Switches the player, through CharacterControl's static instance, between the "Block" and
 * "Player" tags, re-enabling its collider on the switch back. It also forwards the punch moment to
 * CharacterControl.OnPunch.
 */
using UnityEngine;

public class ForAnimationEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnColliderOff()
    {
        CharacterControl._instance.gameObject.tag = "Block";
    }
    public void OnColliderOn()
    {
        CharacterControl._instance.gameObject.tag = "Player";
        CharacterControl._instance.gameObject.GetComponent<Collider>().enabled = true;
    }
    public void OnPunch()
    {
        CharacterControl._instance.OnPunch();
    }
    public void SwipeFalse()
    {
        
    }
}
