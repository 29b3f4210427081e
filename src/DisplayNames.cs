/*
 * Sets a TextMesh to the root object's name and keeps it turned away from this peer's own player,
 * searching again each frame until that player exists.
 */
using UnityEngine;

public class DisplayNames : MonoBehaviour
{	
	public Transform player;
	
	void Start()
	{
		
		this.GetComponent<TextMesh>().text = transform.root.name;
		GetPlayer();
		
	}
	
	void GetPlayer()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject o in objs)
		{
			if(o.GetComponent<NetworkView>().isMine)
			{
				player = o.transform;
			}
		}
	}
	
	void Update()
	{
		
		if(player)
		{
			// Mirrors the player's position through this object, so LookAt points the forward axis
			// away from the player.
			Vector3 targetPos = 2 * transform.position - player.position;
			
			targetPos.y = player.position.y;
			
			transform.LookAt(targetPos);
		}
		else
		{
			GetPlayer();
		}
	}
}
