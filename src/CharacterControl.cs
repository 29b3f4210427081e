/*
 * Drives the player fighter: it takes swipes (or arrow keys, E, R and mouse clicks when not on
 * mobile), picks a kick or punch, triggers the Animator and nudges a movement target that the body
 * walks toward each frame. Every accepted move locks input for waitTimetoHit seconds through
 * takenSwipe and swipeTimeVal, and Update releases that lock. When a hit would finish the last
 * remaining enemy, a finishing move with slow motion replaces the normal one. During the tutorial,
 * attacks count only when they match the prompt. Incoming damage is divided by the shield, shown
 * on the health bar, and ends the level at zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharacterControl : MonoBehaviour
{
	public static CharacterControl _instance;
	public Animator _self;

	public bool takenSwipe;
	private Vector3 val;
	private float swipeTimeVal;
	private float enemyDistance;
	public bool isMineControl;
	public float selectedEnemyHealth;
	public GameObject handCollider1;
	public GameObject handCollider2;
	public GameObject legCollider1;
	public GameObject legCollider2;
	public float speed;
	public float damage;
	public Vector3 target;
	public Transform lineCastTarget;
	public playercharacterState _state;
	public kicks selectedKick;
	public float waitTimetoHit;
	private bool somethingisThere;
	private bool canHit;
	private float playerhealthVal;
	private float tVelocity;
	public bool upAlso;
	public bool showIntro;

	void OnEnable()
	{
	
		if (_instance == null)
		{
		
			_instance = this;

		}
		// While this stays true, Update skips the keyboard and mouse branch, so moves arrive only
		// through outside calls to TakeInputSwipe.
		StaticVariables.forMobile = true;
	}

	void OnDisable()
	{

		// Clears the shared reference only when it points here, so disabling a second instance
		// leaves the first one registered.
		if (_instance == this)
		{

			_instance = null;

		}

	}

	// Use this for initialization
	void Start()
	{
		// All four limb colliders start off; each move then enables only the pair it strikes with.
		SetColliders(false,false);
	
		_self = GetComponentInChildren<Animator>();
		playerhealthVal = 100f;
		Invoke("After", 3);
		// Input is held for the first 3 seconds: takenSwipe blocks moves until Time.time passes
		// swipeTimeVal, and canHit is granted only later by After.
		takenSwipe = true;
		swipeTimeVal = Time.time + 3f;
		if (showIntro) {
			_self.SetTrigger ("ShowIntro");
		}
  
    }

	void After()
	{
		// With the tutorial already seen, hits open at 3 s; otherwise they open one second later,
		// at 4 s.
		if (StaticVariables.tutoShown != "false") {
			canHit = true;
		} else {
		
			Invoke ("AfterSomeTime",1);
		}
		// Each strength point adds 4 damage; e.g. strength 3 raises damage by 12.
		damage += GameManager._instance.currentStrength * 4;
	}
	void AfterSomeTime()
	{
		canHit = true;
	}

	void SetColliders(bool hands,bool legs)
	{
	
		if(hands)
		{
			handCollider1.SetActive(true);
			handCollider2.SetActive(true);

		}
		else
		{
			handCollider1.SetActive(false);
			handCollider2.SetActive(false);
		}

		if(legs)
		{
			legCollider1.SetActive(true);
			legCollider2.SetActive(true);

		}
		else
		{
			legCollider1.SetActive(false);
			legCollider2.SetActive(false);
		}

	
	}

	// Update is called once per frame
	void Update()
	{
		// A dead player skips all per-frame work, including the time-scale easing and the walk
		// toward target.
		if (_state == playercharacterState.dead) {
			return;
		}

		if (!GameManager._instance._uiManager.pauseUi.activeInHierarchy && !GameManager._instance._uiManager.exitUi.activeInHierarchy && !GameManager._instance._uiManager.storyUi.activeInHierarchy) {
			// With no pause, exit or story panel open, time scale eases back to 1, which also
			// undoes the 0.5 slow motion that finishing moves set; any of those panels freezes
			// time outright.
			Time.timeScale = Mathf.SmoothDamp (Time.timeScale, 1f, ref tVelocity, 2f);
		} else {
		
			Time.timeScale = 0f; 
		}

		// Ends the input lock once the time set at the end of TakeInputSwipe has passed.
		if (Time.time > swipeTimeVal)
		{

			takenSwipe = false;
		}

		RaycastHit _rayHit;

		if (Physics.Linecast(transform.position, lineCastTarget.position, out _rayHit))
		{
 
			// Anything tagged Enemy between the player and lineCastTarget becomes the selected
			// enemy; this reads selectedEnemy.gameObject, so a selected enemy must already exist.
			if (_rayHit.transform.tag == "Enemy" && EnemyManager._instance.selectedEnemy.gameObject != _rayHit.transform.gameObject)
			{
			
				EnemyManager._instance.selectedEnemy = _rayHit.transform.gameObject.GetComponent<EnemyCharacter>();
			}

			// somethingisThere turns true only in multiplayer, so in single player MovePlayer
			// always shifts the target.
			if(StaticVariables.multiPlayerGame)
			{
				somethingisThere = true;
			}
		}

		else
		{
			somethingisThere = false;
		}

		if (!StaticVariables.forMobile && isMineControl)
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				TakeInputSwipe(swipes.left);

			}
			if (Input.GetKeyDown(KeyCode.RightArrow))
			{

				TakeInputSwipe(swipes.right);

			}

			if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				TakeInputSwipe(swipes.down);

			}
			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				TakeInputSwipe(swipes.up);
			}

			// E and R are the keyboard form of an up-and-sideways swipe: upAlso turns the side
			// kick into SpecialLegUp.
			if (Input.GetKeyDown(KeyCode.E))
			{
				upAlso = true;
				TakeInputSwipe(swipes.left);
			}
			if (Input.GetKeyDown(KeyCode.R))
			{
				upAlso = true;
				TakeInputSwipe(swipes.right);
			}
			if (Input.GetMouseButtonDown(0))
			{
				// Clicks split the screen in half: the left half gives tapLeft and the right half
				// gives tapRight.
				if (Input.mousePosition.x < Screen.width / 2)
				{
					TakeInputSwipe(swipes.tapLeft);
				}
				else {
					TakeInputSwipe(swipes.tapRight);
				}
			}
		} 
       

		// The body walks toward target at speed per second; moves only edit target.x, so their
		// steps play out over the following frames.
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
    }

	void SetControlValue(bool value)
	{
		isMineControl = value;
	}

	public void TakeInputSwipe(swipes swipe)
	{
		if (_state == playercharacterState.dead || !canHit) {
			return;
		
		}
		if (takenSwipe) {
			return;
		
		}

		// Once the tutorial flow reports done while the shown flag is still "false", every swipe
		// is ignored.
		if (StaticVariables.tutoShown == "false" && TutorialManager.tutoDone) {
			return;
		}

		switch (swipe)
		{

		case swipes.down:
			// Crouch leaves waitTimetoHit unchanged, so its lock lasts as long as the previous
			// move's lock.
			_self.SetTrigger("Crouch");
			break;
    


		case swipes.left:
			// In the tutorial a side swipe counts only for the matching prompt, and a leftUp or
			// rightUp prompt also needs upAlso. A rejected swipe returns before the lock is set
			// and before upAlso is cleared.
			if (StaticVariables.tutoShown == "false") {
                if (GameManager._instance._tutoManager._direction == direcctionForTuto.left)
                {
                    GameManager._instance._tutoManager.ClearTextAndImage();
                } else if (GameManager._instance._tutoManager._direction == direcctionForTuto.leftUp) {
                    if (upAlso) {
                        GameManager._instance._tutoManager.ClearTextAndImage();
                    } else {
                        return;        
                    }
                }else {
                    return;
                }
			}
			SetColliders(false,true);
			transform.rotation = Quaternion.Euler(new Vector3(0,-90,0));
			// A finisher is chosen when the hit would kill the selected enemy and it is the last
			// one left: e.g. health 20 and damage 24 with one enemy gives BackFlipHit, a 2 s lock
			// and half-speed time; with two enemies the same swipe gives a plain kick.
			if (selectedEnemyHealth <= damage && selectedEnemyHealth > 0f && EnemyManager._instance._enemies.Count == 1)
			{
				waitTimetoHit = 2f;
				MovePlayer(-0.2f);
				selectedKick = kicks.BackFlipHit;
				HandCollider.specialHit = true;
				Time.timeScale = 0.5f;
				// Turns the player toward the side the enemy came from for the finisher, then
				// calls MoveBack on the enemy with 1.3.
				if (!EnemyManager._instance.selectedEnemy.fromLeft)
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
				}
				EnemyManager._instance.selectedEnemy.MoveBack(1.3f);


				_self.SetInteger("SelectedkickNumber", (int)selectedKick);
			}
			else
			{
				// A normal side kick gets a half-second lock and a 0.1 step in the swipe's
				// direction.
				waitTimetoHit = 0.5f;
				MovePlayer(-0.1f);
				if (upAlso) {
					selectedKick = kicks.SpecialLegUp;
				} else {
					selectedKick = kicks.LegMiddle3;
				}
				_self.SetInteger("SelectedkickNumber", (int)selectedKick);
			}
			_self.SetTrigger("Hit");

			break;


			case swipes.right:
			
			if (StaticVariables.tutoShown == "false") {
                if (GameManager._instance._tutoManager._direction == direcctionForTuto.right)
                {
                    GameManager._instance._tutoManager.ClearTextAndImage();
                }
                else if (GameManager._instance._tutoManager._direction == direcctionForTuto.rightUp)
                {
                    if (upAlso)
                    {
                        GameManager._instance._tutoManager.ClearTextAndImage();
                    }
                    else
                    {
                        return;
                    }
                }
                else {
                    return;
                }
			}
			// This mirrors the left swipe, with the signs of the steps and the facings flipped.
			SetColliders(false,true);
			transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
			if (selectedEnemyHealth <= damage && selectedEnemyHealth > 0f && EnemyManager._instance._enemies.Count == 1)
			{

				waitTimetoHit = 2f;
				MovePlayer(0.2f);
				selectedKick = kicks.BackFlipHit;
				HandCollider.specialHit = true;
				Time.timeScale = 0.5f;
				if (EnemyManager._instance.selectedEnemy.fromLeft)
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
				}
				EnemyManager._instance.selectedEnemy.MoveBack(1.3f);


				_self.SetInteger("SelectedkickNumber", (int)selectedKick);
			}
			else
			{
				waitTimetoHit = 0.5f;
				MovePlayer(0.1f);
				if (upAlso) {
					selectedKick = kicks.SpecialLegUp;
				} else {
					selectedKick = kicks.LegMiddle3;
				}
				_self.SetInteger("SelectedkickNumber", (int)selectedKick);
			}
			_self.SetTrigger("Hit");
			break;


		case swipes.tapLeft:
			if (StaticVariables.tutoShown == "false") {
                if (GameManager._instance._tutoManager._direction == direcctionForTuto.tapLeft)
                {
                    GameManager._instance._tutoManager.ClearTextAndImage();
                }
                else {
                    return;
                }
			}
			SetColliders(true,false);
			transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
			if (selectedEnemyHealth <= damage && selectedEnemyHealth > 0f && EnemyManager._instance._enemies.Count == 1)
			{

				waitTimetoHit = 2f;
				// The hand finisher steps 0.2 to the right here, while the plain left punch steps
				// 0.1 to the left; it calls MoveBack on the enemy with 0.89.
				MovePlayer(0.2f);
				if (!EnemyManager._instance.selectedEnemy.fromLeft)
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
				}
				EnemyManager._instance.selectedEnemy.MoveBack(0.89f);

				selectedKick = kicks.FinishMoveHands;
                HandCollider.specialHit = true;
                Time.timeScale = 0.5f;
			}
			else
			{
				waitTimetoHit = 0.5f;
				MovePlayer(-0.1f);
				selectedKick = kicks.HandSpecialMiddle;
			}

			_self.SetInteger("SelectedkickNumber", (int)selectedKick);
			_self.SetTrigger("Hit");


			break;


		case swipes.tapRight:
			// Facing is set before the tutorial check, so a rejected tap still turns the player
			// right.
			transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
			if (StaticVariables.tutoShown == "false") {
				// The tap-right tutorial step is the one whose direction is tap.
				if (GameManager._instance._tutoManager._direction == direcctionForTuto.tap) {
					GameManager._instance._tutoManager.ClearTextAndImage ();
				} else {
					return;
				}
			}
			SetColliders(true,false);
			if (selectedEnemyHealth <= damage && selectedEnemyHealth > 0f && EnemyManager._instance._enemies.Count == 1)
			{
	
				Debug.Log(Vector3.Distance(transform.position, EnemyManager._instance.selectedEnemy.transform.position));
				waitTimetoHit = 2f;
				MovePlayer(-0.2f);
				if (EnemyManager._instance.selectedEnemy.fromLeft)
				{
					transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
				}
				EnemyManager._instance.selectedEnemy.MoveBack(0.89f);

				selectedKick = kicks.FinishMoveHands;
				HandCollider.specialHit = true;
				Time.timeScale = 0.5f;

			}
			else
			{
				waitTimetoHit = 0.5f;
				MovePlayer(0.1f);
				selectedKick = kicks.HandSpecialMiddle;
			}

			_self.SetInteger("SelectedkickNumber", (int)selectedKick);
			_self.SetTrigger("Hit");

			break;


		case swipes.up:
	
		
			if (StaticVariables.tutoShown == "false") {
				if (GameManager._instance._tutoManager._direction == direcctionForTuto.up) {
					GameManager._instance._tutoManager.ClearTextAndImage ();
				} else {
					return;
				}
			}
			SetColliders(false,true);
			// Up always plays ToCenterPoint with a 1 s lock; it has no finisher branch.
			waitTimetoHit = 1f;
			MovePlayer(0.1f);
			selectedKick = kicks.ToCenterPoint;
			_self.SetInteger("SelectedkickNumber", (int)selectedKick);
			_self.SetTrigger("Hit");
			break;


		}

		// The earlier guard leaves takenSwipe false here, so every move that reaches this point
		// starts a lock of waitTimetoHit; a kick at t = 10 blocks input until just after 10.5.
		if (!takenSwipe)
		{

			swipeTimeVal = Time.time + waitTimetoHit;
			takenSwipe = true;
		}

		upAlso = false;

		if(StaticVariables.multiPlayerGame && isMineControl)
		{
			// Forwards the swipe to a SendSwipeDetail method on this GameObject; Unity logs an
			// error if no component there has one.
			SendMessage ("SendSwipeDetail", swipe);
		}
	}

	public void GotHit(int val)
	{
		if (_state == playercharacterState.dead) {
			return;
		}
        
        int damageTaken = 0;
        // The shield divides damage using integer division, e.g. 25 with shield 2 costs 12; with
        // shield 0 the player takes the full amount.
        if (GameManager._instance.currentShield != 0) {
            damageTaken = val / GameManager._instance.currentShield;
        } else {
            damageTaken = val; 
        }
        
        playerhealthVal -= damageTaken;
        
		// The bar assumes a maximum of 100, which matches the starting health.
		GameManager._instance._uiManager.playerHealth.fillAmount = playerhealthVal / 100f;
		
		if (playerhealthVal <= 0f)
		{
			// Dead sets the dead state, so later hits and swipes are ignored.
			Dead();
			GameManager._instance.OnLevelFail();
		}
		else
		{

			_self.SetTrigger("React");
		}
	}

	void MovePlayer(float val)
	{

		// Skipped when the line cast found something, which happens only in multiplayer.
		if (!somethingisThere)
		{
			target.x += val;
		}

	}

	void Dead()
	{
		AudioManager._instance._camAudio.PlayOneShot(AudioManager._instance.heroDie);
		_state = playercharacterState.dead;
		_self.SetTrigger("Dead");
	}

	public void GotHitMultiPlayer(bool fromServer)
	{
		UIManagerMultiPlayer._instance.SetHealth(fromServer);
	}

	public void OnPunch()
	{
       
		if (!StaticVariables.multiPlayerGame)
		{
			// Raises the camera's distance value by 0.5, which CameraEffect damps back toward zero
			// with a 0.6 s smoothing time.
			CameraEffect._instance.camDistanceVal += 0.5f;
		}

	}

	public void StopCollider()
	{
		// Both toggles need a CharacterController on this object.
		GetComponent<CharacterController> ().enabled = false;
	}

	public void StartCollider()
	{
		GetComponent<CharacterController> ().enabled = true;
	}

}
