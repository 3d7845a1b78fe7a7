/*
 * Fits weapon, sub-weapon, head and armour items onto a character model, and keeps its attack,
 * defence, critical rate and maximum health in step with what is fitted. Weapons, sub-weapons and
 * heads are spawned as objects under bones found by walking a class-specific bone path. Armour
 * parts instead swap a texture on a named child mesh. Equipment bonuses are summed into separate
 * totals, and each setter first takes off the bonuses of the item it replaces, so setters can be
 * called again and again. The batch setters read item and enchant IDs from DBManager and pass them
 * to the part setters. The costume variants apply armour stats without changing armour textures.
 */
using UnityEngine;

/// <summary>
/// Expects the bone hierarchy named in the path arrays below under this object's root. The stat
/// setters allow a missing PlayerHPBar, but SetLevelDesign and HideHPBar call it without checking.
/// </summary>
public class CharacterBase : MonoBehaviour {

    /// <summary>
    /// _classID is compared against these values, so class IDs from data must be 0, 1 or 2 for
    /// GetTransform to pick a path.
    /// </summary>
    public enum eClassType
    {
        KNIGHT = 0,
        PRIEST,
        ARCHER,
    }

    /// <summary>
    /// Overwritten in Start from _stat1, so any inspector value is replaced at startup.
    /// </summary>
    public float _attackPower;
    public float _defense;
    public float _stat1;
    public float _stat2;
    /// <summary>
    /// Set from the fitted weapon by SetWeapon and read through GetCriticalRate.
    /// </summary>
    [HideInInspector]
    public float _critical;

    /// <summary>
    /// These are the equipment bonus totals, kept apart from the base stats. Each part subtracts
    /// its share, enchant included, when replaced.
    /// </summary>
    private float _attackPowerAdded;
    private float _defenseAdded;
    /// <summary>
    /// Enchant attack of the current weapon, kept so the next SetWeapon removes it along with the
    /// weapon; 0 when unenchanted.
    /// </summary>
    private float _weaponEnchantAttack;
    /// <summary>
    /// Enchant defence of the current head, removed by the next SetHead that finds a known head.
    /// </summary>
    private float _headEnchantDefense;
    private Weapon _headWeapon; // the fitted head's stats, kept while a costume head is shown in its place
    private int[] _armorIndex = { -1, -1, -1, -1, -1, -1 }; // armour row and enchant fitted, by part type
    /// <summary>
    /// Holds the enchant level, not its defence value; TakeOffArmor asks DBManager again for the
    /// defence when removing it.
    /// </summary>
    private int[] _armorEnchant = new int[6];

    public int _classID;
    public int _gender;

    private GameObject CurrentWeaponObject; // 무기 
    private GameObject CurrentSubWeaponObject; // 방패 
    private GameObject CurrentHeadObject; // 모자 
    /// <summary>
    /// Scene-wide item tables, found by object name in Awake and shared by every setter below.
    /// </summary>
    private ArmorInfo _armorInfoScript;
    /// <summary>
    /// Optional component on this object; every stat setter checks it before changing maxHealth.
    /// </summary>
    private PlayerHPBar _hpScript;
    private WeaponInfo _weaponInfoScript;
    private SubWeaponInfo _subWeaponInfoScript;
    private HeadInfo _headInfoScript;

    // 기사, 사제일 때 경로 배열 
    string[] BipPathOfWeapon = {
						    	"XS_Dummy_Root", 
						        "Bip01", 
						          "Bip01 Pelvis", 
						            "Bip01 Spine", 
						              "Bip01 Spine1", 
						                "Bip01 Spine2", 
						                  "Bip01 Neck", 
						                    "Bip01 R Clavicle", 
						                      "Bip01 R UpperArm", 
						                        "Bip01 R Forearm", 
						                          "Bip01 R Hand", 
						                            "bip_sword" };
    /// <summary>
    /// Same spine as the weapon path but down the left arm, ending at the shield bone.
    /// </summary>
    string[] BipPathOfShield = {
						    	"XS_Dummy_Root", 
						        "Bip01", 
						          "Bip01 Pelvis", 
						            "Bip01 Spine", 
						              "Bip01 Spine1", 
						                "Bip01 Spine2", 
						                  "Bip01 Neck", 
						                    "Bip01 L Clavicle", 
						                      "Bip01 L UpperArm", 
						                        "Bip01 L Forearm", 
						                          "Bip01 L Hand", 
						                            "bip_shield" };
    /// <summary>
    /// Heads mount at bip_head under the neck and head bones.
    /// </summary>
    string[] BipPathOfHead = {
						    	"XS_Dummy_Root", 
						        "Bip01", 
						          "Bip01 Pelvis", 
						            "Bip01 Spine", 
						              "Bip01 Spine1", 
						                "Bip01 Spine2", 
						                  "Bip01 Neck", 
						                    "Bip01 Neck1", 
						                      "Bip01 Head", 
						                        "bip_head" };

    // 궁수일 때 경로 배열 
    string[] BipPathOfWeaponArcher = { 
						    	"XS_Dummy_Root", 
						        "Bip01", 
						          "Bip01 Pelvis", 
						            "Bip01 Spine", 
						              "Bip01 Spine1", 
						                "Bip01 Spine2", 
						                  "Bip01 Neck", 
						                    "Bip01 L Clavicle", 
						                      "Bip01 L UpperArm", 
						                        "Bip01 L Forearm", 
						                          "Bip01 L Hand", 
						                            "bip_sword" };
    /// <summary>
    /// The archer's sub-weapon is a quiver hung from the upper spine instead of a hand.
    /// </summary>
    string[] BipPathOfShieldArcher = { 
						    	"XS_Dummy_Root", 
						        "Bip01", 
						          "Bip01 Pelvis", 
						            "Bip01 Spine", 
						              "Bip01 Spine1", 
						                "Bip01 Spine2", 
						                    "bip_quiver" };
    /// <summary>
    /// Same bones as BipPathOfHead, so heads sit at the same place for every class.
    /// </summary>
    string[] BipPathOfHeadArcher = {
						    	"XS_Dummy_Root", 
						        "Bip01", 
						          "Bip01 Pelvis", 
						            "Bip01 Spine", 
						              "Bip01 Spine1", 
						                "Bip01 Spine2", 
						                  "Bip01 Neck", 
						                    "Bip01 Neck1", 
						                      "Bip01 Head", 
						                        "bip_head" };
	
    /// <summary>
    /// Each GameObject.Find needs a scene object with that exact name carrying the matching
    /// component. All part setters use these references, so none of them can run before Awake.
    /// </summary>
    void Awake()
    {
        _armorInfoScript = GameObject.Find("ArmorInfo").GetComponent("ArmorInfo") as ArmorInfo;
        _weaponInfoScript = GameObject.Find("WeaponInfo").GetComponent("WeaponInfo") as WeaponInfo;
        _subWeaponInfoScript = GameObject.Find("SubWeaponInfo").GetComponent("SubWeaponInfo") as SubWeaponInfo;
        _headInfoScript = GameObject.Find("HeadInfo").GetComponent("HeadInfo") as HeadInfo;
		// Looked up on this object only; null here makes the stat setters skip health changes.
		_hpScript = GetComponent("PlayerHPBar") as PlayerHPBar;
    }

	// Use this for initialization
	void Start () {
        // Base attack is ten times _stat1: a _stat1 of 3 gives 30. Equipment bonuses live in
        // _attackPowerAdded and are not touched here.
        _attackPower = _stat1 * 10.0f;
	}

    // 특정 플레이어에게 속해 있는 특정 부분의 transform 을 얻어오는 함수 
    public Transform GetTransform(GameObject player , string[] BipPath)
	{
		// The walk starts at the player's root, and each name is looked up among the children of
		// the transform found on the step before.
		Transform tTransform = player.transform;
	
		for( int i = 0; i < BipPath.Length; i++ )
		{
			tTransform = tTransform.FindChild( BipPath[i] ).transform;
		}
		return tTransform;
	}

    // 특정 플레이어에게 속해 있는 특정 부분의 transform 을 얻어오는 함수 
    public Transform GetTransform(GameObject player, int classID ,string partsName)
    {
        // bip stays null unless classID is one of the three classes and partsName is "weapon",
        // "subWeapon" or "head"; the callers here pass only those names.
        string[] bip = null;

        // Knights and priests share paths: weapon in the right hand, shield in the left.
        if (classID == (int)eClassType.KNIGHT || classID == (int)eClassType.PRIEST) //기사나 사제 
        {
            if (partsName == "weapon")
            {
                bip = BipPathOfWeapon;
            }
            else if( partsName == "subWeapon" )
            {
                bip = BipPathOfShield;
            }
            else if (partsName == "head")
            {
                bip = BipPathOfHead; 
            }
        }
        else if (classID == (int)eClassType.ARCHER) //궁수
        {
            // Archers hold the weapon in the left hand and carry the sub-weapon as a quiver on the
            // spine.
            if (partsName == "weapon")
            {
                bip = BipPathOfWeaponArcher;
            }
            else if (partsName == "subWeapon")
            {
                bip = BipPathOfShieldArcher;
            }
            else if (partsName == "head")
            {
                bip = BipPathOfHeadArcher;
            }
        }

        // Same descent as the other overload, one child per path entry.
        Transform tTransform = player.transform;

        for (int i = 0; i < bip.Length; i++)
        {
            tTransform = tTransform.FindChild(bip[i]).transform;
        }
        return tTransform;
    }

    /// <summary>
    /// 이전에 달았던 무기 제거, PlayerVO 에서 넘어온 무기 데이터를 이용해 무기 착용 및 스탯 계산 
    /// </summary>
    public void SetWeapon(int weaponID)
    {
        // The mount bone is found first, so the new weapon goes under the same bone the old one
        // was on.
        Transform weapon = GetTransform(gameObject, _classID, "weapon");

        // On the first call nothing is fitted, and only the new weapon's bonuses are added.
        if (CurrentWeaponObject != null)
        {
            Weapon tDelWeapon = CurrentWeaponObject.GetComponent("Weapon") as Weapon;
            // The enchant comes off together with the weapon: a weapon dealing 30 with enchant
            // attack 5 contributed 35, and 35 is subtracted here.
            _attackPowerAdded -= tDelWeapon.CalcDamage() + _weaponEnchantAttack;
            _weaponEnchantAttack = 0;
            // Totals are floored at zero, so a removal larger than the total leaves 0 rather than
            // a negative bonus.
            if (_attackPowerAdded <= 0)
            {
                _attackPowerAdded = 0;
            }
            _defenseAdded -= tDelWeapon.CalcDefense();
            if (_defenseAdded <= 0)
            {
                _defenseAdded = 0;
            }
            if (_hpScript)
            {
                // The same floor applies to health: a maxHealth of 40 losing a weapon that added
                // 60 ends at 0.
                _hpScript.maxHealth -= tDelWeapon.CalcAddHP();

                if (_hpScript.maxHealth < 0)
                {
                    _hpScript.maxHealth = 0;
                }
            }
            // The old weapon's critical is cleared, and the new weapon sets it again below.
            _critical = 0f;
            // The old bonuses were read above, before the object is destroyed.
            Destroy(CurrentWeaponObject);
        }
        // weaponID indexes this class's weapon prefabs; the batch setters check it against
        // GetLength before calling.
        GameObject prefab = _weaponInfoScript.GetPrefab(_classID,weaponID);
		// Spawned at the bone's position and rotation and then parented, so it moves with the hand
		// as the skeleton animates.
		CurrentWeaponObject = (GameObject)Instantiate(prefab, weapon.position , weapon.rotation);
		CurrentWeaponObject.transform.parent = weapon;
        Weapon tNewWeapon = CurrentWeaponObject.GetComponent("Weapon") as Weapon;
        // Only the main weapon is given its owner; sub-weapons and heads are not.
        tNewWeapon.SetOwner(this.gameObject);
        _attackPowerAdded += tNewWeapon.CalcDamage();
        _defenseAdded += tNewWeapon.CalcDefense();
        if (_hpScript)
        {
            _hpScript.maxHealth += tNewWeapon.CalcAddHP();
        }
        // Critical comes only from the main weapon; sub-weapons and heads leave it as it is.
        _critical = tNewWeapon.GetCritical();
	}

    /// <summary>
    /// 이전에 달았던 무기 제거, PlayerVO 에서 넘어온 무기 데이터를 이용해 무기 착용 및 스탯 계산 
    /// </summary>
    public void SetWeapon_Enchant(int weaponID, int weaponEnchant)
    {
        // SetWeapon has already removed the old enchant and zeroed _weaponEnchantAttack, so an
        // enchant level of 0 leaves no enchant bonus.
        SetWeapon(weaponID);

        if (weaponEnchant > 0)
        {
            // The enchant bonus goes into the shared attack total, not onto the weapon; a later
            // SetWeapon subtracts it with the weapon's own CalcDamage.
            _weaponEnchantAttack = DBManager.instance.GetEnchantAttack(weaponEnchant);
            _attackPowerAdded += _weaponEnchantAttack;
        }
    }

    /// <summary>
    /// 이전에 달았던 무기 제거, PlayerVO 에서 넘어온 무기 데이터를 이용해 무기 착용 및 스탯 계산 
    /// </summary>
    public void SetSubWeapon(int subWeaponID)
    {
        // 만약 해당 캐릭터 타입에 방패 프리팹이 없으면 return 
        if (_subWeaponInfoScript.GetLength(_classID) <= 0)
        {
            return;
        }

        // Reached only for classes that have sub-weapon prefabs; for archers this bone is the
        // quiver.
        Transform subWeapon = GetTransform(gameObject, _classID, "subWeapon");

        if (CurrentSubWeaponObject != null)
        {
            Weapon tDelWeapon = CurrentSubWeaponObject.GetComponent("Weapon") as Weapon;
            // Sub-weapons carry no enchant, so only the item's own damage comes off.
            _attackPowerAdded -= tDelWeapon.CalcDamage();
            if (_attackPowerAdded <= 0)
            {
                _attackPowerAdded = 0;
            }
            _defenseAdded -= tDelWeapon.CalcDefense();
            if (_defenseAdded <= 0)
            {
                _defenseAdded = 0;
            }
            if (_hpScript)
            {
                _hpScript.maxHealth -= tDelWeapon.CalcAddHP();

                if (_hpScript.maxHealth < 0)
                {
                    _hpScript.maxHealth = 0;
                }
            }
            // Destroyed only after its bonuses have been subtracted above.
            Destroy(CurrentSubWeaponObject);
        }

        // subWeaponID indexes this class's sub-weapon prefabs, range-checked by the batch setters.
        GameObject prefab = _subWeaponInfoScript.GetPrefab(_classID, subWeaponID);
        CurrentSubWeaponObject = (GameObject)Instantiate(prefab, subWeapon.position, subWeapon.rotation);
        CurrentSubWeaponObject.transform.parent = subWeapon;
        Weapon tNewWeapon = CurrentSubWeaponObject.GetComponent("Weapon") as Weapon;
        _attackPowerAdded += tNewWeapon.CalcDamage();
        _defenseAdded += tNewWeapon.CalcDefense();
        if (_hpScript)
        {
            _hpScript.maxHealth += tNewWeapon.CalcAddHP();
        }
    }

    /// <summary>
    /// 이전에 달았던 무기 제거, PlayerVO 에서 넘어온 무기 데이터를 이용해 무기 착용 및 스탯 계산 
    /// </summary>
    public void SetHead_Enchant(int headID, int headEnchant)
    {
        // SetHead zeroes _headEnchantDefense as it takes off a known head. For example, a head
        // with defence 8 and enchant defence 4 adds 12, and the next SetHead removes those 12.
        SetHead(headID);

        if (headEnchant > 0)
        {
            // Head enchant raises defence only. Like the weapon enchant, it is added after SetHead
            // and removed by the next SetHead.
            _headEnchantDefense = DBManager.instance.GetEnchantDefense(headEnchant);
            _defenseAdded += _headEnchantDefense;
        }
    }

    /// <summary>
    /// 이전에 달았던 무기 제거, PlayerVO 에서 넘어온 무기 데이터를 이용해 무기 착용 및 스탯 계산 
    /// </summary>
    public void SetHead(int headID)
    {
        // Same bone for the removed and the new head.
        Transform head = GetTransform(gameObject, _classID, "head");

        if (CurrentHeadObject != null)
        {
            Weapon tDelWeapon = _headWeapon;
            // The head object may be a costume (see SetCostumeHead), so the bonuses removed are
            // those of the head last fitted here, if any.
            if (tDelWeapon != null)
            {
                _attackPowerAdded -= tDelWeapon.CalcDamage();
                if (_attackPowerAdded <= 0)
                {
                    _attackPowerAdded = 0;
                }
                _defenseAdded -= tDelWeapon.CalcDefense() + _headEnchantDefense;
                _headEnchantDefense = 0;
                if (_defenseAdded <= 0)
                {
                    _defenseAdded = 0;
                }
            }
            // Health comes off only when the previous head's stats are known. A costume head alone
            // adds no health, so none is removed for it.
            if (_hpScript && tDelWeapon != null)
            {
                _hpScript.maxHealth -= tDelWeapon.CalcAddHP();

                if (_hpScript.maxHealth < 0)
                {
                    _hpScript.maxHealth = 0;
                }
            }
            // Removes whatever head is shown, costume or fitted.
            Destroy(CurrentHeadObject);
        }
        // Unlike weapons, head prefabs are also chosen by gender.
        GameObject prefab = _headInfoScript.GetPrefab(_classID,headID , _gender);
        CurrentHeadObject = (GameObject)Instantiate(prefab, head.position, head.rotation);
        CurrentHeadObject.transform.parent = head;
        Weapon tNewWeapon = CurrentHeadObject.GetComponent("Weapon") as Weapon;
        // The stats reference comes from the prefab, not the spawned copy, so it survives
        // SetCostumeHead destroying the copy. The next SetHead reads it to undo these bonuses.
        _headWeapon = prefab.GetComponent("Weapon") as Weapon;
        // Added bonuses come from the spawned copy, and removal later reads the prefab, so both
        // must report the same values.
        _attackPowerAdded += tNewWeapon.CalcDamage();
        _defenseAdded += tNewWeapon.CalcDefense();
        if (_hpScript)
        {
            _hpScript.maxHealth += tNewWeapon.CalcAddHP();
        }
    }
    
    /// <summary>
    /// Texture and stats both use part type 3, and prefabIndex picks the armour row for this class
    /// and gender.
    /// </summary>
    public void SetBody(int prefabIndex , int bodyEnchant = 0)
    {
        SetBodyTexture(prefabIndex , 3);
        SetBodyStat(prefabIndex, bodyEnchant);
    }

    public void SetBodyStat(int prefabIndex, int bodyEnchant = 0)
    {
        // The armour table is keyed by class, gender, part type and prefab index; 3 is the body
        // part type. The lookup gives -1 when no row matches, and then nothing changes.
        int tIndex = GetArmorIndex(prefabIndex, _classID , _gender, 3);
        if (tIndex == -1)
        {
            return;
        }

        // The part's previous armour comes off first, so each call replaces it. option1 and
        // option2 are scaled by 10: an option1 of 2 adds 20 attack.
        TakeOffArmor(3, tIndex, bodyEnchant);
        _defenseAdded += _armorInfoScript._armorInfo[tIndex].defense;
        _attackPowerAdded += (_armorInfoScript._armorInfo[tIndex].option1 * 10f );

        if (_hpScript)
        {
            _hpScript.maxHealth += (_armorInfoScript._armorInfo[tIndex].option2 * 10f);
        }

        // The enchant defence is worked out from the level here and again by TakeOffArmor on
        // removal, so both reads must give the same value.
        if (bodyEnchant > 0)
        {
            _defenseAdded += DBManager.instance.GetEnchantDefense(bodyEnchant);
        }
    }

    public void SetHand(int prefabIndex , int handEnchant = 0)
    {
        SetHandTexture(prefabIndex , 4);
        SetHandStat(prefabIndex, handEnchant);
    }

    public void SetHandStat(int prefabIndex, int handEnchant = 0)
    {
        // Same steps as SetBodyStat with part type 4.
        int tIndex = GetArmorIndex(prefabIndex, _classID, _gender, 4);
        if (tIndex == -1)
        {
            return;
        }
        // Removes the previous hand armour and its enchant before the new row's bonuses are added.
        TakeOffArmor(4, tIndex, handEnchant);

        _defenseAdded += _armorInfoScript._armorInfo[tIndex].defense;
        _attackPowerAdded += (_armorInfoScript._armorInfo[tIndex].option1 * 10f);

        if (_hpScript)
        {
            _hpScript.maxHealth += (_armorInfoScript._armorInfo[tIndex].option2 * 10f);
        }

        if (handEnchant > 0)
        {
            _defenseAdded += DBManager.instance.GetEnchantDefense(handEnchant);
        }
    }

    public void SetShoes(int prefabIndex , int shoesEnchant = 0)
    {
        SetShoesTexture(prefabIndex , 5);
        SetShoesStat(prefabIndex, shoesEnchant);
    }

    public void SetShoesStat(int prefabIndex, int shoesEnchant = 0)
    {
        // Same steps as SetBodyStat with part type 5.
        int tIndex = GetArmorIndex(prefabIndex, _classID, _gender, 5);
        if (tIndex == -1)
        {
            return;
        }
        // Removes the previous shoes and their enchant before the new row's bonuses are added.
        TakeOffArmor(5, tIndex, shoesEnchant);

        _defenseAdded += _armorInfoScript._armorInfo[tIndex].defense;
        _attackPowerAdded += (_armorInfoScript._armorInfo[tIndex].option1 * 10f);

        if (_hpScript)
        {
            _hpScript.maxHealth += (_armorInfoScript._armorInfo[tIndex].option2 * 10f);
        }

        if (shoesEnchant > 0)
        {
            _defenseAdded += DBManager.instance.GetEnchantDefense(shoesEnchant);
        }
    }

    /// <summary>
    /// Subtracts the bonuses of the armour row and enchant last fitted to this part type, and
    /// records the new ones.
    /// </summary>
    void TakeOffArmor(int partsType, int tIndex, int enchant)
    {
        // -1 means nothing is fitted yet for this part type, and every slot starts at -1.
        int oldIndex = _armorIndex[partsType];
        if (oldIndex != -1)
        {
            _defenseAdded -= _armorInfoScript._armorInfo[oldIndex].defense;
            _attackPowerAdded -= (_armorInfoScript._armorInfo[oldIndex].option1 * 10f);
            if (_hpScript)
            {
                _hpScript.maxHealth -= (_armorInfoScript._armorInfo[oldIndex].option2 * 10f);
            }
            // Uses the stored level of the outgoing piece, not the enchant being fitted now.
            if (_armorEnchant[partsType] > 0)
            {
                _defenseAdded -= DBManager.instance.GetEnchantDefense(_armorEnchant[partsType]);
            }
        }
        // The new row is recorded before the caller adds its bonuses, so the next call removes
        // exactly those. Refitting the same row with the same enchant takes off and puts back
        // equal amounts, leaving the totals as they were.
        _armorIndex[partsType] = tIndex;
        _armorEnchant[partsType] = enchant;
    }

    public void SetCostumeHead(GameObject prefab)
    {
        // The costume head mounts on the same bone as a fitted head.
        Transform head = GetTransform(gameObject, _classID, "head");
        // The costume head is swapped in without touching the bonus totals. Stats from a
        // previously fitted head stay in place, and the next SetHead subtracts them.
        Destroy(CurrentHeadObject);
        CurrentHeadObject = (GameObject)Instantiate(prefab, head.position, head.rotation);
        CurrentHeadObject.transform.parent = head;
    }

    public void SetLevelDesign(int level)
    {
        PlayerHPBar hp = GetComponent("PlayerHPBar") as PlayerHPBar;

        // Adds on every call: level 4 adds 200, and a second call for level 4 adds another 200.
        // Nothing here removes it.
        hp.maxHealth += level * 50;
    }

    public void HideHPBar()
    {
        PlayerHPBar hp = GetComponent("PlayerHPBar") as PlayerHPBar;
        // Passes straight to PlayerHPBar.SetFellow on this object.
        hp.SetFellow();
    }

    public float CalcAttackDamage()
    {
        // Base plus all equipment bonuses. For example, _stat1 3 gives a base of 30, a weapon adds
        // 20 and body armour with option1 2 adds 20, for 70.
        return _attackPower + _attackPowerAdded;
    }

    public float CalcDefense()
    {
        // Base defence plus weapon, sub-weapon, head, armour and enchant defence.
        return _defense + _defenseAdded;
    }

    /// <summary>
    /// Part type codes: 0 weapon, 1 sub-weapon, 2 head, 3 body, 4 hand, 5 shoes. Any other value
    /// does nothing. No enchant is passed, so armour enchants are recorded as 0.
    /// </summary>
    public void SetParts( int prefabIndex , int partsType , bool costumeView )
    {
        if (partsType == 0)
        {
            SetWeapon(prefabIndex);
        }
        else if (partsType == 1)
        {
            SetSubWeapon(prefabIndex);
        }
        else if (partsType == 2)
        {
            SetHead(prefabIndex);
        }
        else if (partsType == 4)
        {
            // With costumeView set, only stats change, and the hand texture on show stays.
            if (costumeView == true)
                SetHandStat(prefabIndex);
            else
                SetHand(prefabIndex);
        }
        else if (partsType == 5)
        {
            if (costumeView == true)
                SetShoesStat(prefabIndex);
            else
                SetShoes(prefabIndex);
        }
        else if (partsType == 3 )
        {
            if (costumeView == true)
                SetBodyStat(prefabIndex);
            else
                SetBody(prefabIndex);
        }
    }

    public void SetEquipment_Enchant( int selectedIndex )
    {
        // selectedIndex is passed unchanged to every DBManager getter in this method.
        int weaponID = DBManager.instance.GetCurrentWeaponID( selectedIndex );
        int weaponEnchant = DBManager.instance.GetCurrentWeaponEnchant( selectedIndex );
        // -1 marks an empty slot. IDs at or beyond this class's prefab count are skipped, so the
        // weapon already fitted stays.
        if (weaponID != -1 && _weaponInfoScript.GetLength( _classID ) > weaponID)
        {
            SetWeapon_Enchant(weaponID, weaponEnchant);
        }

        int subweaponID = DBManager.instance.GetCurrentSubWeaponID( selectedIndex );
        if (subweaponID != -1 && _subWeaponInfoScript.GetLength( _classID ) > subweaponID)
        {
            SetSubWeapon(subweaponID);
        }

        int headID = DBManager.instance.GetCurrentHeadID( selectedIndex );
        int headEnchant = DBManager.instance.GetCurrentHeadEnchant(selectedIndex);
        if (headID != -1 && _headInfoScript.GetLength( _classID, _gender ) > headID)
        {
            SetHead_Enchant(headID , headEnchant);
        }

        int bodyID = DBManager.instance.GetCurrentBodyID( selectedIndex );
        int bodyEnchant = DBManager.instance.GetCurrentBodyEnchant(selectedIndex);
        // Armour IDs are not range-checked here. An ID with no armour row finds no texture and
        // leaves stats unchanged.
        if (bodyID != -1)
        {
            SetBody(bodyID , bodyEnchant);
        }

        int handID = DBManager.instance.GetCurrentHandID( selectedIndex );
        int handEnchant = DBManager.instance.GetCurrentHandEnchant(selectedIndex);
        if (handID != -1)
        {
            SetHand(handID , handEnchant);
        }

        int shoesID = DBManager.instance.GetCurrentShoesID( selectedIndex );
        int shoesEnchant = DBManager.instance.GetCurrentShoesEnchant(selectedIndex);
        if (shoesID != -1)
        {
            SetShoes(shoesID , shoesEnchant);
        }
    }

    /// <summary>
    /// Same slots as SetEquipment_Enchant, but every enchant is 0. SetWeapon and SetHead still
    /// remove enchant bonuses left from before, and TakeOffArmor records 0 for armour.
    /// </summary>
    public void SetEquipment(int selectedIndex)
    {
        int weaponID = DBManager.instance.GetCurrentWeaponID(selectedIndex);
        if (weaponID != -1 && _weaponInfoScript.GetLength(_classID) > weaponID)
        {
            SetWeapon(weaponID);
        }

        int subweaponID = DBManager.instance.GetCurrentSubWeaponID(selectedIndex);
        if (subweaponID != -1 && _subWeaponInfoScript.GetLength(_classID) > subweaponID)
        {
            SetSubWeapon(subweaponID);
        }

        int headID = DBManager.instance.GetCurrentHeadID(selectedIndex);
        if (headID != -1 && _headInfoScript.GetLength(_classID, _gender) > headID)
        {
            SetHead(headID);
        }

        int bodyID = DBManager.instance.GetCurrentBodyID(selectedIndex);
        if (bodyID != -1)
        {
            SetBody(bodyID);
        }

        int handID = DBManager.instance.GetCurrentHandID(selectedIndex);
        if (handID != -1)
        {
            SetHand(handID);
        }

        int shoesID = DBManager.instance.GetCurrentShoesID(selectedIndex);
        if (shoesID != -1)
        {
            SetShoes(shoesID);
        }
    }

    /// <summary>
    /// Differs from SetEquipment_Enchant only for body, hand and shoes, which get stats without
    /// textures so the costume look stays.
    /// </summary>
    public void SetCostume_Enchant(int selectedIndex)
    {
        int weaponID = DBManager.instance.GetCurrentWeaponID(selectedIndex);
        int weaponEnchant = DBManager.instance.GetCurrentWeaponEnchant(selectedIndex);
        if (weaponID != -1 && _weaponInfoScript.GetLength(_classID) > weaponID)
        {
            SetWeapon_Enchant(weaponID, weaponEnchant);
        }

        int subweaponID = DBManager.instance.GetCurrentSubWeaponID(selectedIndex);
        if (subweaponID != -1 && _subWeaponInfoScript.GetLength(_classID) > subweaponID)
        {
            SetSubWeapon(subweaponID);
        }

        int headID = DBManager.instance.GetCurrentHeadID(selectedIndex);
        int headEnchant = DBManager.instance.GetCurrentHeadEnchant(selectedIndex);
        if (headID != -1 && _headInfoScript.GetLength(_classID, _gender) > headID)
        {
            SetHead_Enchant(headID, headEnchant);
        }

        int bodyID = DBManager.instance.GetCurrentBodyID( selectedIndex );
        int bodyEnchant = DBManager.instance.GetCurrentBodyEnchant(selectedIndex);
        if (bodyID != -1)
        {
            // Stats and enchant only; the body texture already on show is kept.
            SetBodyStat(bodyID , bodyEnchant);
        }

        int handID = DBManager.instance.GetCurrentHandID( selectedIndex );
        int handEnchant = DBManager.instance.GetCurrentHandEnchant( selectedIndex );
        if (handID != -1)
        {
            SetHandStat(handID , handEnchant);
        }

        int shoesID = DBManager.instance.GetCurrentShoesID( selectedIndex );
        int shoesEnchant = DBManager.instance.GetCurrentShoesEnchant( selectedIndex );
        if (shoesID != -1)
        {
            SetShoesStat(shoesID , shoesEnchant);
        }
    }

    /// <summary>
    /// Unenchanted form of SetCostume_Enchant: armour parts get stats only and no enchant.
    /// </summary>
    public void SetCostume( int selectedIndex )
    {
        int weaponID = DBManager.instance.GetCurrentWeaponID( selectedIndex );
        if (weaponID != -1 && _weaponInfoScript.GetLength( _classID ) > weaponID)
        {
            SetWeapon(weaponID);
        }

        int subweaponID = DBManager.instance.GetCurrentSubWeaponID( selectedIndex );
        if (subweaponID != -1 && _subWeaponInfoScript.GetLength( _classID ) > subweaponID)
        {
            SetSubWeapon(subweaponID);
        }

        int headID = DBManager.instance.GetCurrentHeadID( selectedIndex );
        if (headID != -1 && _headInfoScript.GetLength( _classID, _gender ) > headID)
        {
            SetHead(headID);
        }

        int bodyID = DBManager.instance.GetCurrentBodyID( selectedIndex );
        if (bodyID != -1)
        {
            SetBodyStat(bodyID);
        }

        int handID = DBManager.instance.GetCurrentHandID( selectedIndex );
        if (handID != -1)
        {
            SetHandStat(handID);
        }
        
        int shoesID = DBManager.instance.GetCurrentShoesID( selectedIndex );
        if (shoesID != -1)
        {
            SetShoesStat(shoesID);
        }
    }

    /// <summary>
    /// Reads the fellow's slots from DBManager getters that take no index. Otherwise it matches
    /// SetEquipment_Enchant, with textures for body, hand and shoes.
    /// </summary>
    public void SetFellowEquipment_Enchant()
    {
        int weaponID = DBManager.instance.GetFellowWeaponID();
        int fellowWeaponEnchant = DBManager.instance.GetFellowWeaponEnChant();
        if (weaponID != -1 && _weaponInfoScript.GetLength( _classID ) > weaponID)
        {
            SetWeapon_Enchant(weaponID, fellowWeaponEnchant);
        }

        int subweaponID = DBManager.instance.GetFellowSubWeaponID();
        if (subweaponID != -1 && _subWeaponInfoScript.GetLength( _classID ) > subweaponID)
        {
            SetSubWeapon(subweaponID);
        }

        int headID = DBManager.instance.GetFellowHeadID();
        int fellowHeadEnchant = DBManager.instance.GetFellowHeadEnChant();
        if (headID != -1 && _headInfoScript.GetLength( _classID, _gender ) > headID)
        {
            SetHead_Enchant(headID , fellowHeadEnchant);
        }


        int bodyID = DBManager.instance.GetFellowBodyID();
        int fellowBodyEnchant = DBManager.instance.GetFellowBodyEnChant();
        if (bodyID != -1)
        {
            SetBody(bodyID , fellowBodyEnchant);
        }

        int handID = DBManager.instance.GetFellowHandID();
        int fellowHandEnchant = DBManager.instance.GetFellowHandEnChant();
        if (handID != -1)
        {
            SetHand(handID , fellowHandEnchant);
        }

        int shoesID = DBManager.instance.GetFellowShoesID();
        int fellowShoesEnchant = DBManager.instance.GetFellowShoesEnChant();
        if (shoesID != -1)
        {
            SetShoes(shoesID , fellowShoesEnchant);
        }
    }

    /// <summary>
    /// Same reads as SetFellowEquipment_Enchant, but body, hand and shoes get stats only, as in
    /// SetCostume_Enchant.
    /// </summary>
    public void SetFellowCostume()
    {
        int weaponID = DBManager.instance.GetFellowWeaponID();
        int fellowWeaponEnchant = DBManager.instance.GetFellowWeaponEnChant();
        if (weaponID != -1 && _weaponInfoScript.GetLength(_classID) > weaponID)
        {
            SetWeapon_Enchant(weaponID, fellowWeaponEnchant);
        }

        int subweaponID = DBManager.instance.GetFellowSubWeaponID();
        if (subweaponID != -1 && _subWeaponInfoScript.GetLength(_classID) > subweaponID)
        {
            SetSubWeapon(subweaponID);
        }

        int headID = DBManager.instance.GetFellowHeadID();
        int fellowHeadEnchant = DBManager.instance.GetFellowHeadEnChant();
        if (headID != -1 && _headInfoScript.GetLength(_classID, _gender) > headID)
        {
            SetHead_Enchant(headID, fellowHeadEnchant);
        }


        int bodyID = DBManager.instance.GetFellowBodyID();
        int fellowBodyEnchant = DBManager.instance.GetFellowBodyEnChant();
        if (bodyID != -1)
        {
            SetBodyStat(bodyID, fellowBodyEnchant);
        }

        int handID = DBManager.instance.GetFellowHandID();
        int fellowHandEnchant = DBManager.instance.GetFellowHandEnChant();
        if (handID != -1)
        {
            SetHandStat(handID, fellowHandEnchant);
        }

        int shoesID = DBManager.instance.GetFellowShoesID();
        int fellowShoesEnchant = DBManager.instance.GetFellowShoesEnChant();
        if (shoesID != -1)
        {
            SetShoesStat(shoesID, fellowShoesEnchant);
        }
    }

    /// <summary>
    /// Fits item 0 in every slot, without the range checks the batch setters make. SetSubWeapon
    /// returns early for a class without sub-weapons, and armour parts without a prefab-0 row keep
    /// their stats.
    /// </summary>
    public void SetEquipmentDefault()
    {
        SetWeapon( 0 );
        SetSubWeapon( 0 );
        SetHead( 0 );
        SetBody( 0 );
        SetHand( 0 );
        SetShoes( 0 );
    }

    public float GetCriticalRate()
    {
        // 0 until SetWeapon runs.
        return _critical;
    }

    /// <summary>
    /// partsType is passed through to the armour lookup; SetBody passes 3.
    /// </summary>
    public void SetBodyTexture(int index , int partsType)
    {
        Texture2D tNewTexture = GetArmorTexture(index, _classID ,_gender , partsType);

        if (_armorInfoScript != null && tNewTexture != null)
        {
            // renderer.material gives this renderer its own material instance, so the new texture
            // does not reach other characters that share the asset material.
            transform.FindChild("PT_Body").renderer.material.SetTexture("_MainTex", tNewTexture);
        }
    }

    public void SetHandTexture(int index , int partsType )
    {
        Texture2D tNewTexture = GetArmorTexture(index, _classID ,_gender , partsType);
        if (_armorInfoScript != null && tNewTexture != null)
        {
            // Hand armour is drawn on its own child mesh, looked up by name on each call.
            transform.FindChild("PT_Armwarmers").renderer.material.SetTexture("_MainTex", tNewTexture);
        }
    }

    public void SetShoesTexture(int index, int partsType)
    {
        Texture2D tNewTexture = GetArmorTexture(index, _classID, _gender, partsType);
        if (_armorInfoScript != null && tNewTexture != null)
        {
            // Shoes are drawn on their own child mesh, changed the same way as body and hand.
            transform.FindChild("PT_Panties").renderer.material.SetTexture("_MainTex", tNewTexture);
        }
    }

    /// <summary>
    /// Linear search over the armour table matching class, prefab index, gender and part type. With
    /// duplicate keys the first row wins, and null means no row matches.
    /// </summary>
    Texture2D GetArmorTexture(int prefabIndex, int classID, int gender, int partsType)
    {
        for (int i = 0; i < _armorInfoScript._armorInfo.Length; i++)
        {
            if ( _armorInfoScript._armorInfo[i].classID == classID &&
                 _armorInfoScript._armorInfo[i].prefabIndex == prefabIndex &&
                _armorInfoScript._armorInfo[i].gender == gender &&
                _armorInfoScript._armorInfo[i].partsType == partsType
                )
            {
                return _armorInfoScript._armorInfo[i].texture;
            }
        }
        return null;
    }

    /// <summary>
    /// Same key match as GetArmorTexture, but it returns the row position that _armorIndex stores
    /// and TakeOffArmor later reads.
    /// </summary>
    int GetArmorIndex(int prefabIndex, int classID, int gender, int partsType)
    {
        for (int i = 0; i < _armorInfoScript._armorInfo.Length; i++)
        {
            if (_armorInfoScript._armorInfo[i].classID == classID &&
                 _armorInfoScript._armorInfo[i].prefabIndex == prefabIndex &&
                _armorInfoScript._armorInfo[i].gender == gender &&
                _armorInfoScript._armorInfo[i].partsType == partsType
                )
            {
                return i;
            }
        }
        return -1;
    }
}
