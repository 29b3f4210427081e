/// <summary>
/// One level's goals as the menu shows them and GameManager reads them: enemies to beat, hits for
/// three stars, coins won and the time shown.
/// </summary>
[System.Serializable]
public class levelsData
{
	public int target;
	public int hits;
	public int reward;
	public int time;
}
