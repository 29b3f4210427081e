/*
 * Turns trigger contacts on a limb collider into hits. A player limb striking an Enemy plays
 * sounds, spawns effects, adds score and damages the enemy. An enemy limb reacts to Block or
 * Player contacts. In multiplayer, hits are forwarded to CharacterControl.
 */
using UnityEngine;

public class HandCollider : MonoBehaviour {
	public bool enemy;
	public bool leg;
	private CharacterControl _character;
	public EnemyCharacter _enemyChar;
	private bool gotHit;
	public static bool specialHit;

	void Start () {

		if (!enemy) {
			_character = transform.GetComponentInParent<CharacterControl>();
		} else {
			_enemyChar = transform.GetComponentInParent<EnemyCharacter>();
		}

	}

	void OnTriggerEnter (Collider _obj){
		if (!StaticVariables.multiPlayerGame) {
			if (!enemy) {
				// Contacts with anything sharing this object's root tag are ignored, so a
				// character's own colliders never count as hits.
				if (_obj.tag != transform.gameObject.transform.root.tag) {
					if (_obj.tag == "Enemy") {
						Vector3 _effectPos = transform.position;
						if (!leg) {
							_effectPos.z = CharacterControl._instance.transform.position.z - 0.5f;
							AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.Hit1);
							AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.enemyReaction1);
						} else {

							// rotation.y is a quaternion component, not an angle; a negative value
							// places the kick effect one unit left of the player, otherwise one
							// unit right.
							if (CharacterControl._instance.transform.rotation.y < 0) {
								_effectPos.x = CharacterControl._instance.transform.position.x - 1f;
							} else {
								_effectPos.x = CharacterControl._instance.transform.position.x + 1f;
							}
							_effectPos.z = CharacterControl._instance.transform.position.z - 0.5f;
							AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.kick1);
							AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.enemyReaction2);
						}


						// specialHit is static and shared by all colliders, so whichever limb
						// lands the next hit consumes it and shows the special effect once.
						if(!specialHit)
							Instantiate (GameManager._instance._hitParticle1, _effectPos, Quaternion.identity);
						else 
						{
							Instantiate (GameManager._instance._specialHitEffect, _effectPos, Quaternion.identity);
							specialHit = false;
						}
						Instantiate (GameManager._instance.scorePopUpeffect, _effectPos, Quaternion.identity);



						GameManager._instance.currentHits++;
						GameManager._instance.IncreaseScore (leg);
						_obj.GetComponent<EnemyCharacter> ().GotHit (_character.selectedKick, _character.damage);
					}
				}
			} else {
				// gotHit blocks further enemy hits until After clears it 0.8 seconds later, so one
				// swing is counted once.
				if (!gotHit) {
					if (_obj.tag != transform.gameObject.transform.root.tag) {
						if (_obj.tag == "Block") {
							gotHit = true;
							Invoke ("After", 0.8f);
							Instantiate (GameManager._instance._hitParticle1, transform.position, Quaternion.identity);
							
						}
						if (_obj.tag == "Player") {
							AudioManager._instance._camAudio.PlayOneShot (AudioManager._instance.gotHit);
							gotHit = true;
							Invoke ("After", 0.8f);
							Instantiate (GameManager._instance._hitParticle, transform.position, Quaternion.identity);
							_enemyChar.GiveHit ();
						}
					}
				}
			}
		} else {
			// Any collider outside this object's root hierarchy counts; the bool tells
			// GotHitMultiPlayer whether the other object's name contains Player.
			if (_obj.transform != transform.root.transform) {
				if (_obj.name.Contains ("Player")) {
					_character.GotHitMultiPlayer (true);
				} else {
					_character.GotHitMultiPlayer (false);
				}
			}
		}
	}

	void After(){
		gotHit = false;
	}
}
