using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Multiplayer HUD: one health bar for the hosting fighter and one for the joining fighter, on
/// CharacterControl's 0 to 100 scale.
/// </summary>
public class UIManagerMultiPlayer : MonoBehaviour {

	public static UIManagerMultiPlayer _instance;
	public bool itisServer;
	public Image serverHealth;
	public Image clientHealth;
	const float damagePerHit = 10f;
	float serverHealthVal = 100f;
	float clientHealthVal = 100f;

	void Awake () {
		_instance = this;
	}

	/// <summary>
	/// fromServer true means the hosting fighter landed the hit, so the joining fighter loses
	/// health; false means the hosting fighter was hit.
	/// </summary>
	public void SetHealth(bool fromServer)
	{
		if (fromServer)
		{
			clientHealthVal -= damagePerHit;
			clientHealth.fillAmount = clientHealthVal / 100f;
		}
		else
		{
			serverHealthVal -= damagePerHit;
			serverHealth.fillAmount = serverHealthVal / 100f;
		}
	}
}
