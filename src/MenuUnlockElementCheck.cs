/*
 * Holds the menu's level table and per-category upgrade prices, and turns one category's ownership
 * string into which of two MenuManager buttons is shown. Awake publishes the level table through a
 * static field. CheckUpdatesForCharacter needs MenuManager._instance, its current upgrade page and
 * this component's selectedItem to be set before it runs.
 */
using UnityEngine;

/// <summary>
/// The menu's data: theme names, the twenty levels' goals and the upgrade costs of items 0 to 4 in
/// each category. Awake hands the levels to StaticVariables for the fight scenes.
/// CheckUpdatesForCharacter shows upgrade for a locked item and equip for an owned one, read from
/// the StaticVariables.unlocked* strings where '1' means owned.
/// </summary>
public class MenuUnlockElementCheck : MonoBehaviour {

	public string[] themeNames = { "Street", "Dock", "Arena", "Rooftop" };

	public levelsData[] levels =
	{
		new levelsData { target = 2, hits = 10, reward = 100, time = 60 },
		new levelsData { target = 2, hits = 12, reward = 120, time = 60 },
		new levelsData { target = 3, hits = 14, reward = 140, time = 70 },
		new levelsData { target = 3, hits = 16, reward = 160, time = 70 },
		new levelsData { target = 4, hits = 18, reward = 180, time = 80 },
		new levelsData { target = 2, hits = 14, reward = 200, time = 60 },
		new levelsData { target = 2, hits = 16, reward = 220, time = 60 },
		new levelsData { target = 3, hits = 18, reward = 240, time = 70 },
		new levelsData { target = 3, hits = 20, reward = 260, time = 70 },
		new levelsData { target = 4, hits = 22, reward = 280, time = 80 },
		new levelsData { target = 2, hits = 18, reward = 300, time = 60 },
		new levelsData { target = 2, hits = 20, reward = 320, time = 60 },
		new levelsData { target = 3, hits = 22, reward = 340, time = 70 },
		new levelsData { target = 3, hits = 24, reward = 360, time = 70 },
		new levelsData { target = 4, hits = 26, reward = 380, time = 80 },
		new levelsData { target = 2, hits = 22, reward = 400, time = 60 },
		new levelsData { target = 2, hits = 24, reward = 420, time = 60 },
		new levelsData { target = 3, hits = 26, reward = 440, time = 70 },
		new levelsData { target = 3, hits = 28, reward = 460, time = 70 },
		new levelsData { target = 4, hits = 30, reward = 500, time = 80 },
	};

	/// <summary>
	/// Each cost array is indexed by item, 0 to 4, which is the same index that selectedItem uses.
	/// </summary>
	public int[] glousesCosts = { 0, 500, 1000, 0, 2500 };
	public int[] jacketCosts = { 0, 400, 900, 1600, 2500 };
	public int[] strengthCosts = { 300, 600, 1200, 2000, 3000 };
	public int[] tatooCosts = { 200, 400, 800, 1500, 2200 };

	public int selectedItem;

	void Awake () {
		// Hands over this same array, not a copy, so a later change to one of its entries is also
		// seen through StaticVariables._levelsData.
		StaticVariables._levelsData = levels;
	}

	public void CheckUpdatesForCharacter()
	{
		string unlocked = null;
		// Each of the four upgrade pages picks its own ownership string.
		switch (MenuManager._instance._currentUpgradePage)
		{
		case upgradePageList.jackets:
			unlocked = StaticVariables.unlockedJackets;
			break;
		case upgradePageList.glouses:
			unlocked = StaticVariables.unlockedGloues;
			break;
		case upgradePageList.strength:
			unlocked = StaticVariables.unlockedStrength;
			break;
		case upgradePageList.tattoos:
			unlocked = StaticVariables.unlockedtattoos;
			break;
		}
		// selectedItem indexes that string, so it must be below the string's length. With "10100",
		// item 2 reads '1', which hides the upgrade button and shows equip; item 1 reads '0' and
		// does the reverse.
		bool owned = unlocked[selectedItem] == '1';
		MenuManager._instance.upgradeBtn.SetActive(!owned);
		MenuManager._instance.equipBtn.SetActive(owned);
	}
}
