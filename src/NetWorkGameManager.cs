using UnityEngine;

/// <summary>
/// Beside NetworkManager in the MultiPlayer scene; publishes itself in Awake so that the server
/// buttons can reach NetworkManager from theirs.
/// </summary>
public class NetWorkGameManager : MonoBehaviour {

	public static NetWorkGameManager Instance;

	void Awake () {
		Instance = this;
	}
}
