/*
 * Drives one enemy fighter that moves along the x axis toward a player transform, attacks, takes
 * damage and dies. Each frame Update calls MoveToTarget, which walks the enemy toward the target
 * field and sets Run or BackRun on the Animator. The rest of Update, StartAttack and GotHit only
 * rewrite that target and the state. Only the enemy that EnemyManager marks as selected closes in
 * and attacks; the others hold at distance from the player. Start needs player, weapon, mainMesh
 * and minDistancePlayer already set. A death runs a timed chain: After2 hands the selection on,
 * then AfterDead, ShowBlastEffect and StopBlast follow.
 */
using UnityEngine;
using System.Collections;

public class EnemyCharacter : MonoBehaviour {

	public Transform player;
	/// <summary>
	/// Animator found on a child in Start; all animation is driven through its Run, BackRun, Hit,
	/// React and Dead parameters.
	/// </summary>
	Animator _self;
	public float healthVal;
	public Vector3 target;
	bool gotHit;
	bool dead;
	/// <summary>
	/// Gap along x that the enemy keeps from the player when closing in or recoiling.
	/// </summary>
	public float minDistancePlayer;
	public float waitTime;
	/// <summary>
	/// Number of retreats allowed once health is 50 or less; currentMoveBack counts those used, and
	/// OnEnable resets it.
	/// </summary>
	public float canMoveBackFor;
	public float strength;
	/// <summary>
	/// Time of the last state change; StartAttack compares it with waitTime to end a swing.
	/// </summary>
	float currentTime;
	public BoxCollider handcollider1;
	public BoxCollider handCollider2;
	HitReaction _hitReact;
	public float speed;
	public bool fromLeft;
	float reachedDistance;
	private float y;
	private float z;
	float currentMoveBack;
	/// <summary>
	/// Time of the last retreat; Update keeps an idle enemy waiting until 3 seconds after it before
	/// sending it in again.
	/// </summary>
	float waitTimeForEscape;
	enemycharacterState _state;
	bool canHitNow;
	public bool weaponIsThere;
	public MeshFilter weapon;
	public enemyType _type;
	public int selectedTextureType;
	public GameObject mainMesh;
	public GameObject extraMesh;
	/// <summary>
	/// Gap held by an enemy that is not selected, and also the spot a retreat goes back to.
	/// </summary>
	public float distance;
	Material mat;
	public int selectedWeapon;
	void OnEnable()
	{
		currentMoveBack=0;
	}
	// Use this for initialization
	void Start () 
	{

		// While the tutorial flag reads "false", enemies that are not selected wait 4 units out
		// instead of at the spawner's value.
		if(StaticVariables.tutoShown=="false")
		{
			distance=4f;
		}

		weapon.gameObject.SetActive(weaponIsThere);
		if(weaponIsThere)
		{
			// Random.Range with ints excludes the upper bound, so this picks weapon mesh 0 to 4
			// and replaces any value the spawner set.
			selectedWeapon=Random.Range(0,5);
			
		}

		healthVal=100;
		_self=GetComponentInChildren<Animator>();
		mat=mainMesh.gameObject.GetComponent<Renderer>().material;
		weapon.mesh=EnemyManager._instance.weaponMeshes[selectedWeapon];
		// Faces the player: an enemy left of the player turns to 90 degrees, and fromLeft makes
		// later offsets subtract from the player's x.
		if(transform.position.x<player.transform.position.x)
		{
			transform.eulerAngles=new Vector3(0,90,0);
			fromLeft=true;

		}
		else
		{
			transform.eulerAngles=new Vector3(0,270,0);
			fromLeft=false;
		}
		

		if(fromLeft)
			target=player.position-new Vector3(minDistancePlayer,0,0);
		else
			target=player.position+new Vector3(minDistancePlayer,0,0);

		// Locks height and depth so that every later target only moves along x.
		y=transform.position.y;
		z=transform.position.z;
		target.y=y;
		target.z=z;

		EnemyManager._instance._enemies.Add(this);
		// Kick animation pool: 0 to 3 when unarmed, 4 to 6 when armed.
		if(!weaponIsThere)
			_self.SetInteger("SelectedkickNumber",Random.Range(0,4));
		else
			_self.SetInteger("SelectedkickNumber",Random.Range(4,7));

		
	}
	/// <summary>
	/// Movement runs every frame. The rest of this method only changes the target, and MoveToTarget
	/// then walks toward it.
	/// </summary>
	void Update () 
	{
		MoveToTarget();
		if(EnemyManager._instance.selectedEnemy==this)
		{
			if(!gotHit && !dead)
			{
				
				
				float playerDistance=Vector3.Distance(player.transform.position,transform.position);
				// Within 2 units the selected enemy stops closing in and runs the attack or
				// retreat logic every frame.
				if(playerDistance<2)
				{
					if(healthVal>0)
						StartAttack();
				}
				else if(_state==enemycharacterState.readytoHitPlayer)
				{
					if(fromLeft)
						target.x=player.transform.position.x-minDistancePlayer;
					else
						target.x=player.transform.position.x+minDistancePlayer;

					target.y=y;
					target.z=z;
				}
				// An idle enemy becomes ready to approach once 3 seconds have passed since its
				// last retreat. Before any retreat this only needs 3 seconds of play time.
				if(_state==enemycharacterState.idle && waitTimeForEscape + 3f<Time.time)
				{
					_state=enemycharacterState.readytoHitPlayer;
					currentTime=Time.time;
				}
			}

		}
		else
		{
			if(!gotHit && !dead)
			{
				// Enemies that are not selected hover at distance on their own side.
				if(fromLeft)
					target.x=player.transform.position.x-distance;
				else
					target.x=player.transform.position.x+distance;
				target.y=y;
				target.z=z;
			}
		}

	}

	void SetColliders(bool status)
	{
		handcollider1.enabled=status;
		handCollider2.enabled=status;
	}
	public void GotHit(kicks _kick,float damage)
	{
		// Ignored while gotHit is set; After1 clears it.
		if(gotHit)
			return;
		currentTime=Time.time;
		// Example: 100 health and 60 damage leaves 40, so the enemy reacts. A further 40 brings it
		// to 0, which counts as a kill because the test is strictly above 0.
		healthVal-=damage;
		if(healthVal>0) //reaction from player
		{
			if(_kick==kicks.LegMiddle3)
			{
				_hitReact=HitReaction.OnStomockHeavy1;
			}
			else if(_kick==kicks.ToCenterPoint)
			{
				_hitReact=HitReaction.OncenterPoint;
			}
			else
			{
				_hitReact=HitReaction.OnHeadHeavy3;
			}
			// Hand colliders are switched off during the reaction; StartAttack switches them back
			// on.
			SetColliders(false);
			_self.SetInteger("SelectedReactNumber",(int)_hitReact);
			_self.SetTrigger("React");

			CharacterControl._instance.selectedEnemyHealth=healthVal;
			if(fromLeft)
				target.x=player.transform.position.x-minDistancePlayer;
			else
				target.x=player.transform.position.x+minDistancePlayer;
		}
		else
		{
			SetColliders(false);
			
			// Half a second later the enemy leaves the manager's list and the manager picks the
			// next one, while the death animation still plays.
			Invoke("After2",0.5f);

			AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.enemyDie);

			if(_kick==kicks.BackFlipHit || _kick==kicks.FinishMoveHands)
			{
				_self.SetInteger("SelectedDeadNumber",1);
			}
			else if(_kick==kicks.ToCenterPoint)
			{
				_self.SetInteger("SelectedDeadNumber",2);
			}
			else
			{
				_self.SetInteger("SelectedDeadNumber",0);
			}
			_self.SetTrigger("Dead");
			_self.SetBool("Run",false);
			// Once dead is set, MoveToTarget and the attack logic in Update stop.
			dead=true;
			CharacterControl._instance.selectedEnemyHealth=0;
			GetComponent<CharacterController>().enabled=false;
			// Center-point deaths wait 4 seconds before the shader swap and blast, all others wait
			// 2.
			if(_kick==kicks.ToCenterPoint)
			{
				Invoke("AfterDead",4f);
			}
			else
			{
				Invoke("AfterDead",2f);
			}
			if(fromLeft)
				target.x=player.transform.position.x-(minDistancePlayer+0.8f);
			else
				target.x=player.transform.position.x+(minDistancePlayer+0.8f);
		}
		target.y=y;
		target.z=z;
	}

	public void AfterDead()
	{
		mat.shader = Shader.Find ("Transparent/Diffuse");

		Invoke("ShowBlastEffect",0.01f);
	}

	void ShowBlastEffect()
	{
		// Every death reuses one particle object, found by name, and StopBlast moves it back to
		// the origin. The enemy stays until StopBlast has run, since a destroyed object runs no
		// Invoke.
		GameObject blast=GameObject.Find("BlastEffect");
		blast.transform.position=gameObject.transform.position;
		ParticleSystem blastParticles=blast.GetComponent<ParticleSystem>();
		blastParticles.Play();
		Destroy(gameObject,0.5f);
		Invoke("StopBlast",0.4f);
	}
	void StopBlast()
	{
		GameObject blast=GameObject.Find("BlastEffect");
		blast.transform.position=new Vector3(0,0,0);
		ParticleSystem blastParticles=blast.GetComponent<ParticleSystem>();
		blastParticles.Stop();
	}
	/// <summary>
	/// Fades the main material from alpha 1 toward 0. Each step waits 0.2 seconds but subtracts one
	/// frame's deltaTime times 2, so the fade's length depends on frame rate. At 60 fps a step
	/// removes about 0.033, which makes about 30 steps, or roughly 6 seconds.
	/// </summary>
	IEnumerator changeAlpha()
	{
		float alpha=1;
		while(alpha>0)
		{
			mat.color=new Color(0.5f,0.5f,0.5f,alpha);
			alpha-=Time.deltaTime*2;
			yield return new WaitForSeconds(0.2f);
		}
		// Destroy only takes effect at the end of the frame, so the counters below still update.
		// Type _enemy5 adds to the fat count and every other type to the normal count; both are
		// saved to PlayerPrefs.
		Destroy(gameObject);
		if(_type!=enemyType._enemy5)
		{
			StaticVariables.currentNormalEnemyDead++;
			PlayerPrefs.SetInt(playerprefsStrings.normalEnemyDeadCount.ToString(),StaticVariables.currentNormalEnemyDead);
		}
		else
		{
			StaticVariables.currentFatEnemyDead++;
			PlayerPrefs.SetInt(playerprefsStrings.FatEnemyDeadCount.ToString(),StaticVariables.currentFatEnemyDead);
		}
	}

	public void After2()
	{
		EnemyManager._instance._enemies.Remove(this);
		EnemyManager._instance.SetNext();
	}
	void After1()
	{
		gotHit=false;
	}
	/// <summary>
	/// Places the enemy Dis units from the player on its own side and 0.6 lower. It then sets dead,
	/// which halts MoveToTarget and the selected-enemy logic in Update.
	/// </summary>
	public void MoveBack(float Dis)
	{
		Debug.Log("called move back");
		if(fromLeft)
			transform.position=player.transform.position-new Vector3(Dis,0.6f,0);
		else
			transform.position=player.transform.position+new Vector3(Dis,-0.6f,0);
		
		dead=true;
	}
	void MoveToTarget()
	{
		if(dead)
			return;
		// Matching the target's height to the current one keeps vertical drift out of the distance
		// test.
		target.y=transform.position.y;
		reachedDistance=Vector3.Distance(transform.position,target);
		// Beyond 0.5 units the Run or BackRun flag is set once. Which one depends on whether the
		// target lies ahead of the facing direction, which means higher x when coming from the
		// left.
		if(reachedDistance>0.5)
		{
			if(fromLeft)
			{
				if(target.x>transform.position.x)
				{
					if(!_self.GetBool("Run"))
					{
						_state=enemycharacterState.run;
						_self.SetBool("Run",true);
					}
				}
				else
				{
					if(!_self.GetBool("BackRun"))
					{
						_state=enemycharacterState.run;
						_self.SetBool("BackRun",true);
					}
				}
			}
			else
			{
				if(target.x<transform.position.x)
				{
					if(!_self.GetBool("Run"))
					{
						_state=enemycharacterState.run;
						_self.SetBool("Run",true);
					}
				}
				else
				{
					if(!_self.GetBool("BackRun"))
					{
						_state=enemycharacterState.run;
						_self.SetBool("BackRun",true);

					}
				}
			}
			
		}
		else
		{
			// Inside 0.5 units both walk flags are cleared and the state goes idle.
			if(_self.GetBool("Run"))
			{
				
				_state=enemycharacterState.idle;
				currentTime=Time.time;
				_self.SetBool("Run",false);
			}
			if(_self.GetBool("BackRun"))
			{
				_state=enemycharacterState.idle;
				currentTime=Time.time;
				_self.SetBool("BackRun",false);
			}
		}

		// This step runs even inside the 0.5 band, so an idle enemy still closes the last half
		// unit.
		float moveAmount=speed*Time.deltaTime;
		transform.position=Vector3.MoveTowards(transform.position,target,moveAmount);

		
	}

	void StartAttack()
	{
		
		if(GameManager._instance._state==gameState.levelFailed)
			return;
		// Attacks while health is above 50, once retreats are used up, or right after a retreat.
		// Example with canMoveBackFor 2 and health 40: the first close contact retreats, the next
		// attacks, the next retreats again, and after that it always attacks.
		if(healthVal>50 || currentMoveBack>=canMoveBackFor || canHitNow)
		{
			
			// Starts one swing unless already hitting or running. The Hit trigger is skipped
			// during the tutorial or once the player is dead, but the hand colliders switch on
			// either way.
			if(_state!=enemycharacterState.hitting && _state!=enemycharacterState.run && healthVal>0)
			{
				if(CharacterControl._instance._state!=playercharacterState.dead)
				{
					if(StaticVariables.tutoShown!="false")
					{
						_self.SetTrigger("Hit");
					}
				}
				SetColliders(true);
				if(fromLeft)
					target=player.position-new Vector3(minDistancePlayer,0,0);
				else
					target=player.position+new Vector3(minDistancePlayer,0,0);
				
				_state=enemycharacterState.hitting;
				currentTime=Time.time;

			}
			// After waitTime seconds of hitting, the state returns to idle so Update can send the
			// enemy in again.
			if(currentTime+waitTime<Time.time && _state==enemycharacterState.hitting)
			{
				
				canHitNow=false;
				currentTime=Time.time;
				_state=enemycharacterState.idle;
			}
		}
		else
		{
			if(currentMoveBack<canMoveBackFor)
			{
				
				// Retreat: restarts the escape timer, counts one retreat, sets canHitNow so the
				// next contact attacks, and calls the manager's SetNextFromEnemy.
				waitTimeForEscape=Time.time;
				currentTime=Time.time;
				if(fromLeft)
				{
					// Comparing the target with the retreat spot stops the same retreat from being
					// counted again on later frames.
					if(target.x!=player.transform.position.x-distance)
					{
						currentMoveBack++;
						canHitNow=true;
						EnemyManager._instance.SetNextFromEnemy();
						currentTime=Time.time;
						target.x=player.transform.position.x-distance;
					}
				}
				else
				{
					if(target.x!=player.transform.position.x+distance)
					{
						currentMoveBack++;
						canHitNow=true;
						EnemyManager._instance.SetNextFromEnemy();
						currentTime=Time.time;
						target.x=player.transform.position.x+distance;	
					}
				}

				
				
			}
		}
		
	}
	/// <summary>
	/// Plays the armed or unarmed hit sound and deals strength, truncated to an int, to the player.
	/// </summary>
	public void GiveHit()
	{
		if(weaponIsThere)
		{
			AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.enemyWithWeapon);
		}
		else
		{
			AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.enemyHit1);
		}
		CharacterControl._instance.GotHit((int)strength);
	}
}
