/*
 * Drives one tutorial enemy through its whole life. Start picks its skin from the EnemyManager
 * texture arrays, turns it toward the player and sets a first target point beside the player on
 * its own side. Each frame, MoveToTarget walks it toward that target and sets the Run or BackRun
 * animator bool. Update then re-pins target.x to the player while the enemy is neither hit nor
 * dead. GotHit, called from outside, lowers healthVal, plays a reaction or death animation and
 * copies the health to CharacterControl. On death it schedules AfterDead to destroy the object.
 */
using UnityEngine;

public class TutoEnemyCharacter : MonoBehaviour {
	
	public Transform player;
	private Animator _self;
	public float healthVal;
	public Vector3 target;
	private bool gotHit;
	private bool dead;
	public float  minDistancePlayer;
	public float waitTime;
	public float canMoveBackFor;
	public float strength;
	private float currentTime;
	private HitReaction  _hitReact;
	public float speed;
	bool fromLeft;
	float reachedDistance;
	float y,z;
	private float currentMoveBack;
	private float waitTimeForEscape;
	enemycharacterState _state;
	private bool canHitNow;
	public bool weaponIsThere;
	public MeshFilter weapon;
	public enemyType _type;
	public int selectedTextureType;
	public GameObject mainMesh;
	public GameObject extraMesh;
	/// <summary>
	/// Runs on every enable, and before Start on the first one, so each activation begins with a
	/// zero move-back count.
	/// </summary>
	void OnEnable()
	{
		currentMoveBack = 0;
	}
	void Start () {
		// The same weaponIsThere flag also picks the kick animation range at the end of Start.
		weapon.gameObject.SetActive(weaponIsThere);
		healthVal = 100;
		_self = GetComponentInChildren<Animator>();
		// selectedTextureType indexes the per-type texture arrays on EnemyManager, so it must be
		// below each array's length; for some indices the extra mesh is also hidden.
		switch(_type)
		{
		case enemyType._enemy1:
			mainMesh.GetComponent<Renderer>().material.mainTexture = EnemyManager._instance._enemy1[selectedTextureType];
			break;
		case enemyType._enemy2:
			mainMesh.GetComponent<Renderer>().material.mainTexture = EnemyManager._instance._enemy2[selectedTextureType];
			if(selectedTextureType == 1 || selectedTextureType == 2)
			{
				extraMesh.SetActive(false);
			}
			break;
		case enemyType._enemy3:
			mainMesh.GetComponent<Renderer>().material.mainTexture = EnemyManager._instance._enemy3[selectedTextureType];
			if(selectedTextureType == 2)
			{
				extraMesh.SetActive(false);
			}
			break;
		case enemyType._enemy4:
			mainMesh.GetComponent<Renderer>().material.mainTexture = EnemyManager._instance._enemy4[selectedTextureType];
			if(selectedTextureType == 1)
			{
				extraMesh.SetActive(false);
			}
			break;
		case enemyType._enemy5:
			mainMesh.GetComponent<Renderer>().material.mainTexture = EnemyManager._instance._enemy5[selectedTextureType];
			// The _enemy5Shirts array is read with the same index, so it must be at least as long
			// as _enemy5.
			extraMesh.GetComponent<Renderer>().material.mainTexture = EnemyManager._instance._enemy5Shirts[selectedTextureType];
			if(selectedTextureType == 1 )
			{
				extraMesh.SetActive(false);
			}
			break;
		}
		// The side is fixed once here: an enemy left of the player faces +x (yaw 90) and fromLeft
		// stays true for its whole life.
		if(transform.position.x < player.transform.position.x)
		{
			transform.eulerAngles = new Vector3(0,90,0);
			fromLeft = true;
		}
		else
		{
			transform.eulerAngles = new Vector3(0,270,0);
			fromLeft = false;
		}
		if(fromLeft)
		{
			// Example: player at x=10 and minDistancePlayer=1.5, coming from the left, gives a
			// target x of 8.5.
			target =  player.position - new Vector3(minDistancePlayer,0,0);
		}
		else 
		{
			target =  player.position + new Vector3(minDistancePlayer,0,0);
		}
		// The starting y and z are stored so that every later target stays on the enemy's own
		// line.
		y = transform.position.y;
		z = transform.position.z;
		target.y = y;
		target.z = z;
		// Random.Range with int bounds excludes the upper bound, so unarmed enemies get kick
		// numbers 0 to 3 and armed ones get 4 to 6.
		if(!weaponIsThere)
		{
			_self.SetInteger("SelectedkickNumber",Random.Range(0,4));
		}
		else
		{
			_self.SetInteger("SelectedkickNumber",Random.Range(4,7));
		}
	}
	
	void Update () 
	{
		 // Movement runs before the target refresh below, so each frame moves toward the target
		 // left by the previous frame.
		 MoveToTarget();
		if(!gotHit && !dead)
		{
			if(fromLeft)
			{
				// Live tracking uses the public distance field, not minDistancePlayer, as the gap
				// to keep from the player.
				target.x = player.transform.position.x-distance;
			}
			else
			{
				target.x = player.transform.position.x+distance;
			}
			
			target.y = y;
			target.z = z;
		}
	}
	void SetColliders(bool status)
	{
	}
	public void GotHit(kicks _kick,float damage)
	{
		// A hit that arrives while gotHit is set is ignored entirely, including its damage.
		if(gotHit)
			return;
		currentTime = Time.time;
		// healthVal starts at 100 in Start. Example: three hits of 40 leave 60, then 20 (both
		// reactions), then -20, which takes the death branch.
		healthVal -= damage;
		if(healthVal > 0)
		{
			if(_kick == kicks.LegMiddle3)
			{
				_hitReact = HitReaction.OnStomockHeavy1;
			}
			else if(_kick == kicks.ToCenterPoint)
			{
				_hitReact = HitReaction.OncenterPoint;
			}
			else
			{
				_hitReact = HitReaction.OnHeadHeavy3;
			}
			SetColliders(false);
			
			// The enum is passed as an int, so the HitReaction values must match the animator's
			// SelectedReactNumber states.
			_self.SetInteger("SelectedReactNumber",(int)_hitReact);
			_self.SetTrigger("React");
			
			CharacterControl._instance.selectedEnemyHealth = healthVal;
			
			// After a reaction the target snaps to minDistancePlayer from the player's current x.
			if(fromLeft)
			{
				target.x = player.transform.position.x-minDistancePlayer;
			}
			else
			{
				target.x = player.transform.position.x+minDistancePlayer;
			}
		}
		else
		{
			SetColliders(false);
			Invoke("After2",0.5f);
			// Death animation index: 1 for BackFlipHit or FinishMoveHands, 2 for ToCenterPoint, 0
			// otherwise.
			if(_kick == kicks.BackFlipHit || _kick == kicks.FinishMoveHands )
			{
				_self.SetInteger("SelectedDeadNumber",1);
			}
			else if(_kick == kicks.ToCenterPoint)
			{
				_self.SetInteger("SelectedDeadNumber",2);
			}
			else
			{
				_self.SetInteger("SelectedDeadNumber",0);
			}
			_self.SetTrigger("Dead");
			_self.SetBool("Run",false);
			// Setting dead stops both MoveToTarget and the target tracking in Update.
			dead = true;
			CharacterControl._instance.selectedEnemyHealth = 0.0f;
			// Disabling the CharacterController takes the body out of collisions while the death
			// animation plays.
			GetComponent<CharacterController>().enabled = false;
			// A ToCenterPoint death waits 4 s before destruction; all others wait 2 s.
			if(_kick == kicks.ToCenterPoint)
			{
				Invoke("AfterDead",4);
			}
			else
			{
				Invoke("AfterDead",2);
			}
			
			if(fromLeft)
			{
				target.x = player.transform.position.x-(minDistancePlayer+0.8f);
			}
			else
			{
				target.x = player.transform.position.x+(minDistancePlayer+0.8f);
			}
		}
		// y and z are restored after x changes, so the target never leaves the enemy's line.
		target.y = y;
		target.z = z;
	}
	void AfterDead()
	{
		Destroy(this.gameObject);
	}
	void After2()
	{
	}
	void After1()
	{
		gotHit = false;
	}
	public float distance;
	/// <summary>
	/// Sets animator state and position from the target; does nothing once dead.
	/// </summary>
	void MoveToTarget()
	{
		if(dead)
		{
			return;
		}
		// Matching target.y to the current height keeps vertical offset out of the distance test.
		target.y = transform.position.y;
		reachedDistance = Vector3.Distance(transform.position,target);
		// More than 0.5 units away counts as not yet arrived. Moving toward the player's side sets
		// Run, moving away sets BackRun, and each bool is set only once.
		if(reachedDistance > 0.5)
		{
			if(fromLeft)
			{
				if(target.x > transform.position.x)
				{
					if(!_self.GetBool("Run"))
					{
						_state = enemycharacterState.run;
						_self.SetBool("Run",true);
					}
				}
				else
				{
					if(!_self.GetBool("BackRun"))
					{
						_state = enemycharacterState.run;
						_self.SetBool("BackRun",true);
					}
				}
			}
			else
			{
				if(target.x < transform.position.x)
				{
					if(!_self.GetBool("Run"))
					{
						_state = enemycharacterState.run;
						_self.SetBool("Run",true);
					}
				}
				else
				{
					if(!_self.GetBool("BackRun"))
					{
						_state = enemycharacterState.run;
						_self.SetBool("BackRun",true);
					}
				}
			}
		}
		else
		{
			// On arrival both bools are cleared and currentTime records when the enemy stopped.
			if(_self.GetBool("Run"))
			{
				_state = enemycharacterState.idle;
				currentTime = Time.time;
				_self.SetBool("Run",false);
			}
			if(_self.GetBool("BackRun"))
			{
				_state = enemycharacterState.idle;
				currentTime = Time.time;
				_self.SetBool("BackRun",false);
			}
		}
		
		float step = speed * Time.deltaTime;
		// MoveTowards never overshoots. Example: speed 3 at 60 fps moves 0.05 units per frame
		// until the target is reached.
		transform.position = Vector3.MoveTowards(transform.position, target, step);
	}
	public void GiveHit()
	{
	}
}
