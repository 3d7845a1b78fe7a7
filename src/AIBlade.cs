/*
 * Drives a melee character's attacks. Basic combo strikes come from AttackSkill and equipped
 * skills from _equipSkill, and Start creates one reusable effect object for each. A play method
 * starts the animations and effect and arms a hit timer and a move timer. Update counts these
 * down; when the hit timer expires it asks the sibling CharacterWalk for direction and damage and
 * calls OnCheckHitTime, which damages living monsters from the GameScene dictionary by distance
 * and, for forward skills, by angle. Update also counts down two cooldown slots set by
 * AttackSkillPlay(skillID, skillSlot), while FixedUpdate_AttackMode pushes the character forward
 * unless a fence is directly ahead.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inspector-editable data for one attack; skillType is compared as an int against the order of
/// AIBlade.eSkillType, and skillRange is the radius used by range and forward skills.
/// </summary>
[System.Serializable] // To show in inspector
public class BladeSkill
{
	public string name;
	public string animationKey;
	public int skillType;
	public float attackPower;
	public float MP;
	public float	skillRange;	// 0이면 광역기가 아니다.
	/// <summary>
	/// Seconds from the play call until OnCheckHitTime resolves the hit.
	/// </summary>
	public float hitTime;
	/// <summary>
	/// Starting value of the move timer; FixedUpdate_AttackMode moves the character at 3 times the
	/// remaining value per second, so the push slows to a stop.
	/// </summary>
	public float moveTime;
	public float coolTime;
	/// <summary>
	/// Given to the other cooldown slot when this skill is fired from one slot and that other slot
	/// is idle.
	/// </summary>
	public float globalCoolTime;
	
	public GameObject effectPrefab;
	public AudioClip skillAudio;
	
	/// <summary>
	/// Created in AIBlade.Start from effectPrefab and reused every time the attack is played.
	/// </summary>
	[HideInInspector]
	public GameObject effectObject;
}

public class AIBlade : MonoBehaviour
{	
	/// <summary>
	/// Both timers count down in Update, and only exact zero means idle.
	/// </summary>
	private float _hitTimeRemained 		= 0.0f;
	private float _moveTimeRemained 	= 0.0f;
	
	// AttackSkill[0] : 기본공격.  
	public BladeSkill[] AttackSkill;
	/// <summary>
	/// Index of the next basic combo step in AttackSkill.
	/// </summary>
	int 	_currentBasicSkill		= 0;
	/// <summary>
	/// attackPower of the last played attack, read through GetCurrentSkillDamage.
	/// </summary>
	float	_currentSkillDamage	= 0.0f;
	
	
	// _equipSkill[0]:자유1, [1]:자유2, [2]:광역, [3]:전방몹, [4]:EX
	public BladeSkill[] _equipSkill;
	/// <summary>
	/// Which _equipSkill entry OnCheckHitTime resolves.
	/// </summary>
	int 	_equipedSkillIndex 		= 0;
	bool	_basicAttack			= false;	// the pending hit is a basic attack's, not _equipSkill's
	
	public GameObject _skillHitPrefab;
	
	
	/// <summary>
	/// Cooldowns indexed by skillSlot, so only slots 0 and 1 exist.
	/// </summary>
	float[] _skillCoolTimeRemained = new float[2];
	
	Vector3 _curDir = Vector3.forward;
	
	// 현재 playing 중인 애니메이션 이름
	string _currentAniKey = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		// Effects start facing world forward and tilted -90 degrees about X; each play re-aims
		// them.
		_curDir = new Vector3(0.0f, 0f, 1.0f);
		
		Quaternion quat = Quaternion.LookRotation(_curDir);
		quat = quat * Quaternion.Euler(-90f, 0f, 0f);
		
		// BasicAttack effect 등록
		for(int i=0; i<AttackSkill.Length; ++i)
		{
			// One effect object per attack is instantiated here and stopped, so the play methods
			// only move, rotate and replay it.
			AttackSkill[i].effectObject = (GameObject)Instantiate(AttackSkill[i].effectPrefab, transform.position, quat);
			AttackSkill[i].effectObject.transform.rotation = quat;
			AttackSkill[i].effectObject.animation.Stop();
		}
		
		// Skill effect 등록
		for(int i=0; i<_equipSkill.Length; ++i)
		{
			_equipSkill[i].effectObject = (GameObject)Instantiate(_equipSkill[i].effectPrefab, transform.position, quat);
			_equipSkill[i].effectObject.transform.rotation = quat;
			_equipSkill[i].effectObject.animation.Stop();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// HitTime
		if(_hitTimeRemained != 0.0f)
		{
			// The timer is zeroed once less than one frame's time remains, so the hit can land up
			// to a frame early: with 0.35 s and 0.1 s frames it reads 0.25, 0.15, 0.05 and fires
			// on the third frame.
			_hitTimeRemained -= Time.deltaTime;
			if(_hitTimeRemained < Time.deltaTime)
			{
				CharacterWalk cw = (CharacterWalk)GetComponent("CharacterWalk");
				// Direction and base damage come from CharacterWalk at the moment the hit lands,
				// not when the attack started.
				OnCheckHitTime(cw.GetDir(), cw.CalcDamage());
				SetHitTime(0.0f);
			}
		}
		
		// MoveDelayTime	
		if(_moveTimeRemained != 0.0f)
		{
			_moveTimeRemained -= Time.deltaTime;
			if(_moveTimeRemained < Time.deltaTime)
			{
				SetMoveTime(0.0f);
			}
		}
		
		// CoolTime
		if(_skillCoolTimeRemained[0] != 0.0f)
		{
			// Same countdown rule as the hit timer, applied to each cooldown slot.
			_skillCoolTimeRemained[0] -= Time.deltaTime;
			if(_skillCoolTimeRemained[0] < Time.deltaTime)
			{
				_skillCoolTimeRemained[0] = 0.0f;
			}
		}
		if(_skillCoolTimeRemained[1] != 0.0f)
		{
			_skillCoolTimeRemained[1] -= Time.deltaTime;
			if(_skillCoolTimeRemained[1] < Time.deltaTime)
			{
				_skillCoolTimeRemained[1] = 0.0f;
			}
		}

	}
	
		/// <summary>
		/// Zero disarms the pending hit; any other value is counted down by Update.
		/// </summary>
		public void SetHitTime(float hitTime)
	{
		_hitTimeRemained = hitTime;
	}
	
	public void SetMoveTime(float moveTime)
	{
		_moveTimeRemained = moveTime;
	}		
		
	/// <summary>
	/// True from a play call until the hit is resolved.
	/// </summary>
	public bool IsHitting()
	{
		if(_hitTimeRemained == 0.0f) return false;
		
		return true;
	}
	
	/// <summary>
	/// Basic attacks and ST_BASIC skills deal no damage here and only clear the timer. Range skills
	/// hit every living monster closer than skillRange, while forward and shield skills go through
	/// ForwardRange. Damage is the passed damage plus the skill's attackPower, and it is applied
	/// only while CharacterWalk reports attack mode.
	/// </summary>
	public void OnCheckHitTime(Vector3 curDir, float damage)
	{
		// 기본공격
		if(_basicAttack || _equipSkill[_equipedSkillIndex].skillType == (int)eSkillType.ST_BASIC)
		{
			SetHitTime(0.0f);
			return;
		}
		
		// 광역기
		else if(_equipSkill[_equipedSkillIndex].skillType == (int)eSkillType.ST_RANGE)
		{
			// The scene object is looked up by name on every hit.
			GameScene gameScene = (GameScene)GameObject.Find("GameScene").GetComponent("GameScene");
			GameObject monsterObj = null;
			
			Dictionary<int, GameObject>.Enumerator e = gameScene.MonsterObjectDic.GetEnumerator();
			while(e.MoveNext())
			{
				monsterObj = e.Current.Value;
				
				// Null entries and dead monsters are skipped.
				if(monsterObj == null) 	continue;
				
				MonsterWalk mw = (MonsterWalk)monsterObj.GetComponent("MonsterWalk");
				if(mw.IsDead()) continue;
				
				// 거리를 체크한다.
				Vector3 targetPos = monsterObj.transform.position;
				float distance = Vector3.Distance(transform.position, targetPos);
				
				// The test is strict: with skillRange 3, a monster 2.9 units away is hit but one
				// at exactly 3 is not.
				if(distance < _equipSkill[_equipedSkillIndex].skillRange)
				{
					// 에니메이션이 일정기간 진행되후 데미지 처리를 해줘야 된다.
					CharacterWalk cw = (CharacterWalk)transform.GetComponent("CharacterWalk");

					// 현재 공격중이면...
					if(cw.IsMode_Attack())
					{
						mw.OnDamage(damage + _equipSkill[_equipedSkillIndex].attackPower, _skillHitPrefab, null , gameObject, true, false);
					}
				}
			}
		}
		// 전방 다수
		else if(_equipSkill[_equipedSkillIndex].skillType == (int)eSkillType.ST_FORWARD_RANGE)
		{
			ForwardRange(curDir, damage, _equipedSkillIndex);
		}
		
		// 방패 스킬 : 일단 전방 다수와 같은 효과, 0.8초간 제자리 멈추게 함
		else if(_equipSkill[_equipedSkillIndex].skillType == (int)eSkillType.ST_SHIELD_BLOCK)
		{
			CharacterWalk cw = (CharacterWalk)GetComponent("CharacterWalk");
			// Holds the character in place for 0.8 seconds, then applies the same forward cone as
			// ST_FORWARD_RANGE.
			cw.SetBlockTime(0.8f);
			
			ForwardRange(curDir, damage, _equipedSkillIndex);
		}
	}
	
	/// <summary>
	/// Damages living monsters within skillRange whose direction from the character is less than 40
	/// degrees from curDir, an 80-degree cone; a monster directly to the side is at 90 degrees and
	/// is missed.
	/// </summary>
	private void ForwardRange(Vector3 curDir, float damage, int skillIndex)
	{
		GameScene gameScene = (GameScene)GameObject.Find("GameScene").GetComponent("GameScene");
		GameObject monsterObj = null;
		
		Dictionary<int, GameObject>.Enumerator e = gameScene.MonsterObjectDic.GetEnumerator();
		while(e.MoveNext())
		{
			monsterObj = e.Current.Value;
			
			if(monsterObj == null) 	continue;
			
			MonsterWalk mw = (MonsterWalk)monsterObj.GetComponent("MonsterWalk");
			if(mw.IsDead()) continue;
			
			// 거리를 체크한다.
			Vector3 targetPos = monsterObj.transform.position;
			float distance = Vector3.Distance(transform.position, targetPos);
			
			if(distance < _equipSkill[skillIndex].skillRange)
			{
				// 각도 체크
				Vector3 curPos = targetPos - transform.position;
				
				// Vector3.Angle ignores length, so distance and angle are tested separately.
				float angle = Vector3.Angle(curPos, curDir);
				
				if(angle < 40f)
				{
					// 에니메이션이 일정기간 진행되후 데미지 처리를 해줘야 된다.
					CharacterWalk cw = (CharacterWalk)transform.GetComponent("CharacterWalk");

					// 현재 공격중이면...
					if(cw.IsMode_Attack())
					{
						mw.OnDamage(damage + _equipSkill[skillIndex].attackPower, _skillHitPrefab, null, gameObject, true, false);
					}
				}
			}
		}
	}
	
	// 각각 다른슬롯의 스킬을 사용했을 경우 global cool time을 하나씩 돌려준다.
	public bool IsCooltime(int skillSlot)
	{
		if(_skillCoolTimeRemained[skillSlot] > 0.0f)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Nothing happens if the chosen slot is still cooling. Otherwise that slot gets the skill's
	/// coolTime and the other slot, if idle, gets its globalCoolTime; for example, coolTime 5 and
	/// globalCoolTime 1 fired from slot 0 leave slot 0 at 5 and slot 1 at 1. skillID indexes
	/// _equipSkill.
	/// </summary>
	public void AttackSkillPlay(int skillID, int skillSlot)
	{
		if(_skillCoolTimeRemained[skillSlot] > 0.0f)
		{
			return;
		}
		
		// skill이 장착되지 않았다.
		if(_equipSkill.Length <= 0)
		{
			return;
		}
		
		_skillCoolTimeRemained[skillSlot] = _equipSkill[skillID].coolTime;
		
		if(skillSlot == 0 && _skillCoolTimeRemained[1] == 0.0f)
		{
			_skillCoolTimeRemained[1] = _equipSkill[skillID].globalCoolTime;
		}
		else if(skillSlot == 1 && _skillCoolTimeRemained[0] == 0.0f)
		{
			_skillCoolTimeRemained[0] = _equipSkill[skillID].globalCoolTime;
		}
		
		// 쿨타임이 없다.
		AttackSkillPlay(skillID);
	}
	
	/// <summary>
	/// Sound plays only when the effSound preference is 1.
	/// </summary>
	void AudioPlay(AudioClip audioClip)
	{
		if(PlayerPrefs.GetInt("effSound")==1)
			audio.PlayOneShot(audioClip);
	}
	
	// index는 _equipSkill 범위 안의 값이 되어야 된다.
	public void AttackSkillPlay(int index)
	{
		// skill이 장착되지 않았다.
		if(_equipSkill.Length <= 0)
		{
			return;
		}
		
		AudioPlay(_equipSkill[index].skillAudio);
		
		// These two fields make the later OnCheckHitTime resolve this skill instead of a basic
		// attack.
		_equipedSkillIndex = index;
		_basicAttack = false;
		
		CharacterWalk cw = (CharacterWalk)transform.GetComponent("CharacterWalk");

		// The effect faces the character's current direction, with the same -90 degree X tilt used
		// in Start.
		Quaternion quat = Quaternion.LookRotation(cw.GetDir());
		quat = quat * Quaternion.Euler(-90f, 0f, 0f);
		
		// 스킬 effect 출력
		_equipSkill[index].effectObject.transform.position = transform.position;
		_equipSkill[index].effectObject.transform.rotation = quat;
		_equipSkill[index].effectObject.animation.Play();
		
		// IsAttacking checks this key, so it must match the animation played next.
		_currentAniKey = _equipSkill[index].animationKey;
		animation.Play(_equipSkill[index].animationKey);
		
		SetHitTime(_equipSkill[index].hitTime);
		SetMoveTime(_equipSkill[index].moveTime);
		
		_currentSkillDamage = _equipSkill[index].attackPower;
	}
	
	/// <summary>
	/// Outside CharacterWalk's combo window the combo restarts at step 0. After a step plays, the
	/// index advances and, past the last entry, wraps to 0 and ends the combo in CharacterWalk;
	/// with three entries, chained calls play 0, 1, 2 and the next call starts over.
	/// </summary>
	public void AttackBasicPlay()
	{
		CharacterWalk cw = (CharacterWalk)transform.GetComponent("CharacterWalk");
		
		Quaternion quat = Quaternion.LookRotation(cw.GetDir());
		quat = quat * Quaternion.Euler(-90f, 0f, 0f);
		
		// 콤보공격이 일어나는 타임이 아니면...
		if(cw.IsWillComboAttack() == false)
		{
			_currentBasicSkill = 0;
		}
		
		animation.Play(AttackSkill[_currentBasicSkill].animationKey);
		
		AttackSkill[_currentBasicSkill].effectObject.transform.position = transform.position;
		AttackSkill[_currentBasicSkill].effectObject.transform.rotation = quat;
		AttackSkill[_currentBasicSkill].effectObject.animation.Play();
		
		_currentAniKey = AttackSkill[_currentBasicSkill].animationKey;
		
		SetHitTime(AttackSkill[_currentBasicSkill].hitTime);
		SetMoveTime(AttackSkill[_currentBasicSkill].moveTime);
		_currentSkillDamage = AttackSkill[_currentBasicSkill].attackPower;
		// Marks the pending hit as basic so OnCheckHitTime deals no damage for it.
		_basicAttack = true;
	
		++_currentBasicSkill;
		if(_currentBasicSkill >= AttackSkill.Length)
		{
			_currentBasicSkill = 0;
			cw.SetComboAttack(false);
		}
	}
	
	/// <summary>
	/// Speed is 3 times the remaining move time per second, so 0.5 s left gives 1.5 units per
	/// second, falling toward zero. There is no movement while a fence lies within 0.5 units ahead.
	/// </summary>
	public void FixedUpdate_AttackMode(Vector3 dir)
	{
		// 일정시간 움직인다.
		dir.Normalize();
		
		// 캐릭터가 이동할때 fence가 존재하는지 체크한다.
		
		Vector3 curPos = transform.position;
		if(CheckFenceCollision(curPos, dir) == false)
		{
			transform.Translate(dir*_moveTimeRemained*3 * Time.deltaTime, Space.World);
		}
	}
	
	bool CheckFenceCollision(Vector3 pos, Vector3 dir)
	{
		RaycastHit hit;
		// Only the first collider within 0.5 units is checked, so another object in front hides a
		// fence behind it.
		if(Physics.Raycast(pos, dir, out hit, 0.5f))
		{	
			if(hit.collider.tag == "fence")
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// True while the animation of the last played attack is still running.
	/// </summary>
	public bool IsAttacking()
	{
		return animation.IsPlaying(_currentAniKey);
	}
	
	public float GetCurrentSkillDamage()
	{
		return _currentSkillDamage;
	}
	
	/// <summary>
	/// MP cost of an equipped skill, by _equipSkill index.
	/// </summary>
	public float ManaForSkill(int equiped_skill_index)
	{
		return _equipSkill[equiped_skill_index].MP;
	}

	/// <summary>
	/// Order matters: these values are matched against BladeSkill.skillType as the ints 0 to 3.
	/// </summary>
	private enum eSkillType
	{
		ST_BASIC,
		ST_RANGE,
		ST_FORWARD_RANGE,
		ST_SHIELD_BLOCK
	}
}
