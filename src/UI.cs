/*
 * Builds the on-screen controls for the player in the battle scene (_mode 0) or the town scene
 * (_mode 1): a virtual stick, an attack button, two skill buttons and up to two potion buttons,
 * with cooldown overlays. Start creates them from prefabs, scales them by the screen expand rate
 * and reads equipped skills and potions from DBManager. Each frame, Update first syncs the
 * overlays and the attack button texture with the player's CharacterWalk state, then reads up to
 * two touches. Presses trigger attacks, skills or potions, drags steer the stick, and a second
 * finger pressed off the buttons zooms the camera as it drags. Every player lookup goes through
 * the scene script chosen by _mode, so any other value leaves those lookups returning null.
 */
using UnityEngine;
using System.Collections.Generic;	// List<>을 사용하기위해 추가해줌!!

public class UI : MonoBehaviour
{
	/// <summary>
	/// Rest position of the stick as fractions of screen width and height. The stick returns here
	/// on release, and OnTouchMoved measures each drag in pixels from this point.
	/// </summary>
	private float _stickInitX = 0.12f;
	private float _stickInitY = 0.2f;
	/// <summary>
	/// Skill IDs equipped in slots 0 and 1, read in Start. A value of -1 in the second slot means
	/// no second skill: its cooldown overlay is then never created and its checks are skipped.
	/// </summary>
	private int _skillID = -1;
	private int _skillID2 = -1;
	
	/// <summary>
	/// Read in Awake to pick the scene script: 0 finds the GameScene object, 1 the TownScene
	/// object.
	/// </summary>
	public int _mode;
	
	private Vector2 touchBegan;
	private Vector2 touchMoved;
	private Vector2 touchMoved1;
	private Vector2 touchAttack;
	
	private GameScene _scriptGameScene;
	private TownScene _scriptTownScene;
	
	public GameObject[] _attackBtnPrefab;
	/// <summary>
	/// Indexed by the player's class ID; supplies the attack button prefab and its default and
	/// touched textures.
	/// </summary>
	public AttackBtnInfo[] _attackBtnInfo;
	private GameObject _attackBtnObject;
	
	private GameObject _skillBtnObject;
	
	private GameObject _skillBtnObject2;
	
	/// <summary>
	/// Table searched by SearchSkillBtnPrefab for an entry that matches both class ID and skill ID.
	/// </summary>
	public SkillBtnInfo[] _skillBtn;
	
	public GameObject _skillEmptyBtnPrefab;
	
	public GameObject _skillCoolTimeBlindPrefab;
	private GameObject _skillCoolTimeBlindObject;
	
	public GameObject _skillCoolTimeBlindPrefab2;
	private GameObject _skillCoolTimeBlindObject2;
	
	public GameObject _potionCoolTimeBlindPrefab;
	private GameObject _potionCoolTimeBlindObject;
	private GameObject _potionCoolTimeBlindObject2;
	
	/// <summary>
	/// Indexed by the equipped potion ID from DBManager for both potion slots.
	/// </summary>
	public GameObject[] _hpPotionBtnPrefabs;
	private GameObject _hpPotionBtnObject;
	
	private GameObject _hpPotionBtnObject2;
	
	private GUIText _hpPotionCountText;
	private GUIText _hpPotionCountText2;
	private int _hpPotionCount;
	private int _hpPotionCount2;
	/// <summary>
	/// Set only when CreateSecondPotionObject finds a second equipped potion. It guards every use
	/// of the second potion objects, which stay null otherwise.
	/// </summary>
	private bool _hasSecondPotion;
	
	public GameObject _stickBtnPrefab;
	private GameObject _stickBtnObject;
	
	public GameObject _stickBasePrefab;
	private GameObject _stickBaseObject;
	
	/// <summary>
	/// Latest positions of the two fingers, used to measure the pinch distance.
	/// </summary>
	private Vector2 _touch0;
	private Vector2 _touch1;
	/// <summary>
	/// True from a second-finger press that lands off the attack, first skill and stick buttons
	/// until that finger lifts; only then does a second-finger drag zoom.
	/// </summary>
	private bool _zoomBegan;
	
	/// <summary>
	/// Whether finger 0 or finger 1 started on the stick base; only then do that finger's drags
	/// move the knob and steer the player.
	/// </summary>
	private bool _stickBegan0;
	private bool _stickBegan1;
	
	/// <summary>
	/// Finger distance at the last pinch step, so each step passes only the change to the camera.
	/// </summary>
	private float _preDistance;
	
	private int _selectedClassID;
	/// <summary>
	/// Whether the latest press landed on the attack button; UpdateButtonStaus shows the touched
	/// texture while it holds.
	/// </summary>
	private bool _isTouchedAttackBtn;
	
	/// <summary>
	/// Caches the scene script before Start, which needs it to find the player; the getters also
	/// fill the cache on demand if it is still null.
	/// </summary>
	void Awake()
	{
		// Only the scene of this mode is there to be found.
		if(_mode==0)
		{
			_scriptGameScene = GetGameScene();
		}
		else if(_mode==1)
		{
			_scriptTownScene = GetTownScene();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		_skillID = DBManager.instance.GetEquipedSkillID(0);
		_skillID2 = DBManager.instance.GetEquipedSkillID(1);
		

		// The class ID selects the attack button entry and filters the skill button lookup, so it
		// must be a valid index into _attackBtnInfo.
		CharacterBase playerScriptBase = GetCharacterBaseScript();
		_selectedClassID = playerScriptBase._classID;
		
		// 화면 해상도 비율 미리 구함.
		float pixelExpand = DBManager.instance.GetScreenPixelExpandRate();
		
		// Stick button
		_stickBtnObject = (GameObject)Instantiate(_stickBtnPrefab, new Vector3(_stickInitX, _stickInitY, 0.0f), Quaternion.identity);
		// Prefab insets are authored at base size, and multiplying x, y, width and height by the
		// expand rate scales the button around its anchor. For example, an inset of (-32, -32, 64,
		// 64) at rate 1.5 becomes (-48, -48, 96, 96). Because IsBtnClicked uses half the inset
		// width as its radius, this also scales the hit area. The buttons and overlays below get
		// the same scaling; the stick base does not.
		_stickBtnObject.guiTexture.pixelInset = new Rect(_stickBtnObject.guiTexture.pixelInset.x*pixelExpand, 
														 _stickBtnObject.guiTexture.pixelInset.y*pixelExpand,
														 _stickBtnObject.guiTexture.pixelInset.width*pixelExpand,
														 _stickBtnObject.guiTexture.pixelInset.height*pixelExpand);
		// Stick base
		_stickBaseObject = (GameObject)Instantiate(_stickBasePrefab, new Vector3(_stickInitX, _stickInitY, 0.0f), Quaternion.identity);
		
		// Attack button
		_attackBtnObject = (GameObject)Instantiate(_attackBtnInfo[_selectedClassID].btnPrefab, new Vector3(0.9f, 0.16f, 0.0f), Quaternion.identity);
		_attackBtnObject.guiTexture.pixelInset = new Rect(_attackBtnObject.guiTexture.pixelInset.x*pixelExpand, 
														  _attackBtnObject.guiTexture.pixelInset.y*pixelExpand,
														  _attackBtnObject.guiTexture.pixelInset.width*pixelExpand,
														  _attackBtnObject.guiTexture.pixelInset.height*pixelExpand);
		
		// Skill button
		GameObject skillBtnPrefab = SearchSkillBtnPrefab(playerScriptBase._classID, _skillID);
		// SearchSkillBtnPrefab returns null when no entry matches class and skill; the empty
		// button is shown then.
		if(skillBtnPrefab==null)
		{
			skillBtnPrefab = _skillEmptyBtnPrefab;
		}
		// Each button sits at z 0, and its cooldown overlay is placed at the same spot with z 3.0,
		// so the overlay draws over the button while it is enabled.
		_skillBtnObject = (GameObject)Instantiate(skillBtnPrefab, new Vector3(0.77f, 0.14f, 0.0f), Quaternion.identity);
		_skillBtnObject.guiTexture.pixelInset = new Rect(_skillBtnObject.guiTexture.pixelInset.x*pixelExpand, 
														 _skillBtnObject.guiTexture.pixelInset.y*pixelExpand,
														 _skillBtnObject.guiTexture.pixelInset.width*pixelExpand,
														 _skillBtnObject.guiTexture.pixelInset.height*pixelExpand);
		
		// Skill coolTime blind
		_skillCoolTimeBlindObject = (GameObject)Instantiate(_skillCoolTimeBlindPrefab, new Vector3(0.77f, 0.14f, 3.0f), Quaternion.identity);
		_skillCoolTimeBlindObject.guiTexture.pixelInset = new Rect(_skillCoolTimeBlindObject.guiTexture.pixelInset.x*pixelExpand, 
																   _skillCoolTimeBlindObject.guiTexture.pixelInset.y*pixelExpand,
																   _skillCoolTimeBlindObject.guiTexture.pixelInset.width*pixelExpand,
																   _skillCoolTimeBlindObject.guiTexture.pixelInset.height*pixelExpand);
		
		
		// Skill button 2
		GameObject skillBtnPrefab2 = _skillEmptyBtnPrefab;
		// With no second skill, the empty button is still shown but no overlay is made.
		// _skillCoolTimeBlindObject2 then stays null, which is why UpdateButtonStaus checks
		// _skillID2 before using it.
		if(_skillID2!=-1)
		{
			skillBtnPrefab2 = SearchSkillBtnPrefab(playerScriptBase._classID, _skillID2);
			if(skillBtnPrefab2==null)
			{
				skillBtnPrefab2 = _skillEmptyBtnPrefab;
			}
			
			// Skill coolTime blind 2
			_skillCoolTimeBlindObject2 = (GameObject)Instantiate(_skillCoolTimeBlindPrefab2, new Vector3(0.66f, 0.14f, 3.0f), Quaternion.identity);
			_skillCoolTimeBlindObject2.guiTexture.pixelInset = new Rect(_skillCoolTimeBlindObject2.guiTexture.pixelInset.x*pixelExpand, 
																   _skillCoolTimeBlindObject2.guiTexture.pixelInset.y*pixelExpand,
																   _skillCoolTimeBlindObject2.guiTexture.pixelInset.width*pixelExpand,
																   _skillCoolTimeBlindObject2.guiTexture.pixelInset.height*pixelExpand);
		}
		
		
		_skillBtnObject2 = (GameObject)Instantiate(skillBtnPrefab2, new Vector3(0.66f, 0.14f, 0.0f), Quaternion.identity);
		_skillBtnObject2.guiTexture.pixelInset = new Rect(_skillBtnObject2.guiTexture.pixelInset.x*pixelExpand, 
														 _skillBtnObject2.guiTexture.pixelInset.y*pixelExpand,
														 _skillBtnObject2.guiTexture.pixelInset.width*pixelExpand,
														 _skillBtnObject2.guiTexture.pixelInset.height*pixelExpand);
		
		// HpPotion button
		CreatePotionObject(pixelExpand);
		
		
		// HpPotion button2
		CreateSecondPotionObject(pixelExpand);
	}
	
	// Update is called once per frame
	void Update ()
	{	
		// Overlays are refreshed before the touch checks, so they track the player's state even on
		// frames with no touch.
		UpdateButtonStaus();
		
		
		// 스틱 및 공격버튼 처리
		// Input.GetTouch throws when the index is not below Input.touchCount, so touch 0 is read
		// only with a finger down, and touch 1 only with two.
		if(Input.touchCount <= 0)
		{
			return;
		}
		// A press by finger 0 records whether it hit the stick base or the attack button. If the
		// player can act, it then offers the position to every action button check; each check
		// only tests its own button.
		if(Input.GetTouch(0).phase == TouchPhase.Began)
		{
			touchBegan = Input.GetTouch(0).position;
			_touch0 = Input.GetTouch(0).position;
				
			_stickBegan0 = IsBtnClicked(_touch0, _stickBaseObject);
			_isTouchedAttackBtn = IsBtnClicked(_touch0, _attackBtnObject);
			if(IsEnable_ControlPlayer())
			{
				OnCheckAttack(touchBegan);
				OnCheckSkill(touchBegan);
				OnCheckSkill2(touchBegan);
				OnCheckPotion(touchBegan);
				OnCheckPotion2(touchBegan);
			}
		}
		// Lifting finger 0 resets the knob only if that finger was steering, but it stops a
		// forward run in either case, even while finger 1 holds the stick.
		if(Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			if(_stickBegan0)
			{
				// fold stick
				_stickBtnObject.guiTexture.transform.position = new Vector3(_stickInitX, _stickInitY, 0.0f);
				
			}
			
			// stop move
			CharacterWalk _scriptCharacterWalk = GetCharacterWalkScript();
			if(_scriptCharacterWalk.IsMode_RunFront())
			{
				_scriptCharacterWalk.SetMode_Idle();
			}
			
			_stickBegan0 = false;
			_isTouchedAttackBtn = false;
		}
		// Every drag by finger 0 goes through OnTouchMoved; it steers only when _stickBegan0 is
		// set.
		if(Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			touchMoved = Input.GetTouch(0).position;
			_touch0 = Input.GetTouch(0).position;
			OnTouchMoved(touchMoved, _stickBegan0);
		}
		
		
		// 카메라 확대축소 and 스틱 및 공격버튼 처리
		if(Input.touchCount <= 1)
		{
			return;
		}
		// The distance between the fingers is stored at press time, so the first pinch step
		// measures change from the press and not from zero.
		if(Input.GetTouch(1).phase == TouchPhase.Began)
		{
			touchAttack = Input.GetTouch(1).position;
			_touch1 = Input.GetTouch(1).position;
			
			_stickBegan1 = IsBtnClicked(_touch1, _stickBaseObject);
			_isTouchedAttackBtn = IsBtnClicked(_touch1, _attackBtnObject);
			
			// 두터치의 거리 구하기.
			float distance = Vector2.Distance(_touch0, _touch1);
			_preDistance = distance;
			
			if (!OnCheckUIButton(_touch1))
			{
				_zoomBegan = true;
			}
			
			if(IsEnable_ControlPlayer())
			{
				OnCheckAttack(touchAttack);
				OnCheckSkill(touchAttack);
				OnCheckSkill2(touchAttack);
				OnCheckPotion(touchAttack);
				OnCheckPotion2(touchAttack);
			}
		}
		// _touch0 is updated only by finger 0's own press and drag events, so the pinch uses
		// finger 0's last reported position.
		if(Input.GetTouch(1).phase == TouchPhase.Moved)
		{
			touchMoved1 = Input.GetTouch(1).position;
				
			if (_zoomBegan)
			{
				_touch1 = Input.GetTouch(1).position;
			
				// 두 손가락의 거리 구하기
				float distance = Vector2.Distance(_touch0, _touch1);
				
				// 카메라 설정하기.
				CameraWalk cameraWalk = transform.GetComponent("CameraWalk") as CameraWalk;
				// Passes the signed change in finger distance. Spreading the fingers from 200 to
				// 230 pixels sends +30; pinching back to 210 sends -20. CameraWalk is read from
				// this same GameObject.
				cameraWalk.SetCameraGap(distance - _preDistance);
				
				_preDistance = distance;
			}
			
			OnTouchMoved(touchMoved1, _stickBegan1);
		}
		// Unlike finger 0, lifting finger 1 stops a forward run only when it was holding the
		// stick.
		if(Input.GetTouch(1).phase == TouchPhase.Ended)
		{
			if(_stickBegan1)
			{
				// fold stick
				_stickBtnObject.guiTexture.transform.position = new Vector3(_stickInitX, _stickInitY, 0.0f);
				
				// stop move
				CharacterWalk _scriptCharacterWalk = GetCharacterWalkScript();
				if(_scriptCharacterWalk.IsMode_RunFront())
				{
					_scriptCharacterWalk.SetMode_Idle();
				}
			}
			
			_zoomBegan = false;
			_stickBegan1 = false;
			_isTouchedAttackBtn = false;
		}
	}
	
	
	
	
	
	/// <summary>
	/// Treats each button as a circle. The centre is the object's viewport position scaled to
	/// pixels, and the radius is half the inset width. On a 1000x600 screen, a button at (0.9,
	/// 0.16) has its centre at (900, 96); with width 96, a touch at (940, 96) is 40 away, inside
	/// the 48 radius.
	/// </summary>
	bool IsBtnClicked(Vector2 touch, GameObject btnObj)
	{
		Vector2 btnPos = new Vector2(btnObj.transform.position.x*Screen.width, btnObj.transform.position.y*Screen.height);		// 버튼의 위치 계산.
		float dis = Vector2.Distance(touch, btnPos);												// 터치된거리 계산.
		float span = btnObj.guiTexture.pixelInset.width/2.0f;										// 버튼의 사이즈를 계산.
		if(dis < span)																				// 터치된 거리가 버튼 사이즈보다 작으면
		{
			return true;																			// 현재 버튼이 터치됨을 알려줌.
		}
			
		return false;																				// 이외엔 다 false.
	}
	
	/// <summary>
	/// Checks the attack, first skill and stick buttons in that order, and returns on the first
	/// hit.
	/// </summary>
	bool OnCheckUIButton(Vector2 touch)
	{
		// UI버튼을 누른 상태이면 카메라를 확대,축소 하지 않는다.
		if(IsBtnClicked(touch, _attackBtnObject))
		{
			return true;
		}
		else if(IsBtnClicked(touch, _skillBtnObject))
		{
			return true;
		}
		else if(IsBtnClicked(touch, _stickBtnObject))
		{
			return true;
		}	
		
		return false;
	}
	
	/// <summary>
	/// Starts a normal attack from the attack button, marks the attack tutorial step done and
	/// returns true. It returns false while an attack is already running or when the touch misses;
	/// Update ignores the result.
	/// </summary>
	bool OnCheckAttack(Vector2 touch)
	{
		CharacterWalk _scriptCharacterWalk = GetCharacterWalkScript();
		if(_scriptCharacterWalk.IsMode_Attack())				// 캐릭터가 공격중일 때는 리턴.
		{
			return false;										
		}
		
		if(IsBtnClicked(touch, _attackBtnObject))				// 공격 버튼이 클릭되었으면 공격모드로 바뀜.
		{
			_scriptCharacterWalk.SetMode_Attack(false, 0);

			// 일반공격때는 콤보공격 모드로함.
			CharacterBase _scriptCharacterBase = GetCharacterBaseScript();
			// Combo attack is turned on only for the knight.
			if(_scriptCharacterBase._classID == (int)CharacterBase.eClassType.KNIGHT)
			{
				_scriptCharacterWalk.SetComboAttack(true);
			}
			
			// 튜토리얼 체크
			SetTutorialComplete((int)TutorialManager.eTutorialID.ATTACK);
					
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Mirrors CharacterWalk state every frame. Each cooldown overlay is hidden while its slot is
	/// usable, and a potion's count text is hidden while its overlay shows. The second skill and
	/// second potion parts are skipped for empty slots, whose objects were never created.
	/// </summary>
	void UpdateButtonStaus()
	{
		// 스킬 쿨타임 Blind 제어 ----------------------------------------------------------
		CharacterWalk _scriptCharacterWalk = GetCharacterWalkScript();
		if(_scriptCharacterWalk.IsEnableSkillBtn(0))
		{
			_skillCoolTimeBlindObject.guiTexture.enabled = false;			// 사용가능
		}
		else
		{
			_skillCoolTimeBlindObject.guiTexture.enabled = true;			// 사용불가능
		}		
		if(_scriptCharacterWalk.IsEnableSkillBtn(1))
		{
			if(_skillID2!=-1)
			{
				_skillCoolTimeBlindObject2.guiTexture.enabled = false;			// 사용가능
			}
		}
		else
		{
			if(_skillID2!=-1)
			{
				_skillCoolTimeBlindObject2.guiTexture.enabled = true;			// 사용불가능
			}
		}	
		
		
		// 포션 쿨타임 Blind 제어 ----------------------------------------------------------
		if(!_scriptCharacterWalk.IsPotionCoolTime())
		{
			_potionCoolTimeBlindObject.guiTexture.enabled = false;			// 사용가능
			
			_hpPotionCountText.enabled = true;	// 갯수 보여줌.
		}
		else
		{
			_potionCoolTimeBlindObject.guiTexture.enabled = true;			// 사용불가능
			
			_hpPotionCountText.enabled = false;	// 갯수 감춤.
		}
		if(_hasSecondPotion)
		{
			if(!_scriptCharacterWalk.IsSecondPotionCoolTime())
			{
				_potionCoolTimeBlindObject2.guiTexture.enabled = false;			// 사용가능
				
				_hpPotionCountText2.enabled = true;	// 갯수 보여줌.
			}
			else
			{
				_potionCoolTimeBlindObject2.guiTexture.enabled = true;			// 사용불가능
				
				_hpPotionCountText2.enabled = false;	// 갯수 감춤.
			}
		}
		
		
		// 공격버튼 Anim
		if(_isTouchedAttackBtn)
		{
			// The texture pair comes from the same class entry that created the button.
			_attackBtnObject.guiTexture.texture = _attackBtnInfo[_selectedClassID].touchedTexture;
		}
		else
		{
			_attackBtnObject.guiTexture.texture = _attackBtnInfo[_selectedClassID].defaultTexture;
		}
	}
	
	/// <summary>
	/// Slot 0 passes 0 to SetMode_Attack, and OnCheckSkill2 passes 1, matching the slot numbers
	/// given to IsEnableSkillBtn. Combo is turned off for skills.
	/// </summary>
	bool OnCheckSkill(Vector2 touch)
	{
		CharacterWalk _scriptCharacterWalk = GetCharacterWalkScript();
		if(_scriptCharacterWalk.IsMode_Attack())					// 캐릭터가 공격중일 때는 리턴.
		{
			return false;											
		}
		
		if(IsBtnClicked(touch, _skillBtnObject))					// 스킬 버튼이 클릭되었으면 공격모드로 바뀜.
		{
			_scriptCharacterWalk.SetMode_Attack(true, 0);
			
			// 스킬때는 콤보공격 모드로안함.
			_scriptCharacterWalk.SetComboAttack(false);
			
			return true;
		}
		
		return false;
	}
	
	bool OnCheckSkill2(Vector2 touch)
	{
		if(_skillID2==-1)
		{
			return false;	// 2번째 스킬이 장착되지않았으면 리턴.
		}
		
		CharacterWalk _scriptCharacterWalk = GetCharacterWalkScript();
		if(_scriptCharacterWalk.IsMode_Attack())					// 캐릭터가 공격중일 때는 리턴.
		{
			return false;											
		}
		
		if(IsBtnClicked(touch, _skillBtnObject2))					// 스킬 버튼이 클릭되었으면 공격모드로 바뀜.
		{
			_scriptCharacterWalk.SetMode_Attack(true, 1);
			
			// 스킬때는 콤보공격 모드로안함.
			_scriptCharacterWalk.SetComboAttack(false);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns true for any hit on the button while the count is above zero, even when cooldown
	/// blocks use; a count of 0 returns false. On use, the player receives the potion's item UID,
	/// HP, MP and cooldown values. A nonzero partyHP also heals the fellow if one exists, and the
	/// shown count drops by one.
	/// </summary>
	bool OnCheckPotion(Vector2 touch)
	{
		// 포션 버튼이 클릭되엇으면..
		if(IsBtnClicked(touch, _hpPotionBtnObject))
		{
			if(_hpPotionCount<=0)
			{
				return false;	// 포션이 없으면
			}
			
			CharacterWalk _scriptCharacterWalk = GetCharacterWalkScript();
			if(!_scriptCharacterWalk.IsPotionCoolTime())
			{
				// 캐릭터에게 포션사용하라고 세팅.
				PotionHP _potionHP = _hpPotionBtnObject.transform.GetComponent("PotionHP") as PotionHP;
				_scriptCharacterWalk.SetPotionFilled(_potionHP.itemUID, _potionHP.hpAmount, _potionHP.mpAmount, _potionHP.coolTime);
				
				// 파티의 HP도 회복시킨다. (팔라딘의 경우만)
				if(_potionHP.partyHP!=0 && GetFellowObject()!=null)
				{
					// 파트너 객체를 찾는다.
					CharacterWalk _fellow = GetFellowScript();
					_fellow.SetHeal((int)_potionHP.partyHP);
				}
				
				// 포션카운트 갱신.
				_hpPotionCount--;
				_hpPotionCountText.text = _hpPotionCount.ToString();
			}
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// The second potion is used only as a party potion. If partyHP is zero, there is no fellow, or
	/// the fellow is dead, nothing is consumed, yet a hit with a positive count still returns true.
	/// On use, the player gets the potion values, the fellow is healed by partyHP and the count
	/// drops by one.
	/// </summary>
	bool OnCheckPotion2(Vector2 touch)
	{
		if(_hasSecondPotion==false)
		{
			return false;	// 두번째 포션이 없으면 리턴.
		}
		
		if(IsBtnClicked(touch, _hpPotionBtnObject2))
		{
			if(_hpPotionCount2<=0)
			{
				return false;	// 포션이 없으면
			}
			
			CharacterWalk _scriptCharacterWalk = GetCharacterWalkScript();
			if(!_scriptCharacterWalk.IsSecondPotionCoolTime())
			{
				PotionHP _potionHP = _hpPotionBtnObject2.transform.GetComponent("PotionHP") as PotionHP;
				
				// 파트너HP를 회복시키는 포션이고 파트너가 있을 때만 사용함.
				if(_potionHP.partyHP!=0 && GetFellowObject()!=null)
				{
					// 파트너가 죽어있으면 포션 사용못함.
					CharacterWalk _fellow = GetFellowScript();
					if(!_fellow.IsDead())
					{
						_scriptCharacterWalk.SetSecondPotionFilled(_potionHP.itemUID, _potionHP.hpAmount, _potionHP.mpAmount, _potionHP.coolTime);
						_fellow.SetHeal((int)_potionHP.partyHP);
						
						// 포션카운트 갱신.
						_hpPotionCount2--;
						_hpPotionCountText2.text = _hpPotionCount2.ToString();
					}
				}
			}
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Both fingers route their drags here. Any drag during an attack turns combo off, even away
	/// from the stick. Screen y is mapped to z, so dir is a ground-plane direction from the stick's
	/// rest point; it is used only when this finger started on the stick.
	/// </summary>
	void OnTouchMoved(Vector2 touch, bool stickBegan)
	{
		// 캐릭터가 공격중이면 일반공격 캔슬.
		CharacterWalk _scriptCharacterWalk = GetCharacterWalkScript();
		if(_scriptCharacterWalk.IsMode_Attack())
		{
			_scriptCharacterWalk.SetComboAttack(false);
		}
		
		float stickPosX = _stickInitX*Screen.width;
		float stickPosY = _stickInitY*Screen.height;
		Vector3 preTouchPos	= new Vector3(stickPosX, 0, stickPosY);							// 터치 시작위치
		Vector3 currTouchPos= new Vector3(touch.x, 0, touch.y);								// 현재 터치위치
		
		// 스틱위치와 이동위치간 거리
		float distance = Vector3.Distance(preTouchPos, currTouchPos);
		
		// 터치한 지점의 방향을 구함.
		Vector3 dir = currTouchPos - preTouchPos;											// 스틱위치로부터 현재 터치지점까지 방향 구함.
		// A touch exactly on the rest point leaves dir as zero, since Unity normalizes a near-zero
		// vector to zero.
		dir.Normalize();																	// 정규화.
		
		// 스틱을 터치함.
		if(stickBegan)
		{
			// 화면에 가상스틱 이미지 위치셋팅.
			SetVirtualStick(stickPosX, stickPosY, dir, distance);
			
			// 캐릭터가 살아있지 않으면 이하 내용 처리안됨.
			if(IsEnable_ControlPlayer())
			{
				// 튜토리얼 체크
				SetTutorialComplete((int)TutorialManager.eTutorialID.CHARACTER_MOVE);
				
				// 캐릭터 이동 제어.
				_scriptCharacterWalk.SetDirAndRun(dir);	// 방향셋팅.
			}
		}
	}
	
	/// <summary>
	/// Moves the knob toward the touch, limited to 30 pixels times the expand rate, then converts
	/// back to viewport fractions. At rate 2 on a 1000x600 screen, the rest point is (120, 120); a
	/// touch 100 pixels to the right is clamped to 60, which puts the knob at (180, 120), or (0.18,
	/// 0.2).
	/// </summary>
	void SetVirtualStick(float x, float y, Vector3 dir, float distance)
	{
		Vector2 stickCenter = new Vector2(x, y);											// 화면상 조이스틱 원래 베이스 위치
		Vector2 dir2d = new Vector2(dir.x, dir.z);											// 터치한 지점의 방향을 구함.
		dir2d.Normalize();
		
		// 움질일 수 있는 거리 제한.
		float maxDistance = 30*DBManager.instance.GetScreenPixelExpandRate();
		if(distance > maxDistance)			distance = maxDistance;
		stickCenter += dir2d * distance;												// 가상스틱 정중앙 위치
		
		float stickX = stickCenter.x / Screen.width;
		float stickY = stickCenter.y / Screen.height;
		_stickBtnObject.guiTexture.transform.position = new Vector3(stickX, stickY, 0);
	}
	
	
	/// <summary>
	/// The player can act only when it is not attacking, taking damage or dead. This gates the
	/// action buttons and steering, but the knob image still follows the finger.
	/// </summary>
	private bool IsEnable_ControlPlayer()
	{
		// 이동으로 컨트롤할 수 있는가?
		CharacterWalk _scriptCharacterWalk = GetCharacterWalkScript();
		if(!_scriptCharacterWalk.IsMode_Attack() && !_scriptCharacterWalk.IsMode_Damage() && !_scriptCharacterWalk.IsMode_Die())		// 공격이나 마법을 쓰는 중이 아닐 때만 조작이 가능함.
		{
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Finds the scene object by name once and caches its script; GameObject.Find returns null when
	/// no object has that name.
	/// </summary>
	GameScene GetGameScene()
	{
		if(_scriptGameScene==null)
		{
			_scriptGameScene = GameObject.Find("GameScene").GetComponent("GameScene") as GameScene;
		}
		
		return _scriptGameScene;
	}
	
	TownScene GetTownScene()
	{
		if(_scriptTownScene==null)
		{
			_scriptTownScene = GameObject.Find("TownScene").GetComponent("TownScene") as TownScene;
		}
		
		return _scriptTownScene;
	}
	
	/// <summary>
	/// Looks up the player's CharacterWalk from the current scene on every call instead of caching
	/// it. Returns null when _mode is neither 0 nor 1.
	/// </summary>
	CharacterWalk GetCharacterWalkScript()
	{
		CharacterWalk _scriptCharacterWalk = null;
		if(_mode==0)
		{
			GameScene gameScene = GetGameScene();
			_scriptCharacterWalk = gameScene.playerObject.GetComponent("CharacterWalk") as CharacterWalk;
		}
		else if(_mode==1)
		{
			TownScene townScene = GetTownScene();
			_scriptCharacterWalk = townScene.playerObject.GetComponent("CharacterWalk") as CharacterWalk;
		}
		return _scriptCharacterWalk;
	}
	
	CharacterBase GetCharacterBaseScript()
	{
		CharacterBase _scriptCharacterBase = null;
		if(_mode==0)
		{
			GameScene gameScene = GetGameScene();
			_scriptCharacterBase = gameScene.playerObject.GetComponent("CharacterBase") as CharacterBase;
		}
		else if(_mode==1)
		{
			TownScene townScene = GetTownScene();
			_scriptCharacterBase = townScene.playerObject.GetComponent("CharacterBase") as CharacterBase;
		}
		return _scriptCharacterBase;
	}
	
	/// <summary>
	/// Returns the scene's fellowObject; the potion checks test it for null before they call
	/// GetFellowScript.
	/// </summary>
	GameObject GetFellowObject()
	{
		if(_mode==0)
		{
			GameScene gameScene = GetGameScene();
			return gameScene.fellowObject;
		}
		else if(_mode==1)
		{
			TownScene townScene = GetTownScene();
			return townScene.fellowObject;
		}
		return null;
	}
	
	CharacterWalk GetFellowScript()
	{
		CharacterWalk _scriptCharacterWalk = null;
		if(_mode==0)
		{
			GameScene gameScene = GetGameScene();
			_scriptCharacterWalk = gameScene.fellowObject.GetComponent("CharacterWalk") as CharacterWalk;
		}
		else if(_mode==1)
		{
			TownScene townScene = GetTownScene();
			_scriptCharacterWalk = townScene.fellowObject.GetComponent("CharacterWalk") as CharacterWalk;
		}
		return _scriptCharacterWalk;
	}
	
	/// <summary>
	/// Linear search that returns the prefab of the first entry matching both class and skill ID,
	/// or null when none matches.
	/// </summary>
	GameObject SearchSkillBtnPrefab(int classID, int skillID)
	{
		for(int i = 0; i < _skillBtn.Length; i++)
		{
			if(_skillBtn[i].classID == classID)
			{
				if(_skillBtn[i].skillID == skillID)
				{
					// 찾음.
					return _skillBtn[i].btnPrefab;
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Marks a tutorial step done through the TutorialManager on this same GameObject.
	/// </summary>
	void SetTutorialComplete(int toturial_id)
	{
		// 튜토리얼 체크.
		TutorialManager _script = transform.GetComponent("TutorialManager") as TutorialManager;
		_script.SetTutorialComplete(toturial_id);
	}
	
	/// <summary>
	/// Builds the first potion button at (0.9, 0.4) from the prefab indexed by the equipped potion
	/// ID, with its overlay at z 3.0. It reads the number label from the child named count and
	/// hands the potion's item UID to the player. This slot has no empty case, so the equipped ID
	/// must be a valid index.
	/// </summary>
	void CreatePotionObject(float pixelExpand)
	{
		int equipedPotionID = DBManager.instance.GetEquipedPotionID();
		_hpPotionBtnObject = (GameObject)Instantiate(_hpPotionBtnPrefabs[equipedPotionID], new Vector3(0.9f, 0.4f, 0.0f), Quaternion.identity);
		_hpPotionBtnObject.guiTexture.pixelInset = new Rect(_hpPotionBtnObject.guiTexture.pixelInset.x*pixelExpand, 
															_hpPotionBtnObject.guiTexture.pixelInset.y*pixelExpand,
															_hpPotionBtnObject.guiTexture.pixelInset.width*pixelExpand,
															_hpPotionBtnObject.guiTexture.pixelInset.height*pixelExpand);
		_hpPotionCountText = _hpPotionBtnObject.transform.FindChild("count").guiText;
			
		// Potion coolTime blind
		_potionCoolTimeBlindObject = (GameObject)Instantiate(_potionCoolTimeBlindPrefab, new Vector3(0.9f, 0.4f, 3.0f), Quaternion.identity);
		_potionCoolTimeBlindObject.guiTexture.pixelInset = new Rect(_potionCoolTimeBlindObject.guiTexture.pixelInset.x*pixelExpand, 
																 	_potionCoolTimeBlindObject.guiTexture.pixelInset.y*pixelExpand,
																 	_potionCoolTimeBlindObject.guiTexture.pixelInset.width*pixelExpand,
																 	_potionCoolTimeBlindObject.guiTexture.pixelInset.height*pixelExpand);
		
		
		_hpPotionCount = DBManager.instance.GetEquipedPotionCount();
		_hpPotionBtnObject.transform.FindChild("count").guiText.text = _hpPotionCount.ToString();
		
		// 캐릭터와 swap할 아이템 UID설정.
		CharacterWalk _scriptCharacterWalk = GetCharacterWalkScript();
		PotionHP _potionHP = _hpPotionBtnObject.transform.GetComponent("PotionHP") as PotionHP;
		_scriptCharacterWalk.SetEquipedPotionUID(_potionHP.itemUID);
	}
	
	/// <summary>
	/// Works like CreatePotionObject at (0.9, 0.6), but a potion ID of -1 creates nothing and
	/// leaves _hasSecondPotion false. The flag is set only after the button, overlay and count are
	/// ready.
	/// </summary>
	void CreateSecondPotionObject(float pixelExpand)
	{
		int equipedPotionID = DBManager.instance.GetSecondEquipedPotionID();
		if(equipedPotionID!=-1)
		{
			_hpPotionBtnObject2 = (GameObject)Instantiate(_hpPotionBtnPrefabs[equipedPotionID], new Vector3(0.9f, 0.6f, 0.0f), Quaternion.identity);
			_hpPotionBtnObject2.guiTexture.pixelInset = new Rect(_hpPotionBtnObject2.guiTexture.pixelInset.x*pixelExpand, 
																_hpPotionBtnObject2.guiTexture.pixelInset.y*pixelExpand,
																_hpPotionBtnObject2.guiTexture.pixelInset.width*pixelExpand,
																_hpPotionBtnObject2.guiTexture.pixelInset.height*pixelExpand);
			_hpPotionCountText2 = _hpPotionBtnObject2.transform.FindChild("count").guiText;
			
			// Potion coolTime blind
			_potionCoolTimeBlindObject2 = (GameObject)Instantiate(_potionCoolTimeBlindPrefab, new Vector3(0.9f, 0.6f, 3.0f), Quaternion.identity);
			_potionCoolTimeBlindObject2.guiTexture.pixelInset = new Rect(_potionCoolTimeBlindObject2.guiTexture.pixelInset.x*pixelExpand, 
																 	_potionCoolTimeBlindObject2.guiTexture.pixelInset.y*pixelExpand,
																 	_potionCoolTimeBlindObject2.guiTexture.pixelInset.width*pixelExpand,
																 	_potionCoolTimeBlindObject2.guiTexture.pixelInset.height*pixelExpand);
			
			
			_hpPotionCount2 = DBManager.instance.GetSecondEquipedPotionCount();
			_hpPotionBtnObject2.transform.FindChild("count").guiText.text = _hpPotionCount2.ToString();
			_hasSecondPotion = true;
			
			// 캐릭터와 swap할 아이템 UID설정.
			CharacterWalk _scriptCharacterWalk = GetCharacterWalkScript();
			PotionHP _potionHP = _hpPotionBtnObject2.transform.GetComponent("PotionHP") as PotionHP;
			_scriptCharacterWalk.SetSecondEquipedPotionUID(_potionHP.itemUID);
		}
	}
}
