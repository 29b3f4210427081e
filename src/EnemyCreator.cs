/*
 * Spawns one configured enemy when the scene starts: it instantiates the EnemyManager prefab for
 * _type beside the player and copies its inspector settings into the new EnemyCharacter.
 */
using UnityEngine;

public class EnemyCreator : MonoBehaviour {

	public enemyType _type;
	public bool fromRight;
	public bool withWeapon;
	public float hitPower;
	public float canGoBackFor;
	public float y;
	public float z;
	public float distance;
	public float waitTime;
	public int selectedTexture;
	public int selectedWeapon;
	GameObject _enemyObject;
	// Use this for initialization
	void Start () {
		Vector3 pos;
		pos.x=GameObject.FindGameObjectWithTag("Player").transform.position.x;
		pos.y=0.01f;
		pos.z=GameObject.FindGameObjectWithTag("Player").transform.position.z;

		// Outside the tutorial, enemies appear 6 units to either side; during it, right-side
		// enemies start at 3. y is always subtracted from the height, while z is added on the
		// right and subtracted on the left.
		if(StaticVariables.tutoShown!="false")
		{
			if(fromRight)
			{
				_enemyObject=Instantiate(EnemyManager._instance._enemisPrefab[(int)_type],pos+new Vector3(6,-y,z),Quaternion.identity);
			}
			else
			{
				_enemyObject=Instantiate(EnemyManager._instance._enemisPrefab[(int)_type],pos-new Vector3(6,y,z),Quaternion.identity);
			}
		}
		else
		{
			if(fromRight)
			{
				_enemyObject=Instantiate(EnemyManager._instance._enemisPrefab[(int)_type],pos+new Vector3(3,-y,z),Quaternion.identity);
			}
			else
			{
				_enemyObject=Instantiate(EnemyManager._instance._enemisPrefab[(int)_type],pos-new Vector3(6,y,z),Quaternion.identity);
			}
		}

		// These fields are set right after Instantiate, before the new enemy's Start runs, so
		// Start sees them. Start may still override distance and selectedWeapon.
		EnemyCharacter _enemy=_enemyObject.GetComponent<EnemyCharacter>();
		// The shared spacing grows by 0.5 per spawn, so each later enemy waits 0.5 units further
		// out than the one before it.
		EnemyManager.spawnSpacing+=0.5f;
		_enemy.strength=hitPower;
		_enemy.canMoveBackFor=canGoBackFor;
		_enemy.weaponIsThere=withWeapon;
		_enemy._type=_type;
		_enemy.selectedTextureType=selectedTexture;
		_enemy.player=CharacterControl._instance.transform;
		_enemy.distance=6+EnemyManager.spawnSpacing;
		_enemy.waitTime=waitTime;
		_enemy.selectedWeapon=selectedWeapon;
	}
}
