/*
 * Runs an enemy as a small state machine kept as an int in _mode: idle, walk, attack, damage and
 * die. Update handles the changes that wait on an animation ending or on an idle delay, while
 * FixedUpdate moves the enemy, counts down the pending attack hit and runs the death timer.
 * Starting an attack arms _hitTimeRemained, and when it runs out OnCheckHitTime fires a projectile
 * or deals melee damage to the target's CharacterWalk. OnDamage, called from outside, takes health
 * through the HealthBarScript on the same object and switches to damage or die. After death, a
 * timer spawns effects and gold, reports the spawn index to GameScene and destroys the object.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterSkill {
	/// <summary>
	/// Only 0 and 1 are acted on in OnCheckHitTime; any other value makes the hit do nothing.
	/// </summary>
	public int		type = 0; // 0: melee 1: range
	public GameObject shootPrefab;
	public GameObject hitEffectPrefab;
	
	public float attackPower;
	/// <summary>
	/// Seconds from the start of the attack animation to the hit; a value of 0 leaves no hit
	/// pending, so the attack never connects.
	/// </summary>
	public float hitTime = 0.0f;
	public float attackRange;
	
	public string attackAnimationKey;
}


public class MonsterWalk : MonoBehaviour
{
	/// <summary>
	/// Holds an eMonState value cast to int; the SetMode_ methods write it and the IsMode_ methods
	/// compare against it.
	/// </summary>
	private int	_mode = 0;
	/// <summary>
	/// A value of 0 means no hit is pending; FixedUpdateOnBattle only counts down while it is
	/// nonzero.
	/// </summary>
	private float _hitTimeRemained = 0.0f;
	private float _accumIdleTime = 0.0f;
	
	private enum eMonState
	{
		IDLE		= 0,
		WALK_FRONT 	= 1,
		RUN_FORNT 	= 2,
		ATTACK 		= 3,

		DIE			= 4,
		DAMAGE		= 5
	};
		
	Vector3 _curDir = Vector3.forward; 
	
	/// <summary>
	/// Overwritten to 2 in SetMode_Die, so the starting value is never used as the death delay.
	/// </summary>
	private float _respawnTime = 1.0f;
	/// <summary>
	/// The player must be closer than this many units for idle time to build toward an attack.
	/// </summary>
	private float _onBattleDistance = 8.0f;
	
	// Object
	private GameObject targetPlayer;

	// Player Data
	public float level;
	public float _basicAttackPower;
	public float defense;
	
	// AI
	public float _attackDelayInspector;
	private float _attackDelay			= 0.0f;
	public float _moveSpeed; 
	public int _rewardGold;
	
	public MonsterSkill skill;
	
	public GameObject _deadEffectPrefab;
	public GameObject _goldEffectPrefab;
	
	// This monster index in GameScene spawn List
	int _spawnIdx;
	
	public AudioClip _audioDie;
	public AudioClip _audioAttack;
	public AudioClip _audioHit;
	
	public string moveAnimationKey;
	
	// local method
	void Start ()
	{
		SetMode_Idle();
		_curDir = new Vector3(-1, 0, 0);
		
		Quaternion look = Quaternion.LookRotation(_curDir);
		// The extra -90° turn about X is applied on top of the facing rotation; the walk step uses
		// the same pair.
		look = look * Quaternion.Euler(-90, 0, 0);
		transform.rotation = look;
	
		FindTargetPlayer();
		
		// Each enemy gets its own idle wait between 1 second and the inspector value.
		_attackDelay = UnityEngine.Random.Range(1.0f, _attackDelayInspector);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (targetPlayer != null)
		{
			UpdateOnBattle();
		}
	}
	
	void FixedUpdate()
	{
		if (targetPlayer != null)
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so all movement and
			// timers here advance per physics step.
			FixedUpdateOnBattle(Time.deltaTime);
		}
	}

	void AudioPlay(AudioClip audioClip)
	{
		if (PlayerPrefs.GetInt("effSound") == 1)
		{
			audio.PlayOneShot(audioClip);
		}
	}

	public void OnDamage(float damage, GameObject effectPrefab, AudioClip damageAudio, GameObject attacker, bool isPhysicAttack = false, bool critical = false)
	{
		if (damageAudio != null)
		{
			AudioPlay(damageAudio);
		}
	
		HealthBarScript hp = GetComponent("HealthBarScript") as HealthBarScript;
		
		// Hits on an enemy that is already dead are ignored, though the hit sound above has
		// already played.
		if (hp._GetCurrentHP() <= 0f)
		{
			return;
		}
	
		// Defense is subtracted flat and the result is raised to at least 1, e.g. 50 damage
		// against 45 defense gives 5, and against 60 defense gives 1.
		float calculatedDamage = damage - defense;
		
		if ( calculatedDamage <= 1.0f)
		{
			calculatedDamage = 1.0f;
		}
		
		hp.SetDamageText(calculatedDamage, critical);
		
		if (hp._GetCurrentHP() <= 0f)
		{
			Vector3 deadHitEffectPos = transform.FindChild("hitEffect").position;	
							
			Instantiate(effectPrefab, deadHitEffectPos, Quaternion.identity);
			SetMode_Die();
		}
		else
		{
			Vector3 hitEffectPos = transform.FindChild("hitEffect").position;	
							
			Instantiate(effectPrefab, hitEffectPos, Quaternion.identity);
			SetMode_Damage();
		}
		
		// Whoever hit the enemy becomes its new target.
		targetPlayer = attacker;
		
		Vector3 attackerPos = attacker.transform.position;
		Vector3 curPos = transform.position;
		
		Vector3 movedir;
		
		movedir = attackerPos - curPos;
		movedir.y = 0;
		movedir.Normalize();
	
		// check collision 
		if(!CheckFenceCollision(transform.position, -movedir))
		{
			if (isPhysicAttack == true)
			{
				transform.Translate(-movedir * 0.3f, Space.World);
			}
		}

		CameraShake();
	}
	
	void CameraShake()
	{
		CameraWalk	cw = GameObject.Find("Main Camera").GetComponent("CameraWalk") as CameraWalk;
		cw.SetCameraShake(0.07f);
	}

	void FindTargetPlayer()
	{
		if (targetPlayer == null)
		{
			GameScene gameScene = GameObject.Find("GameScene").GetComponent("GameScene") as GameScene;
			targetPlayer = gameScene.playerObject;
		}
	}
	
	// Update Methods
	void UpdateOnBattle ()
	{
		if (IsMode_Damage()) 
		{
			UpdateOnBattle_DamageMode();
		}
		
		if (IsMode_Attack()) 
		{
			UpdateOnBattle_AttackMode();
		}
		
		if (IsMode_Idle()) 
		{
			UpdateOnBattle_IdleMode();
		}
		
		if (IsMode_Die()) 
		{
		}
	}
	
	void FixedUpdateOnBattle(float time)
	{
		if (IsMode_WalkFront())
		{
			FixedUpdateOnBattle_WalkFrontMode(time);
		}
		
		if (IsMode_Damage() && animation.IsPlaying("damage"))
		{
			FixedUpdateOnBattle_DamageMode(time);
		}
		
		if (IsMode_Die())
		{
			FixedUpdateOnBattle_DieMode(time);
		}
		
		// The hit fires on the step where less than one step's time remains, e.g. hitTime 0.5 with
		// 0.02-second steps fires on the 25th step, and it is then cleared to 0.
		if (_hitTimeRemained != 0)
		{
			_hitTimeRemained -= Time.deltaTime;
			if (_hitTimeRemained < Time.deltaTime)
			{
				OnCheckHitTime();
				SetHitTime(0f);
			}
		}
	}
	
	// Net Infinity 컨텐츠용 적 레벨별 능력치 조정 public 함수들~
	// mode(0: easy, 1: hard)
	public void SetLevelDesign(int level, int mode = 0)
	{
		// Stats grow linearly with level, e.g. level 3 adds 60 attack, 72 defense, 6 gold and 300
		// max health. HealthBarScript copies maxHealth into current health only in Start and
		// Reset, so this must run before one of those to take effect.
		_basicAttackPower += level * 20;
		defense += level * 24;
		_rewardGold += level * 2;
		
		HealthBarScript healthBar = GetComponent("HealthBarScript") as HealthBarScript;
		healthBar.maxHealth += level * 100;
		
		if (mode == 1)
		{
			// Hard mode scales the already raised values, doubling attack and max health and
			// multiplying defense by 1.3.
			_basicAttackPower *= 2;
			defense *= 1.3f;
			healthBar.maxHealth = healthBar.maxHealth * 2;
		}
	}
	
	public void	SetSpawnIDX(int idx)
	{
		_spawnIdx = idx;
	}
	
	void OnCheckHitTime()
	{
		if (skill.type == 1)
		{
			// Ranged: the shot starts at the "shoot" child, flies along the current facing and
			// travels one unit past attackRange.
			Vector3 _pos = transform.FindChild("shoot").position;
			Quaternion _look = Quaternion.LookRotation(_curDir);
			
			GameObject shot = (GameObject)Instantiate(skill.shootPrefab, _pos, _look);
			FireBallMove fireBall = shot.transform.GetComponent("FireBallMove") as FireBallMove;
			fireBall.SetDir(_curDir);
			fireBall.SetDamage(CalcDamage());
			fireBall.SetDistanceToMove(skill.attackRange + 1);
			fireBall.SetOwner(gameObject);
		}
		else if (skill.type == 0)
		{
			GameObject refTarget = targetPlayer;
			CharacterWalk characterWalk = refTarget.GetComponent("CharacterWalk") as CharacterWalk;
			
			// Target dead
			if (refTarget == null || characterWalk.IsDead()) 
			{
				return;
			}
			
			Vector3 targetPos = refTarget.transform.position;
			float distance = Vector3.Distance(transform.position, targetPos);
			
			// Melee lands only if the target is within attackRange, lies less than 40° off the
			// facing, and the attack animation is still playing when the hit time arrives.
			if (distance < skill.attackRange)
			{
				// I'm look at ur player
				Vector3 toTarget = targetPos - transform.position;
				float angle = Vector3.Angle(toTarget, _curDir);
				
				if (angle< 40.0f && animation.IsPlaying(skill.attackAnimationKey))
				{
					float damage = CalcDamage();
							
					characterWalk.OnDamage(
						gameObject,
						damage,
						skill.hitEffectPrefab,
						_audioHit);
				}
			}
		}
	}
	
	public bool IsDead()
	{
		HealthBarScript hp = GetComponent("HealthBarScript") as HealthBarScript;
		if (hp._GetCurrentHP() <= 0f)
		{
			return true;
		}
		return false;
	}
	
	
	// mode independent
	void SetMode_WalkFront()
	{
		_mode = (int) eMonState.WALK_FRONT;
		
		if ( moveAnimationKey == string.Empty)
		{
			animation.Play("walk_front");
		}
		else 
		{
			animation.Play(moveAnimationKey);
		}
	}
	
	bool IsMode_WalkFront()
	{
		return _mode == (int)eMonState.WALK_FRONT;	
	}
	
	
	void SetMode_Attack()
	{
		// Check other side is dead.
		CharacterWalk characterWalk = targetPlayer.GetComponent("CharacterWalk") as CharacterWalk;		
		// When the current target is dead, the enemy retargets the scene's player and walks toward
		// it, or idles if that player is dead too, instead of attacking.
		if ( characterWalk.IsDead() )
		{
			GameScene gameScene = GameObject.Find("GameScene").GetComponent("GameScene") as GameScene;
			targetPlayer = gameScene.playerObject;
			characterWalk = targetPlayer.GetComponent("CharacterWalk") as CharacterWalk;
			if ( characterWalk.IsDead() )
			{
				SetMode_Idle();
			}
			else
			{
				SetMode_WalkFront();
			}
		}
		else
		{
			animation.Play(skill.attackAnimationKey);
			// Arms the countdown that FixedUpdateOnBattle turns into OnCheckHitTime.
			SetHitTime(skill.hitTime);

			_mode = (int) eMonState.ATTACK;
			
			AudioPlay(_audioAttack);
		}
		
	}
	
	bool IsMode_Attack()
	{
		return _mode == (int)eMonState.ATTACK;
	}
	
	void SetMode_Idle()
	{
		animation.Play("idle");
		_mode = (int)eMonState.IDLE;
	}
	
	bool IsMode_Idle()
	{
		return _mode == (int)eMonState.IDLE;	
	}
	
	void SetMode_Damage()
	{
		animation.Play("damage");
		_mode = (int)eMonState.DAMAGE;
		SetHitTime(0f);	// a stagger cancels the attack's pending hit
	}
	
	bool IsMode_Damage()
	{
		return _mode == (int)eMonState.DAMAGE;
	}
	
	void SetMode_Die()
	{
		animation.Play("die");
		_mode = (int)eMonState.DIE;
		SetHitTime(0f);
		
		// Starts the two-second delay that FixedUpdateOnBattle_DieMode counts down before removing
		// the body.
		_respawnTime = 2.0f;
		HealthBarScript hp = GetComponent("HealthBarScript") as HealthBarScript;
		hp._DestroyBar();
	
		GameScene gameScene = GameObject.Find("GameScene").GetComponent("GameScene") as GameScene;
		gameScene.AddKillCount();
	
		BoxCollider collider = transform.GetComponent("BoxCollider") as BoxCollider;
		// The box collider is switched off so the body no longer takes part in collisions.
		collider.enabled = false;
		
		AudioPlay(_audioDie);
	}
	
	bool IsMode_Die()
	{
		return _mode == (int)eMonState.DIE;
	}
	
	void SetHitTime(float hitTime)
	{
		_hitTimeRemained = hitTime;
	}
		
	float CalcDamage()
	{
		return (skill.attackPower + _basicAttackPower);
	}

	// mode fixed update
	void FixedUpdateOnBattle_WalkFrontMode(float time)
	{
		Vector3 targetPos = targetPlayer.transform.position;
	
		// The facing follows the target every step and is also used by the ranged shot and the
		// melee angle check.
		_curDir = targetPos - transform.position;
		_curDir.Normalize();
		
		Quaternion look = Quaternion.LookRotation(_curDir);
		look = look * Quaternion.Euler(-90, 0, 0);
		transform.rotation = look;
		
		//determine that the player is out of monster attack range.
		float distance = Vector3.Distance(transform.position, targetPos);
		// Movement stops once the target is within attackRange, and the attack starts on that same
		// step.
		if ( distance > skill.attackRange )
		{
			// check collision 
			if(!CheckFenceCollision(transform.position, _curDir))
			{
				// A fence within 0.5 units ahead stops the step, but the enemy keeps facing the
				// target.
				transform.Translate(_curDir * _moveSpeed * time, Space.World);
			}
		}
		else
		{
			SetMode_Attack();
		}
	}
	
	void FixedUpdateOnBattle_DamageMode(float time)
	{
		// Damage process.
		if (animation.IsPlaying("damage"))
		{
			Vector3 targetPos = targetPlayer.transform.position;
			Vector3 movedir;
		
			movedir = targetPos - transform.position;
			movedir.y = 0;
			movedir.Normalize();
			
			// check collision 
			if(!CheckFenceCollision(transform.position, -movedir))
			{
				// While the damage animation plays, the enemy drifts back from its target at 0.1
				// units per second.
				transform.Translate(-movedir * 0.1f * time, Space.World);
			}
		}
	}
	
	void FixedUpdateOnBattle_DieMode(float time)
	{
		// Die Process
		_respawnTime -= time;
		
		if (_respawnTime <= 0f)
		{
			Vector3 goldBarPos = transform.position;				
			Instantiate(_deadEffectPrefab, goldBarPos, Quaternion.identity);
			
			GameObject goldObject = (GameObject)Instantiate(_goldEffectPrefab, goldBarPos, Quaternion.identity);					
			Gold gold = goldObject.GetComponent("Gold") as Gold;
			// The gold object gets the reward amount, including any level bonus from
			// SetLevelDesign.
			gold.SetGoldToPlayer(_rewardGold);
			
			// notify to gamescene this monster dead.
			GameScene gameScene = GameObject.Find("GameScene").GetComponent("GameScene") as GameScene;
			// GameScene uses _spawnIdx, set earlier through SetSpawnIDX, to free this enemy's
			// spawn slot.
			gameScene.OnDestroyMonster(_spawnIdx);
			
			// destroy this monster object.			
			Destroy(gameObject);
		}
	}
	
	// mode update
	void UpdateOnBattle_DamageMode()
	{
		// Once the damage animation ends, the enemy goes back to chasing.
		if (animation.IsPlaying("damage") == false)
		{
			SetMode_WalkFront();
		}
	}

	void UpdateOnBattle_AttackMode()
	{
		if (animation.IsPlaying(skill.attackAnimationKey) == false)
		{
			// After the attack animation ends the enemy idles, so each attack is followed by a
			// fresh idle wait.
			SetMode_Idle();
		}
	}
	
	void UpdateOnBattle_IdleMode()
	{
		Vector3 refTargetPos = targetPlayer.transform.position;
		float distance = Vector3.Distance(transform.position, refTargetPos);
		
		if (distance < _onBattleDistance)
		{
			// Idle time builds only while the player is in range; outside range it holds its value
			// rather than resetting.
			_accumIdleTime += Time.deltaTime;
			
			if (_accumIdleTime > _attackDelay)
			{
				SetMode_WalkFront();
				_accumIdleTime = 0;
			}
		}
	}
	
	bool CheckFenceCollision(Vector3 pos, Vector3 dir)
	{
		RaycastHit hit;
		// The ray reaches only 0.5 units, and only a collider tagged "fence" blocks movement;
		// other colliders do not.
		if (Physics.Raycast(pos, dir, out hit, 0.5f))
		{
			if (hit.collider.tag == "fence")
			{
				return true;
			}
        }
        
		return false;
	}
	
}
