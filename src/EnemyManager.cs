/*
 * Chooses which enemy the player is currently targeting and spawns new enemies beside the player.
 * A static instance set in OnEnable lets other scripts reach this manager. Start waits 1 second
 * when the tutorial flag is the string "false", otherwise 3.5 seconds, before After first picks a
 * target. Each pick copies the target's health into CharacterControl and the number of enemies in
 * the list into GameManager. Once the list is empty, SetNext asks GameManager to complete the
 * level.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    [HideInInspector]
    public List<EnemyCharacter> _enemies;
    public EnemyCharacter selectedEnemy;
    public static EnemyManager _instance;
    public Mesh[] weaponMeshes;
    public Texture[] _enemy1, _enemy2, _enemy3, _enemy4, _enemy5, _enemy5Shirts;
    public GameObject[] _enemisPrefab;
    public static float spawnSpacing;
    private void OnEnable()
    {
        // Only the first manager to be enabled becomes the instance.
        if(_instance == null)
        {
            _instance = this;
        }
    }
    private void OnDisable()
    {
        if (_instance != null)
        {
            _instance = null;
        }
    }
    // Use this for initialization
    void Start () {
        if(StaticVariables.tutoShown == "false")
        {
            Invoke("After", 1f);
        }
        else
            Invoke("After", 3.5f);
    }

    void After()
    {
        spawnSpacing = 0;
        // With no enemies in the list, nothing is selected and the target count is left unchanged.
        if (_enemies.Count == 0)
            return;
        // In the tutorial the first enemy whose fromLeft is false becomes the target; SetNextTuto
        // later switches to the first enemy whose fromLeft is true.
        if (StaticVariables.tutoShown == "false")
        {
            foreach(EnemyCharacter enemy in _enemies)
            {
                if (!enemy.fromLeft)
                {
                    _instance.selectedEnemy = enemy;
                    CharacterControl._instance.selectedEnemyHealth = enemy.healthVal;
                    GameManager._instance.currentTargetCount = _enemies.Count;
                    return;
                }
            }
        }
        // Random.Range with int arguments excludes the maximum, so the index always stays inside
        // the list.
        int count = Random.Range(0, _enemies.Count);
        _instance.selectedEnemy = _enemies[count];
        CharacterControl._instance.selectedEnemyHealth = _enemies[count].healthVal;
        GameManager._instance.currentTargetCount = _enemies.Count;
    }

    // Update is called once per frame
    void Update () {
		
	}
    void SetOneEnemytoHit()
    {

    }
    public void SetNextTuto()
    {
        foreach (EnemyCharacter enemy in _enemies)
        {
            if(enemy.fromLeft)
            {
                 _instance.selectedEnemy = enemy;
                CharacterControl._instance.selectedEnemyHealth = enemy.healthVal;
                GameManager._instance.currentTargetCount = _enemies.Count;
                return;
            }
        }
    }
    public void SetNext()
    {
        if (_enemies.Count>0)
        {
           selectedEnemy = _enemies[Random.Range(0, _enemies.Count)];
        }
        else
        {
            GameManager._instance.OnlevelComplete();
            selectedEnemy = null;
        }
        GameManager._instance.currentTargetCount = _enemies.Count;
    }
    public void SetNextFromEnemy()
    {
        // Only picks a new target while more than three enemies remain; otherwise the current
        // selection is kept.
        if (_enemies.Count > 3)
        {
            selectedEnemy = _enemies[Random.Range(0, _enemies.Count)];
        }
    }

    public void CreateEnemy(enemyType _type, bool fromRight)
    {
        Vector3 playerpos = CharacterControl._instance.transform.position;
        // The integer range yields 5, 6 or 7 units, and both branches place the spawn 0.15 below
        // the player.
        int spawnDistance = Random.Range(5,8);
        if (fromRight)
        {
            Instantiate(_enemisPrefab[(int)_type], playerpos + new Vector3(spawnDistance, -.15f, 0), Quaternion.identity);
        }
        else
        {
            Instantiate(_enemisPrefab[(int)_type], playerpos - new Vector3(spawnDistance, .15f, 0), Quaternion.identity);
        }
        // Runs target selection again one second after spawning.
        Invoke("After", 1);
    }
}
