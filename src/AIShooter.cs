/*
 * Drives a character's attacks: a basic projectile attack and equipped skills, each of which plays
 * an animation and then, after a delay, produces its effect. AttackPlay or AttackSkillPlay records
 * the animation key in _currentAttack, the chosen skill in _equipedSkillIndex and a delay via
 * SetHitTime. Update counts that delay down and then calls OnCheckHitTime with the CharacterWalk
 * direction and damage. Depending on the attack, OnCheckHitTime spawns a FireBallMove,
 * ForwardRange, MeteoMove or ScrewShot object, heals, back-rolls, or damages monsters in a cone.
 * Two cooldown slots, counted down in Update, gate AttackSkillPlay(skillID, skillSlot).
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class AIShooter : MonoBehaviour
{
	/// <summary>
	/// Prefab fired by the basic attack; OnCheckHitTime gives it the critical-adjusted damage and a
	/// travel distance of _shootingRange plus one unit.
	/// </summary>
	public GameObject _fireBallPrefab;
	public float _shootingRange;
	/// <summary>
	/// Animation key of the basic attack; OnCheckHitTime compares _currentAttack with it to choose
	/// the basic branch over the skill branches.
	/// </summary>
	public string _shootAnimationKey;
	/// <summary>
	/// Delay, in seconds, between starting the basic attack animation and spawning its projectile.
	/// </summary>
	public float _hitTime;
	
	/// <summary>
	/// Countdown to the pending hit; zero means no hit is pending, which is why Update sets it back
	/// to zero right after firing.
	/// </summary>
	private float _hitTimeRemained;
	/// <summary>
	/// Animation key of the attack last started, also what IsAttacking checks.
	/// </summary>
	private string _currentAttack = string.Empty;
	
	/// <summary>
	/// Skill IDs passed to AttackSkillPlay index this array; Start gives each entry one effect
	/// object that is reused on every cast.
	/// </summary>
	public ShootingSkill[] _equipSkill;
	/// <summary>
	/// Skill whose hit OnCheckHitTime resolves; set by AttackSkillPlay and left unchanged by
	/// AttackPlay.
	/// </summary>
	private int _equipedSkillIndex;
	private CharacterWalk _charScript;
	
	/// <summary>
	/// Remaining cooldown for skill slots 0 and 1, so every slot argument must be 0 or 1.
	/// </summary>
	private float[] _skillCoolTimeRemained = new float[2];

	/// <summary>
	/// ShootingSkill.skillType holds the int value of these members, so comparisons cast the member
	/// to int.
	/// </summary>
	public enum eSkillType
	{
		ST_BASIC,
		ST_SHOOT,
		ST_RANGE,
		ST_FORWARD_RANGE,
		ST_METEO,
		ST_SCREW_SHOT,
		ST_TRIPLE_SHOT,
		ST_SELF_HEAL,
		ST_BACK_ROLL,
		ST_CIRCLE_KICK,
	};
	
	
	private Vector3 _curDir = Vector3.forward;
	
	void Awake()
	{
		// Cached for Update's delayed hit; the other methods look CharacterWalk up again on each
		// call.
		_charScript = transform.GetComponent("CharacterWalk") as CharacterWalk;
	}
	
	// Use this for initialization
	void Start()
	{
		_curDir = new Vector3(0,0,1);
		
		Quaternion newRot = Quaternion.LookRotation(_curDir);
		
		// Adds a -90 degree tilt about X on top of facing forward; AttackSkillPlay and the
		// projectile SetDir methods apply the same tilt.
		newRot *= Quaternion.Euler(-90.0f, 0, 0);
		
		for(int i = 0; i < _equipSkill.Length; ++i)
		{
			// Each skill's effect object is created once and stopped here; AttackSkillPlay moves,
			// rotates and replays it rather than creating a new one.
			_equipSkill[i].effectObject = (GameObject)Instantiate(_equipSkill[i].effectPrefab, transform.position, newRot);
			_equipSkill[i].effectObject.transform.rotation = newRot;
			_equipSkill[i].effectObject.animation.Stop();
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if(_hitTimeRemained != 0)
		{
			_hitTimeRemained -= Time.deltaTime;
			
			// Fires once less than one frame's time remains, so up to a frame early: with a hit
			// time of 0.35 and 0.1 second frames the countdown goes 0.25, 0.15, 0.05 and fires on
			// the third frame.
			if(_hitTimeRemained < Time.deltaTime)
			{
				// Direction and damage are read when the hit fires, not when the attack started,
				// so turning during the wind-up changes where the attack goes.
				OnCheckHitTime(_charScript.GetDir(), _charScript.CalcDamage());
				SetHitTime(0.0f);
			}
		}
		
		// Cooldowns snap to zero under the same less-than-one-frame rule, so IsCooltime turns
		// false up to a frame early.
		if(_skillCoolTimeRemained[0] != 0)
		{
			_skillCoolTimeRemained[0] -= Time.deltaTime;
			
			if(_skillCoolTimeRemained[0] < Time.deltaTime)
			{
				_skillCoolTimeRemained[0] = 0;
			}
			
		}
		
		if(_skillCoolTimeRemained[1] != 0)
		{
			_skillCoolTimeRemained[1] -= Time.deltaTime;
			
			if(_skillCoolTimeRemained[1] < Time.deltaTime)
			{
				_skillCoolTimeRemained[1] =  0;
			}
			
		}
		
	}
	
	/// <summary>
	/// Damage comes from CharacterWalk.CalcDamage; only the basic branch and the circle kick use
	/// it, while the other skill branches use the skill's own attackPower.
	/// </summary>
	public void OnCheckHitTime(Vector3 curDir, float damage)
	{
		bool isCri = _charScript.IsCritical();
		
		// A critical roll replaces the damage with CharacterWalk's critical value before any
		// branch reads it.
		if(isCri == true)
		{
			damage = _charScript.GetCriticalDamage(damage);
		}	
	
		// 데미지가 지정된다.
		if(_shootAnimationKey == _currentAttack)
		{
			
			// The character needs a child named "shoot"; its position is where projectiles start.
			Vector3 _shootPos = transform.FindChild("shoot").position;
	
			
			Quaternion newRot = Quaternion.LookRotation(curDir);
			GameObject newFireBall = (GameObject)Instantiate(_fireBallPrefab, _shootPos, newRot);
			
			FireBallMove fireballScript = newFireBall.transform.GetComponent("FireBallMove") as FireBallMove;
			
			fireballScript.SetDir(curDir);
			fireballScript.SetDamage(damage);
			// FireBallMove measures this distance from where SetDistanceToMove is called, which
			// here is the spawn point.
			fireballScript.SetDistanceToMove(_shootingRange + 1.0f);
			fireballScript.SetOwner(this.transform.gameObject);
		}
		else
		{
			// Skill branches key off the type of the skill last chosen by AttackSkillPlay.
			if(_equipSkill[_equipedSkillIndex].skillType == (int)eSkillType.ST_SHOOT)
			{
				Vector3 _shootPos = transform.FindChild("shoot").position;

				Quaternion newRot = Quaternion.LookRotation(curDir);
				GameObject newFireBall = (GameObject)Instantiate(_equipSkill[_equipedSkillIndex]._fireBallPrefab, _shootPos, newRot);
				
				FireBallMove fireballScript = newFireBall.transform.GetComponent("FireBallMove") as FireBallMove;
				
				fireballScript.SetDir(curDir);
				fireballScript.SetDamage(_equipSkill[_equipedSkillIndex].attackPower);
				fireballScript.SetDistanceToMove(_equipSkill[_equipedSkillIndex].shootingRange + 1.0f);
				fireballScript.SetOwner(this.transform.gameObject);
			}
			else if(_equipSkill[_equipedSkillIndex].skillType == (int)eSkillType.ST_FORWARD_RANGE)
			{
				// The area effect is placed shootingRange units ahead of the "shoot" point and
				// dropped to y = 0; e.g. range 4 facing +Z from a shoot point at (0,1,0) gives
				// (0,0,4).
				Vector3 _shootPos = transform.FindChild("shoot").position + curDir * _equipSkill[_equipedSkillIndex].shootingRange;
				_shootPos.y = 0.0f;
				
				
				Quaternion newRot = Quaternion.LookRotation(curDir);
				GameObject newRange = (GameObject)Instantiate(_equipSkill[_equipedSkillIndex]._fireBallPrefab, _shootPos, newRot);
				
				ForwardRange rangeScript = newRange.transform.GetComponent("ForwardRange") as ForwardRange;
				
				rangeScript.SetDir(curDir);
				rangeScript.SetDamage(_equipSkill[_equipedSkillIndex].attackPower);
				rangeScript.SetOwner(this.transform.gameObject);
			}
			else if(_equipSkill[_equipedSkillIndex].skillType == (int)eSkillType.ST_METEO)
			{
				// The meteor starts 10 units up above the character and aims at the marker
				// AttackSkillPlay placed on the ground; with the character at the origin and the
				// marker at (0,0,5), dir is (0,-10,5) normalized.
				Vector3 _shootPos = transform.position;
				_shootPos.y = 10.0f;
				

				Vector3 targetPos = _equipSkill[_equipedSkillIndex].effectObject.transform.position;
				targetPos.y = 0.0f;
				
				Vector3 dir = targetPos - _shootPos;
				dir.Normalize();
				
				Quaternion newRot = Quaternion.LookRotation(dir);
				GameObject newFireBall = (GameObject)Instantiate(_equipSkill[_equipedSkillIndex]._fireBallPrefab, _shootPos, newRot);
				
				MeteoMove fireballScript = newFireBall.transform.GetComponent("MeteoMove") as MeteoMove;
				
				fireballScript.SetDir(dir);
				fireballScript.SetDamage(_equipSkill[_equipedSkillIndex].attackPower);
				fireballScript.SetOwner(this.transform.gameObject);
				
			}
			else if(_equipSkill[_equipedSkillIndex].skillType == (int)eSkillType.ST_SCREW_SHOT)
			{
				Vector3 shootPosition = transform.FindChild("shoot").position;
				Quaternion newRot = Quaternion.LookRotation(curDir);
				GameObject newFireBall = (GameObject)Instantiate(_equipSkill[_equipedSkillIndex]._fireBallPrefab, shootPosition, newRot);
				
				ScrewShot screwScript = newFireBall.transform.GetComponent("ScrewShot") as ScrewShot;
				
				screwScript.SetDir(curDir);
				screwScript.SetDamage(_equipSkill[_equipedSkillIndex].attackPower);
				screwScript.SetDistanceToMove(_equipSkill[_equipedSkillIndex].shootingRange + 1.0f);
				screwScript.SetOwner(this.transform.gameObject);
			}
			else if(_equipSkill[_equipedSkillIndex].skillType == (int)eSkillType.ST_TRIPLE_SHOT)
			{
				Vector3 _shootPos = transform.FindChild("shoot").position;

				Quaternion newRot = Quaternion.LookRotation(curDir);
				GameObject newFireBall = (GameObject)Instantiate(_equipSkill[_equipedSkillIndex]._fireBallPrefab, _shootPos, newRot);
				
				FireBallMove fireballScript = newFireBall.transform.GetComponent("FireBallMove") as FireBallMove;
				
				fireballScript.SetDir(curDir);
				fireballScript.SetDamage(_equipSkill[_equipedSkillIndex].attackPower);
				fireballScript.SetDistanceToMove(_equipSkill[_equipedSkillIndex].shootingRange + 1.0f);
				fireballScript.SetOwner(this.transform.gameObject);
				
				// Side shots start at the centre "shoot" point and fly along the flattened
				// direction from the character to "shoot_left" or "shoot_right", so those
				// children's placement sets the spread angle.
				Vector3 _shootPosLeft= transform.FindChild("shoot_left").position;
				Vector3 leftDir = _shootPosLeft - transform.position;
				leftDir.y = 0.0f;
				
				Quaternion newRotLeft = Quaternion.LookRotation(leftDir);
				GameObject newFireBallLeft = (GameObject)Instantiate(_equipSkill[_equipedSkillIndex]._fireBallPrefab, _shootPos, newRotLeft);
				
				FireBallMove fireballScriptLeft = newFireBallLeft.transform.GetComponent("FireBallMove") as FireBallMove;
				
				fireballScriptLeft.SetDir(leftDir);
				fireballScriptLeft.SetDamage(_equipSkill[_equipedSkillIndex].attackPower);
				fireballScriptLeft.SetDistanceToMove(_equipSkill[_equipedSkillIndex].shootingRange + 1.0f);
				fireballScriptLeft.SetOwner(this.transform.gameObject);
				
				Vector3 _shootPosRight = transform.FindChild("shoot_right").position;
				Vector3 rightDir = _shootPosRight - transform.position;
				rightDir.y = 0.0f;
				
				Quaternion newRotRight = Quaternion.LookRotation(rightDir);
				GameObject newFireBallRight = (GameObject)Instantiate(_equipSkill[_equipedSkillIndex]._fireBallPrefab, _shootPos, newRotRight);
				
				FireBallMove fireballScriptRight = newFireBallRight.transform.GetComponent("FireBallMove") as FireBallMove;
				
				fireballScriptRight.SetDir(rightDir);
				fireballScriptRight.SetDamage(_equipSkill[_equipedSkillIndex].attackPower);
				fireballScriptRight.SetDistanceToMove(_equipSkill[_equipedSkillIndex].shootingRange + 1.0f);
				fireballScriptRight.SetOwner(this.transform.gameObject);
					
			}
			else if(_equipSkill[_equipedSkillIndex].skillType == (int)eSkillType.ST_SELF_HEAL)
			{
				Vector3 pos = transform.position;
				GameObject newEffect = (GameObject)Instantiate(_equipSkill[_equipedSkillIndex]._fireBallPrefab, pos, Quaternion.identity);
				
				CharacterWalk charScr = GetComponent("CharacterWalk") as CharacterWalk;
				// Heal amount is attackPower truncated to an int, e.g. 12.7 heals 12.
				charScr.SetHeal((int)_equipSkill[_equipedSkillIndex].attackPower);
				
			}
			else if(_equipSkill[_equipedSkillIndex].skillType == (int)eSkillType.ST_BACK_ROLL)
			{
				CharacterWalk charScr = GetComponent("CharacterWalk") as CharacterWalk;
				charScr.SetBackRoll(_equipSkill[_equipedSkillIndex].attackPower);
			}	
			else if(_equipSkill[_equipedSkillIndex].skillType == (int)eSkillType.ST_CIRCLE_KICK)
			{
				GameObject gameScene = GameObject.Find("GameScene");
				GameScene sceneScript = gameScene.GetComponent("GameScene") as GameScene;
				
				GameObject monsterObject = null;
				
				// No projectile: every monster in GameScene's MonsterObjectDic within
				// shootingRange and within 40 degrees of curDir (an 80 degree cone) is damaged
				// directly, skipping null entries and dead monsters.
				foreach(KeyValuePair<int, GameObject> objPair in sceneScript.MonsterObjectDic)
				{
					monsterObject = objPair.Value;
					
					if(monsterObject == null)
						continue;
					
					MonsterWalk monsterWalk = monsterObject.GetComponent("MonsterWalk") as MonsterWalk;
					
					if(monsterWalk.IsDead())
						continue;
					
					Vector3 pos = monsterObject.transform.position;
					
					float dist = Vector3.Distance(transform.position, pos);
					
					if(dist < _equipSkill[_equipedSkillIndex].shootingRange)
					{
						Vector3 vMonsterDir = pos - transform.position; 
						
						// Vector3.Angle returns 0 to 180 without a sign, so monsters to the left
						// and right are treated alike.
						float angle = Vector3.Angle(vMonsterDir, curDir);
						if(angle < 40.0f)
						{
							CharacterWalk charWalk = transform.GetComponent("CharacterWalk") as CharacterWalk;
							// Damage lands only while CharacterWalk is in attack mode, checked per
							// monster, and equals the hit's damage plus the skill's attackPower.
							if(charWalk.IsMode_Attack())
							{
								monsterWalk.OnDamage(damage + _equipSkill[_equipedSkillIndex].attackPower, _equipSkill[_equipedSkillIndex]._fireBallPrefab, null, this.gameObject);
							}
						}
						
					}
				}
				
			}
		
		}
	
	}
	
	public void AttackPlay()
	{
		// Setting _currentAttack to the basic key makes the delayed OnCheckHitTime take the basic
		// projectile branch.
		_currentAttack = _shootAnimationKey;
		SetHitTime(_hitTime);

		animation.Play(_currentAttack);
		CharacterWalk charWalk = transform.GetComponent("CharacterWalk") as CharacterWalk;
		charWalk.SetComboAttack(false);

	}
	
	/// <summary>
	/// True while the slot's cooldown is above zero; the slot must be 0 or 1.
	/// </summary>
	public bool IsCooltime(int skillSlot)
	{
		if(_skillCoolTimeRemained[skillSlot] > 0.0f)
			return true;
		return false;
		
	}
	
	/// <summary>
	/// Returns at once if the slot is still cooling or no skill is equipped; otherwise it charges
	/// the cooldown and casts.
	/// </summary>
	public void AttackSkillPlay(int skillID, int skillSlot)
	{
		if(_skillCoolTimeRemained[skillSlot] > 0.0f)
			return;
		
		if(_equipSkill.Length <= 0)
			return;
		
		// 스킬 쿨타임 세팅,
		_skillCoolTimeRemained[skillSlot] = _equipSkill[skillID].coolTime;
		
		// 글로벌 쿨타임 세팅.
		if(skillSlot == 0 && _skillCoolTimeRemained[1] == 0.0f)
		{
			_skillCoolTimeRemained[1] = 2.0f;
		}
		else if(skillSlot == 1 && _skillCoolTimeRemained[0] == 0.0f)
		{
			_skillCoolTimeRemained[0] = 2.0f;	
		}
		
		AttackSkillPlay(skillID);
		
	}
	

	
	
	/// <summary>
	/// Casts without checking cooldowns: selects the skill for the coming hit, shows its effect
	/// object at the character facing CharacterWalk's direction, plays sound and animation, and
	/// schedules the hit after the skill's hitTime.
	/// </summary>
	public void AttackSkillPlay(int index)
	{
		if(_equipSkill.Length <= 0)
		{
			return;
		}
		
		_equipedSkillIndex = index;
		
		
		CharacterWalk charScript = transform.GetComponent("CharacterWalk") as CharacterWalk;
		Quaternion newRot = Quaternion.LookRotation(charScript.GetDir());
		newRot *= Quaternion.Euler(-90.0f, 0, 0);
		
		_equipSkill[index].effectObject.transform.position = transform.position;
		_equipSkill[index].effectObject.transform.rotation = newRot;
		_equipSkill[index].effectObject.animation.Play();
		
		//재생
		AudioPlay(_equipSkill[index].skillAudio);
		
		// For the meteor, the marker is moved shootingRange ahead of "shoot" at ground level;
		// OnCheckHitTime reads this position as the impact target, so moving the marker before the
		// hit changes where the meteor falls.
		if(_equipSkill[index].skillType == (int)eSkillType.ST_METEO)
		{
			CharacterWalk charWalk = transform.GetComponent("CharacterWalk") as CharacterWalk;
			Vector3 vDir = charWalk.GetDir();
			vDir.Normalize();
			

			Vector3 _shootPos = transform.FindChild("shoot").position + vDir * _equipSkill[index].shootingRange;
			_shootPos.y = 0;
			_equipSkill[index].effectObject.transform.position = _shootPos;

		}
		
		_currentAttack = _equipSkill[index].animationKey;
		animation.Play(_currentAttack);
		SetHitTime(_equipSkill[index].hitTime);
		// Combo state is cleared on every attack start, basic or skill.
		charScript.SetComboAttack(false);
		
	}
	
	void AudioPlay(AudioClip audioClip)
	{
		// Effect sounds play only when the "effSound" preference is 1; SoundCheck defaults it to 1
		// and toggles it.
		if(PlayerPrefs.GetInt("effSound") == 1)
		{
			audio.PlayOneShot(audioClip);		
		}
	}
	
	public void SetHitTime(float hitTime)
	{
		_hitTimeRemained = hitTime;	
	}
	
	public bool IsAttacking()
	{
		// Based on the animation alone, independent of whether a hit is still pending.
		return animation.IsPlaying(_currentAttack);
	}
	
	public float ManaForSkill(int equiped_skill_index)
	{
		return _equipSkill[equiped_skill_index].MP;	
	}
}
