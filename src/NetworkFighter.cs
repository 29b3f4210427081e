using UnityEngine;

/// <summary>
/// On the multiplayer fighter beside CharacterControl and its NetworkView. The copy this peer owns
/// takes the controls; each of its moves goes by RPC to the other peers, whose copy plays it.
/// </summary>
public class NetworkFighter : MonoBehaviour {

	NetworkView _view;

	void Start () {
		_view = GetComponent<NetworkView>();
		SendMessage("SetControlValue", _view.isMine);
	}

	void SendSwipeDetail(swipes swipe)
	{
		_view.RPC("PlaySwipe", RPCMode.Others, (int)swipe);
	}

	[RPC]
	void PlaySwipe(int swipe)
	{
		GetComponent<CharacterControl>().TakeInputSwipe((swipes)swipe);
	}
}
