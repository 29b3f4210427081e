using UnityEngine;

public class ServerButtonHandler : MonoBehaviour
{
	NetworkManager nm;
	public int serverNumber = -1;
	
	void Awake ()
	{
		// NetWorkGameManager.Instance must already exist when this Awake runs.
		nm = NetWorkGameManager.Instance.GetComponent<NetworkManager>();
	}
	
	public void JoinServer()
	{
		nm.JoinServer(serverNumber);
	}
}
