/*
 * Drives the player character through a single mode value (idle, running, attacking, taking
 * damage, dead), with Update and FixedUpdate running the work for the current mode. Class-specific
 * work is routed by CharacterBase's class ID to AIBlade for knights or AIShooter for priests and
 * archers. HP and MP are read from PlayerHPBar on each call. Hits, potions and skills all refresh
 * the two per-slot skill flags from current mana, while Update counts down the block, back-roll
 * and potion timers.
 */
using UnityEngine;

public class CharacterWalk : MonoBehaviour 
{
    /// <summary>
    /// Units per second, used for both forward running and the backward roll.
    /// </summary>
    public float _moveSpeed;
    /// <summary>
    /// When set, a finished attack chains straight into another basic attack instead of returning
    /// to idle; OnDamage clears it.
    /// </summary>
    private bool willComboAttack;
    private enum eState
    {
        IDLE = 0,
        FRONT_RUN = 1,
        DEAD = 2,
        DAMAGE = 3,
        ATTACK = 4,
    }

    /// <summary>
    /// Holds an eState value as int; only one mode is active at a time, and every IsMode_ check
    /// compares against it.
    /// </summary>
    int _mode;
    /// <summary>
    /// Facing and movement direction. It is normalized in place before movement, but values stored
    /// by SetDir or the three-argument SetMode_Attack may have any length.
    /// </summary>
    Vector3 _curDir;

    /// <summary>
    /// Auto-aim limits for shooter classes: a living monster closer than this distance and within
    /// _autoTargetAngle degrees of the facing direction becomes the aim direction.
    /// </summary>
    public float _autoTargetRange;
    public float _autoTargetAngle;

    /// <summary>
    /// Seconds left before each potion slot can be used again; Update counts them down to 0, and
    /// IsPotionCoolTime and IsSecondPotionCoolTime report whether they are above 0.
    /// </summary>
    float _potionCoolTime;
    float _secondPotionCoolTime;

    public AudioClip _dieAudio;
    public AudioClip _potionAudio;
    public AudioClip _basicSkillAudio;
    public AudioClip _getGoldAudio;
    public AudioClip _footAudio;

    /// <summary>
    /// Footstep timer; a step sound plays once it passes 0.65 while running.
    /// </summary>
    float _acumRunTime;

    /// <summary>
    /// The block and back-roll flags stay on while their timers, set by SetBlockTime and
    /// SetBackRoll, are at or above zero.
    /// </summary>
    bool _isBlocking;
    float _blockTime;

    bool _isBackRoll;
    float _backRollTime;

    /// <summary>
    /// Monster being fought; OnDamage fills it with the first unblocked attacker when it is empty.
    /// </summary>
    GameObject _targetMonster;

    GoldText _textEffectScript;
    /// <summary>
    /// Per-slot flags for skill slots 0 and 1 recording whether the last mana check found enough
    /// MP; any other slot index is out of range.
    /// </summary>
    bool[] _skillEnable = new bool[2] {true, true};

	// Use this for initialization
	void Awake () 
    {
        // Needs a child named GoldText carrying the GoldText component, whose digit prefab arrays
        // are used by OnGoldObtained and SetHitText.
        _textEffectScript = transform.FindChild("GoldText").GetComponent("GoldText") as GoldText;    
	}

    void Start()
    {
        SetMode_Idle();
        _curDir = new Vector3(0.0f, 0.0f, 1.0f);

        Quaternion targetRot = Quaternion.LookRotation(_curDir);
        // The extra -90 degree turn about X is applied on top of the look rotation; SetDir uses
        // the same pair, so both places must change together.
        targetRot *= Quaternion.Euler(-90, 0, 0);

        transform.rotation = targetRot;        
    }

	void Update () 
    {
        // Advanced every frame and also by the forward and backward movement steps, so while
        // moving the footstep threshold is reached sooner.
        _acumRunTime += Time.deltaTime;

        if (_isBlocking)
        {
            _blockTime -= Time.deltaTime;
            // When the timer drops below zero the block ends and the timer is pinned at 0.
            if (_blockTime < 0.0f)
            {
                _isBlocking = false;
                _blockTime = 0.0f;
            }
        }        

        if (_isBackRoll)
        {
            _backRollTime -= Time.deltaTime;
            if (_backRollTime < 0.0f)
            {
                _isBackRoll = false;
                _backRollTime = 0.0f;
            }

            // Runs in any mode, since it is not tied to _mode, and also on the frame the roll
            // ends.
            Update_BackRoll();
        }        

        if (IsMode_RunFront())
        {
            if (_acumRunTime > 0.65f)
            {
                // Resetting the timer here makes the next footstep wait another 0.65 of
                // accumulated time.
                AudioPlay(_footAudio);
                _acumRunTime = 0.0f;
            }
        }

        if (IsMode_Attack())
        {
            Update_AttackMode();
        }

        if (IsMode_Damage())
        {
            Update_DamageMode();
        }
        
        // Both cooldowns are clamped at 0, so the checks that test for values above 0 end exactly
        // when the time runs out.
        if (_potionCoolTime > 0.0f)
        {
            _potionCoolTime -= Time.deltaTime;
            if (_potionCoolTime < 0.0f)
            {
                _potionCoolTime = 0.0f;
            }
        }

        if (_secondPotionCoolTime > 0.0f)
        {
            _secondPotionCoolTime -= Time.deltaTime;
            if (_secondPotionCoolTime < 0.0f)
            {
                _secondPotionCoolTime = 0.0f;
            }
        }
    }

    void AudioPlay(AudioClip audioClip)
    {
        // Sound effects play only when the effSound preference is 1; a missing key reads as 0, so
        // nothing plays.
        if (PlayerPrefs.GetInt("effSound") == 1)
            audio.PlayOneShot(audioClip);
    }

    void FixedUpdate()
    {
        // Forward running and knight attack movement happen here in FixedUpdate, while the back
        // roll moves in Update.
        if (IsMode_RunFront())
        {
            FixedUpdate_RunFrontMode();
        }

        if (IsMode_Attack())
        {
            FixedUpdate_AttackMode();
        }
    }

    public void OnDamage(GameObject attacker, float damage, GameObject effectPrefab, AudioClip demageAudio)
    {
        // A blocked hit keeps its sound and effect, but its damage becomes 1 before defense; with
        // non-negative defense it then costs the minimum 1 HP. A blocked attacker is not recorded
        // as the target.
        if (_isBlocking == true)
        {
            AudioPlay(demageAudio);
            float blockDamage = 1f;
            OnDamage(attacker, blockDamage, effectPrefab);
        }
        else
        {
            if (_targetMonster == null)
            {
                _targetMonster = attacker;
            }
            AudioPlay(demageAudio);
            OnDamage(attacker, damage, effectPrefab);
        }
    }

    public void OnDamage(GameObject attacker, float damage, GameObject effectPrefab)
    {
        PlayerHPBar script = GetComponent("PlayerHPBar") as PlayerHPBar;        
        // A character already at 0 HP ignores further hits, so death is handled only once.
        if (script.GetCurrentHP() <= 0)
            return;

        // Defense is subtracted flat and the result floored at 1. For example, damage 10 with
        // defense 4 costs 6 HP, and damage 3 with defense 5 costs 1 HP.
        float realDamage = damage - CalcDefense();
        if (realDamage <= 1)
            realDamage = 1;

        float calHP = script.GetCurrentHP();
        calHP -= realDamage;
        script.SetCurrentHP(calHP);

        // The number shown is the truncated integer of the damage actually taken.
        SetHitText((int)realDamage);
                
        if (script.GetCurrentHP() <= 0)
        {
            // Overkill is clamped so HP never stays negative.
            script.SetCurrentHP(0.0f);
            
            Vector3 Pos = transform.FindChild("hitEffect").position;
            Instantiate(effectPrefab, Pos, Quaternion.identity);            			
            
            SetMode_Die();
        }
        else
        {
            Vector3 Pos = transform.FindChild("hitEffect").position;
            Instantiate(effectPrefab, Pos, Quaternion.identity);

            // A hit that does not kill cancels any queued combo. An attack in progress is not
            // interrupted; only a character that is not attacking enters damage mode.
            willComboAttack = false;

            if (IsMode_Attack() == false)
            {				
                SetMode_Damage();
            }
        }        
    }

    public bool IsDead()
    {
        PlayerHPBar script = GetComponent("PlayerHPBar") as PlayerHPBar;
        if (script.GetCurrentHP() <= 0)
            return true;
        return false;
    }

    public bool IsEnableSkillBtn(int skillSlot)
    {
        // Knights check AIBlade, priests and archers check AIShooter; a slot is usable when it is
        // not cooling down and its _skillEnable flag is set. Any other class always reports true.
        CharacterBase characterBase = transform.GetComponent("CharacterBase") as CharacterBase; 
        if (characterBase._classID == (int)CharacterBase.eClassType.KNIGHT)
        {
            AIBlade script = transform.GetComponent("AIBlade") as AIBlade;
            if (script.IsCooltime(skillSlot))
                return false;
            if(_skillEnable[skillSlot] == false)
                return false;

            return true;
        }
        else if (characterBase._classID == (int)CharacterBase.eClassType.PRIEST || characterBase._classID == (int)CharacterBase.eClassType.ARCHER)
        {
            AIShooter script = transform.GetComponent("AIShooter") as AIShooter;
            if (script.IsCooltime(skillSlot))
                return false;
            if (_skillEnable[skillSlot] == false)
                return false;

            return true;

        }
        return true;
    }

    public void SetComboAttack(bool combo)
    {
        willComboAttack = combo;
    }
    public bool IsWillComboAttack()
    {
        return willComboAttack;
    }

    /// <summary>
    /// Stores the direction without turning the transform, unlike SetDir.
    /// </summary>
    public void SetMode_Attack(bool skill, int skillSlot, Vector3 dir)
    {
        _curDir = dir;
        SetMode_Attack(skill, skillSlot);        
    }

    public void SetMode_Attack(bool skill, int skillSlot)
    {        
        CharacterBase characterBase = transform.GetComponent("CharacterBase") as CharacterBase; 
        if (characterBase._classID == (int)CharacterBase.eClassType.KNIGHT)
        {
            // The mode becomes ATTACK before any checks, so even a skill press refused for
            // cooldown or mana puts the character into attack mode. Update_AttackMode then moves
            // it to idle or a combo once the class script reports no attack running.
            _mode = (int)eState.ATTACK;

            AIBlade script = transform.GetComponent("AIBlade") as AIBlade;
            if(skill == true)
            {
                if (IsEnableSkillBtn(skillSlot))
                {
                    int effectAttackIndex = DBManager.instance.GetEquipedSkillID(skillSlot);

                    float slotMana = script.ManaForSkill(effectAttackIndex);
                    float currentMana = GetCurrentMana();
                    // Mana must be strictly greater than the cost, so with 20 MP a 20-MP skill is
                    // refused. After casting, the slot flag is recomputed from what is left: 50 −
                    // 20 = 30 keeps a 20-MP skill enabled, while 35 − 20 = 15 disables it.
                    if (currentMana > slotMana)
                    {
                        script.AttackSkillPlay(effectAttackIndex, skillSlot);
                        UseMana(slotMana);
                        SetSkillEnable(GetCurrentMana(), slotMana, skillSlot);
                    }
                }
            }
            else
            {
                script.AttackBasicPlay();
            }            
        }
        else if (characterBase._classID == (int)CharacterBase.eClassType.PRIEST || characterBase._classID == (int)CharacterBase.eClassType.ARCHER)
        {
            _mode = (int)eState.ATTACK;

            AIShooter script = transform.GetComponent("AIShooter") as AIShooter;
            
            if(skill == true)
            {                
                if (IsEnableSkillBtn(skillSlot))
                {
                    // Shooters re-aim toward an auto-target before firing; the knight keeps its
                    // current direction.
                    Vector3 attackDir = GetDirToTargetAuto();
                    SetDir(attackDir);

                    int effectAttackIndex = DBManager.instance.GetEquipedSkillID(skillSlot);

                    float slotMana = script.ManaForSkill(effectAttackIndex);
                    float currentMana = GetCurrentMana();
                    if (currentMana > slotMana)
                    {
                        script.AttackSkillPlay(effectAttackIndex, skillSlot);
                        UseMana(slotMana);
                        SetSkillEnable(GetCurrentMana(), slotMana, skillSlot);
                    }
                }
            }
            else
            {
                Vector3 attackDir = GetDirToTargetAuto();
                SetDir(attackDir);

                // Only the shooter basic attack plays _basicSkillAudio here.
                AudioPlay(_basicSkillAudio);
                script.AttackPlay();
            }
        }
    }    

    public bool IsHitting()
    {
        // Only knights report hits here; every other class returns false.
        CharacterBase characterBase = transform.GetComponent("CharacterBase") as CharacterBase; 
        if (characterBase._classID == (int)CharacterBase.eClassType.KNIGHT)
        {
            AIBlade script = transform.GetComponent("AIBlade") as AIBlade;
            return script.IsHitting();
        }
        return false;
    }
    

    public bool IsMode_Attack()
    {
        return (_mode == (int)eState.ATTACK);
    }

    public void SetMode_Die()
    {
        animation.Play("dead");
        AudioPlay(_dieAudio);
        
        _mode = (int)eState.DEAD;
    }

    public bool IsMode_Die()
    {
        return (_mode == (int)eState.DEAD);
    }

    public void SetMode_Damage()
    {        
        animation.Play("damage");
        _mode = (int)eState.DAMAGE;

        // Requires an object named Main Camera with CameraWalk; every damage reaction requests a
        // 0.07 shake.
        CameraWalk camScript = GameObject.Find("Main Camera").GetComponent("CameraWalk") as CameraWalk;
        camScript.SetCameraShake(0.07f);
    }

    public bool IsMode_Damage()
    {
        return (_mode == (int)eState.DAMAGE);
    }

    public void SetMode_Idle()
    {
        animation.Play("idle");
        _mode = (int)eState.IDLE;
    }

    public void SetMode_RunFront()
    {        
        animation.Play("front_run");
        _mode = (int)eState.FRONT_RUN;
    }

    public bool IsMode_RunFront()
    {
        return (_mode == (int)eState.FRONT_RUN);
    }   

    /// <summary>
    /// Turns first, then starts running; the actual movement happens in FixedUpdate_RunFrontMode.
    /// </summary>
    public void SetDirAndRun(Vector3 dir)
    {
        SetDir(dir);
        SetMode_RunFront();
    }

    public void SetDir(Vector3 dir)
    {
        _curDir = dir;

        Quaternion targetRot = Quaternion.LookRotation(_curDir);
        targetRot *= Quaternion.Euler(-90, 0, 0);

        transform.rotation = targetRot;
    }

    public Vector3 GetDir()
    {
        return _curDir;
    }
    
    public float CalcDamage()
    {
        // Knights add AIBlade's current skill damage to the base attack, priests and archers use
        // the base attack alone, and any other class deals 0.
        float buffDamage = 0.0f;

        CharacterBase characterBase = transform.GetComponent("CharacterBase") as CharacterBase; 
        if (characterBase._classID == (int)CharacterBase.eClassType.KNIGHT)
        {
            AIBlade script = transform.GetComponent("AIBlade") as AIBlade;

            buffDamage = characterBase.CalcAttackDamage() + script.GetCurrentSkillDamage();
            return buffDamage;
        }
        else if (characterBase._classID == (int)CharacterBase.eClassType.PRIEST)
        {
            buffDamage = characterBase.CalcAttackDamage();
            return buffDamage;
        }
        else if (characterBase._classID == (int)CharacterBase.eClassType.ARCHER)
        {
            buffDamage = characterBase.CalcAttackDamage();
            return buffDamage;
        }

        return 0.0f;
    }

    public float CalcDefense()
    {
        CharacterBase characterBase = transform.GetComponent("CharacterBase") as CharacterBase;

        return characterBase.CalcDefense();
    }

    /// <summary>
    /// Adds HP only while alive; no cap is applied in this method.
    /// </summary>
    public void SetHeal(int hp)
    {
        PlayerHPBar script = GetComponent("PlayerHPBar") as PlayerHPBar;
        if (IsDead() == false)
        {
            script.SetCurrentHP(script.GetCurrentHP() + hp);
        }
    }

    public void SetBackRoll(float time)
    {        
        _isBackRoll = true;
        _backRollTime = time;
    }

    public void SetBlockTime(float time)
    {
        _isBlocking = true;
        _blockTime = time;
    }

    /// <summary>
    /// Only a living character can drink. It applies HP and MP, starts this slot's cooldown,
    /// records the item UID and increments the usage count in ResultScene's static fields. This
    /// method does not check the cooldown itself.
    /// </summary>
    public void SetPotionFilled(int itemUID, float hp, float mp, float cooltime)
    {
        if (IsDead() == false)
        {
            PotionFilled(hp, mp);

            _potionCoolTime = cooltime;
            SetEquipedPotionUID(itemUID);
            ++ResultScene.usedPotionCount;
            AudioPlay(_potionAudio);
        }
    }

    public void SetSecondPotionFilled(int itemUID, float hp, float mp, float cooltime)
    {
        if (IsDead() == false)
        {
            PotionFilled(hp, mp);

            _secondPotionCoolTime = cooltime;
            SetSecondEquipedPotionUID(itemUID);
            ++ResultScene.usedSecondPotionCount;
            AudioPlay(_potionAudio);
        }
    }

    /// <summary>
    /// HP is added first, and MP is added only if the character is still alive after that. The
    /// skill flags are then refreshed from the new MP, with slot 1 refreshed only when
    /// IsEquipedSecondSkill finds a skill there.
    /// </summary>
    void PotionFilled(float hp, float mp)
    {
        PlayerHPBar script = GetComponent("PlayerHPBar") as PlayerHPBar;
        if (IsDead() == false)
        {
            script.SetCurrentHP(script.GetCurrentHP() + hp);
        }
        if (IsDead() == false)
        {
            script.SetCurrentMP(script.GetCurrentMP() + mp);
        }

        float currentMana = script.GetCurrentMP();
        
        float requireMana = GetManaForEquipedSkill(0);    
        SetSkillEnable(currentMana, requireMana, 0);

        if (IsEquipedSecondSkill())
        {
            requireMana = GetManaForEquipedSkill(1);
            SetSkillEnable(currentMana, requireMana, 1);
        }
    }

    public void SetEquipedPotionUID(int itemUID)
    {
        ResultScene.potionUID = itemUID;		
    }

    public void SetSecondEquipedPotionUID(int itemUID)
    {
        ResultScene.secondPotionUID = itemUID;
    }

    public void OnGoldObtained(int gold)
    {
        // Each decimal digit is spawned as its own prefab at the head's viewport position.
        // Subtracting 48, the character code of '0', turns each digit character into an index from
        // 0 to 9. For 250, the digits 2, 5 and 0 sit 0, 15 and 30 pixels to the right, all raised
        // 20 pixels.
        string goldText = gold.ToString(); 

        Vector3 Pos = transform.FindChild("head").position;
        Vector3 guiPos = Camera.main.WorldToViewportPoint(Pos);
        for (int i = 0; i < goldText.Length; i++)
        {
            int digit = goldText[i] - 48;

            GameObject goldTextinst = (GameObject)Instantiate(_textEffectScript._goldText[digit], guiPos, transform.rotation);
            Rect pixelPos = goldTextinst.guiTexture.pixelInset;            
            pixelPos.x += i * 15;
            pixelPos.y += 20;
            goldTextinst.guiTexture.pixelInset = pixelPos;
        }

        AudioPlay(_getGoldAudio);
    }

    public void SetHitText(int damage)
    {
        // Uses the same digit layout as OnGoldObtained but with the hit digit array; damage from
        // OnDamage is at least 1, so no minus sign reaches the lookup.
        string damageText = damage.ToString();

        Vector3 Pos = transform.FindChild("head").position;
        Vector3 guiPos = Camera.main.WorldToViewportPoint(Pos);
        for (int i = 0; i < damageText.Length; i++)
        {
            
            int digit = damageText[i] - 48;
            GameObject damageTextinst = (GameObject)Instantiate(_textEffectScript._hitText[digit], guiPos, transform.rotation);

            Rect pixelPos = damageTextinst.guiTexture.pixelInset;
            pixelPos.x += i * 15;
            pixelPos.y += 20;
            damageTextinst.guiTexture.pixelInset = pixelPos;
        }
    }

    /// <summary>
    /// Asks the class script whether its attack is still running; an unknown class counts as not
    /// attacking.
    /// </summary>
    bool IsAttacking()
    {
        CharacterBase characterBase = transform.GetComponent("CharacterBase") as CharacterBase; 
        if (characterBase._classID == (int)CharacterBase.eClassType.KNIGHT)
        {
            AIBlade script = transform.GetComponent("AIBlade") as AIBlade;
            return script.IsAttacking();
        }
        else if (characterBase._classID == (int)CharacterBase.eClassType.PRIEST)
        {
            AIShooter script = transform.GetComponent("AIShooter") as AIShooter;
            return script.IsAttacking();
        }
        else if (characterBase._classID == (int)CharacterBase.eClassType.ARCHER)
        {
            AIShooter script = transform.GetComponent("AIShooter") as AIShooter;
            return script.IsAttacking();
        }
        return false;
    }

    void Update_AttackMode()
    {        
        // When the attack ends, a queued combo starts another basic attack (slot 0, not a skill)
        // in the current direction. The combo flag itself is left unchanged.
        if (IsAttacking() == false)
        {
            if (willComboAttack == true)
            {                
                SetMode_Attack(false, 0, _curDir);
            }
            else
            {                
                SetMode_Idle();
            }
        }
    }

    void Update_DamageMode()
    {
        // The character stays in DAMAGE until the damage animation has finished.
        if (animation.IsPlaying("damage") == false)
        {        
            SetMode_Idle();
        }
    }

    void FixedUpdate_RunFrontMode()
    {
        Vector3 pos = transform.position;
        // Normalizing makes the distance independent of the stored vector's length: with
        // _moveSpeed 3 and a 0.02 fixed step, the character moves 0.06 units.
        _curDir.Normalize();

        // When a fence lies within the probe distance ahead, the move is skipped rather than
        // shortened.
        if (CheckFenceCollision(pos, _curDir) == false)
        {
            pos += _curDir * _moveSpeed * Time.deltaTime;

            transform.position = new Vector3(pos.x, pos.y, pos.z);
            _acumRunTime += Time.deltaTime;
        }
    }

    void Update_BackRoll()
    {
        Vector3 pos = transform.position;
        _curDir.Normalize();
        // Rolls opposite to the facing direction at running speed, with the same fence check.
        Vector3 dir = -_curDir;
        
        if (CheckFenceCollision(pos, dir) == false)
        {
            pos += dir * _moveSpeed * Time.deltaTime;

            transform.position = new Vector3(pos.x, pos.y, pos.z);
            _acumRunTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Only knights move during attacks; AIBlade receives the facing direction.
    /// </summary>
    void FixedUpdate_AttackMode()
    {
        CharacterBase characterBase = transform.GetComponent("CharacterBase") as CharacterBase; 
        if (characterBase._classID == (int)CharacterBase.eClassType.KNIGHT)
        {
            AIBlade script = transform.GetComponent("AIBlade") as AIBlade; 
            script.FixedUpdate_AttackMode(_curDir);
        }        
    }

    bool CheckFenceCollision(Vector3 pos, Vector3 dir)
    {
        RaycastHit hit;
        
        // Only colliders tagged fence within 0.2 units along the ray block movement; other hits
        // are ignored.
        if (Physics.Raycast(pos, dir, out hit, 0.2f))
        {
            if (hit.collider.tag == "fence")
                return true;
        }

        return false;

    }
    float GetCurrentMana()
    {
        PlayerHPBar script = GetComponent("PlayerHPBar") as PlayerHPBar;
        return script.GetCurrentMP();
    }

    void UseMana(float mana)
    {
        PlayerHPBar script = GetComponent("PlayerHPBar") as PlayerHPBar;
        // Nothing is spent once MP is at or below 0. Callers have already required mana above the
        // cost, so the result stays positive.
        if (script.GetCurrentMP() <= 0.0f)
            return;

        float calMP = script.GetCurrentMP();
        calMP -= mana;
        script.SetCurrentMP(calMP);    
    }

    void SetSkillEnable(float currentMana, float manaForEquipedSkill, int skillSlot)
    {        
        // Uses a strict comparison, matching the cast check in SetMode_Attack.
        if (currentMana > manaForEquipedSkill)
            _skillEnable[skillSlot] = true;
        else
            _skillEnable[skillSlot] = false;
    }

    private Vector3 GetDirToTargetAuto()
    {
        // Falls back to the current facing direction when no monster qualifies.
        Vector3 result = GetDir();

        GameScene scene = GameObject.Find("GameScene").GetComponent("GameScene") as GameScene;

        GameObject monsterObj = null;

        // Takes the first living monster in dictionary order that is within both range and angle,
        // not the nearest one. For example, with range 5 and angle 30, a monster 3 units away at
        // 20 degrees qualifies. The returned vector is the raw offset, including any height
        // difference, and is not normalized.
        foreach (System.Collections.Generic.KeyValuePair<int, GameObject> monster in scene.MonsterObjectDic)
        {
            monsterObj = monster.Value;

            if (monsterObj == null)
                continue;            

            MonsterWalk script = monsterObj.GetComponent("MonsterWalk") as MonsterWalk;
            if (script.IsDead())
                continue;

            Vector3 pos = monsterObj.transform.position;
            float dis = Vector3.Distance(transform.position, pos);
            if (dis < _autoTargetRange)
            {
                Vector3 tDir = pos - transform.position;
                float angle = Vector3.Angle(tDir, GetDir());

                if (angle < _autoTargetAngle)
                {
                    return tDir;
                }
            }
        }

        return result;
    }

    public bool IsPotionCoolTime()
    {
        if (_potionCoolTime > 0.0f)
            return true;
        else
            return false;
    }

    public bool IsSecondPotionCoolTime()
    {
        if (_secondPotionCoolTime > 0.0f)
            return true;
        else
            return false;
    }

    public bool IsEquipedSecondSkill()
    {
        // A skill ID of -1 in slot 1 means no second skill is equipped.
        int secondSkillID = DBManager.instance.GetEquipedSkillID(1);
        if (secondSkillID == -1)
            return false;

        return true;
    }

    public float GetManaForEquipedSkill(int skillSlot)
    {
        CharacterBase characterBase = transform.GetComponent("CharacterBase") as CharacterBase; 
        if (characterBase._classID == (int)CharacterBase.eClassType.KNIGHT)
        {
            AIBlade skillScript = transform.GetComponent("AIBlade") as AIBlade;

            float equipedMana = skillScript.ManaForSkill(DBManager.instance.GetEquipedSkillID(skillSlot));
            return equipedMana;
        }
        else if (characterBase._classID == (int)CharacterBase.eClassType.PRIEST)
        {
            AIShooter skillScript = transform.GetComponent("AIShooter") as AIShooter;

            float equipedMana = skillScript.ManaForSkill(DBManager.instance.GetEquipedSkillID(skillSlot));
            return equipedMana;

        }
        else if (characterBase._classID == (int)CharacterBase.eClassType.ARCHER)
        {
            AIShooter skillScript = transform.GetComponent("AIShooter") as AIShooter;

            float equipedMana = skillScript.ManaForSkill(DBManager.instance.GetEquipedSkillID(skillSlot));
            return equipedMana;

        }
        // Unknown classes get a cost of 10000, so SetSkillEnable keeps the slot disabled unless MP
        // exceeds that.
        return 10000.0f;
    }
    public void SetTargetMonster(GameObject targetMonster)
	{
		_targetMonster = targetMonster;
	}
	
	public GameObject GetTargetMonster()
	{
		return _targetMonster;
	}    

    /// <summary>
    /// Knights use a fixed melee range of 1, priests and archers use AIShooter's shooting range,
    /// and other classes get 0.
    /// </summary>
    public float GetAttackRange()
    {
        CharacterBase characterBase = GetComponent("CharacterBase") as CharacterBase;
        float attackRange = 0.0f;
        if (characterBase._classID == (int)CharacterBase.eClassType.KNIGHT)
        {
            attackRange = 1.0f;
        }
        else if (characterBase._classID == (int)CharacterBase.eClassType.PRIEST)
        {
            AIShooter script = GetComponent("AIShooter") as AIShooter;
            attackRange = script._shootingRange;
        }
        else if (characterBase._classID == (int)CharacterBase.eClassType.ARCHER)
        {
            AIShooter script = GetComponent("AIShooter") as AIShooter;
            attackRange = script._shootingRange;
        }
        return attackRange;
    }

    public bool IsCritical()
    {
        // The rate is a percentage: a rate of 25 gives about a one-in-four chance.
        float random = Random.Range(0.0f, 100.0f);
        if (random < GetCriticalRate())
        {
            return true;
        }
        return false;
    }

    public float GetCriticalDamage(float damage)
    {
        // Critical hits triple the damage; for example, 40 becomes 120.
        return damage * 3.0f;
    }

    public float GetCriticalRate()
    {
        CharacterBase script = GetComponent("CharacterBase") as CharacterBase;
        return script.GetCriticalRate();
    }
}
