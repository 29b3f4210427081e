/*
 * Lets a button join the host-list entry at serverNumber through the NetworkManager on
 * NetWorkGameManager.Instance.
 */
using UnityEngine;

public class ServerButtonHandler : MonoBehaviour
{
	NetworkManager networkManager;
	/// <summary>
	/// Must be set to a valid host index before JoinServer is called.
	/// </summary>
	public int serverNumber = -1;
	
	void Awake ()
	{
		networkManager = NetWorkGameManager.Instance.GetComponent<NetworkManager>();
	}
	
	public void JoinServer()
	{
		networkManager.JoinServer(serverNumber);
	}
}
