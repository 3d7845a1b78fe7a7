/*
 * Builds the character model shown for a selected slot and answers lookups against the item,
 * costume and skill tables that Awake caches from DBManager and named scene objects.
 * SetDisplayCharacter destroys the previous model, instantiates either a costume body prefab or
 * the class prefab for the slot's gender, and dresses it in costume or equipment plus any head
 * costume. It then turns the model toward the camera and strips its walking, HP bar and shadow
 * parts. Item lookups scan the table by UniqueID and treat UID 0 as no item. Window open and close
 * calls go through SetOnlyMsgToPopupWindow, which toggles a dark background and records whether a
 * popup is up.
 */
using LitJson;
using UnityEngine;

public class SceneRoot : MonoBehaviour {
    [HideInInspector]
    public	bool		_windowJustClosed = false;
    /// <summary>
    /// Within this class only OptionWindowOpen sets a non-empty name; main menu opens and every
    /// close reset it to empty.
    /// </summary>
    public	string		_popupWindowName = string.Empty;

    /// <summary>
    /// The single displayed model; each SetDisplayCharacter call destroys it before building the
    /// next one.
    /// </summary>
    private	GameObject	_classObject  = null;
    private	bool	_popupWindow = false;

    private	CostumeInfo _costumeInfoScript;
    private	SkillList	_scriptSkillList;

    [HideInInspector]
    public	ItemInfo	_itemInfoScript = null;		 // 아이템 DB
    [HideInInspector]
    public	TopInfoBar	_topInfoScript = null;

	void Awake() {
		_itemInfoScript = DBManager.GetItemInfoTable();


		// 코스튬 DB
		_costumeInfoScript = GameObject.Find("CostumeInfo").GetComponent("CostumeInfo") as CostumeInfo;
		// Skill DB
		_scriptSkillList = GameObject.Find("SkillList").GetComponent("SkillList") as SkillList;
		// Mobage 연동(내가 가진 아이템 정보 등)
		_topInfoScript = gameObject.GetComponent("TopInfoBar") as TopInfoBar;
	}

	void Start() {
	}

	void Update() {
	}

	// 캐릭터 표시
	public void SetDisplayCharacter(int classID, int selectedIndex, bool costumeView, GameObject custumePrefab = null){

		// 기존 추가된 캐릭터 제거
		Destroy(_classObject);

		// 초기 위치는 (0,0,0)에서..
		Vector3 pos = new Vector3(0, 0, 0);

		// With no prefab passed, the slot's costume body UID picks one; a miss returns null, which
		// sends the code down the class prefab branch.
		if(custumePrefab == null){
			int uID = DBManager.instance.GetCostumeBodyUID(selectedIndex);
			custumePrefab = GetCostumePrefab(uID, classID);
		}

		// 몸통 세팅
		if(costumeView && (custumePrefab != null)){
			_classObject = Instantiate(custumePrefab, pos, Quaternion.identity) as GameObject;
			// 장비 적용
			CharacterBase _charBase = _classObject.GetComponent("CharacterBase") as CharacterBase;
            _charBase.SetCostume(selectedIndex);
		}else{

			// 성별 정보 가지고 오기.
			int gender = DBManager.instance.GetGender(selectedIndex);

			// 클래스 프리팹 가지고 오기.
			GameObject classPrefab = GetClassPrefab(classID, gender);
			// Returning here skips the head costume, rotation and component removal below.
			if(classPrefab == null)
				return;

			// 클래스 추가	
			_classObject = Instantiate(classPrefab, pos, Quaternion.identity) as GameObject;
			// 장비 적용
			CharacterBase _charBase = _classObject.GetComponent("CharacterBase") as CharacterBase;
			_charBase.SetEquipment(selectedIndex);
		}


		// 코스튬 헤드 적용.
		int uIDHead = DBManager.instance.GetCostumeHeadUID(selectedIndex);
		// Applied on both branches, looked up with the same classID as the body.
		GameObject prefabHead = GetCostumePrefab(uIDHead, classID);
		if(prefabHead != null) {
			CharacterBase _charBase = _classObject.GetComponent("CharacterBase") as CharacterBase;
			_charBase.SetCostumeHead(prefabHead);
		}

		// 캐릭터가 카메라를 향하도록...
		Vector3 dir = new Vector3(0f, 0f, -1f);
		// LookRotation toward -Z faces the camera; multiplying on the right applies the -90 degree
		// X tilt in the model's own frame first.
		Quaternion rot = Quaternion.LookRotation(dir);
		rot *= Quaternion.Euler(-90f, 0f, 0f);

		_classObject.transform.rotation = rot;

		// 캐릭터 숨기기용이라서, 일단 HPBar는 안쓰도록 삭제.
		CharacterWalk characterWalk = _classObject.transform.GetComponent("CharacterWalk") as CharacterWalk;
		// Removing walking and HP bar components leaves the model as a static display.
		Destroy(characterWalk);
		PlayerHPBar hpBar = _classObject.transform.GetComponent("PlayerHPBar") as PlayerHPBar;
		Destroy(hpBar);

        // 쉐도우 제거 - 요구사항 : 캐릭터 최초 생성 시 발에 그림자 보이지 않도록
        Destroy(_classObject.transform.FindChild("Shadow").gameObject);
	}

	public GameObject GetClassObject(){ return _classObject; }


	// Costume ID로 프리팹 가지고 오기
	public GameObject GetCostumePrefab(int uID, int classID){

		// Linear scan where the first entry matching both classID and uID wins, so one uID can map
		// to different prefabs per class.
		for (int i = 0; i < _costumeInfoScript._costumeInfo.Length; i++) {
			if(_costumeInfoScript._costumeInfo[i].classID == classID ){
				if(_costumeInfoScript._costumeInfo[i].uID == uID)
					return _costumeInfoScript._costumeInfo[i].prefab;
			}
		}

		return null;
	}

	// ClassInfo 가지고 오기...
	GameObject GetClassPrefab(int classID, int gender){

		// ClassInfo is found by name on every call rather than cached in Awake like the other
		// tables.
		ClassInfo _scriptClassInfo = GameObject.Find("ClassInfo").GetComponent("ClassInfo") as ClassInfo;
		return _scriptClassInfo.GetClassPrefab(classID, gender);
	}

	public Texture2D GetSkillIconTexture(int classID, int skillID){

		for (int i = 0; i < _scriptSkillList.skillInfo.Length; i++) {
			if(_scriptSkillList.skillInfo[i].classID == classID ){
				if(_scriptSkillList.skillInfo[i].prefabIndex == skillID)
					return _scriptSkillList.skillInfo[i].iconTexture;
			}
		}

		return null;
	}

	public	ITEM GetItemInfo(int itemUID){
		// UID 0 means no item, so null comes back without scanning.
		if(itemUID == 0)
			return null;
		
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; i++) {
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID)
				return _itemInfoScript._itemInfo[i];
		}

		return null;
	}

    //UAV : 모은 아이템 정보 찾아보는거..
    // 코스튬인지 여부..
    public bool IsCostume(int itemUID){
		if(itemUID == 0)
			return false;
		
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; i++) {
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID){
				// Type 3 is compared as a raw number; ITEMTYPE has no member with that value.
				if(_itemInfoScript._itemInfo[i].itemType == 3)		// 코스튬이면
					return true;
				else
					return false;
			}
		}

		return false;
	}

    // 물약인지 여부..
    public bool IsPotion(int itemUID){
		if(itemUID == 0)
			return false;
		
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; i++) {
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID){
				if(_itemInfoScript._itemInfo[i].itemType == (int)ITEM.ITEMTYPE.POTION)		// 소모품이면
					return true;
				else
					return false;
			}
		}

		return false;
	}

    // 아이템 강화 가능 여부( BP 350 밖에 값이 없어서... )
    public bool IsUpgradeEnable(int itemUID){
		if(itemUID == 0)
			return false;
		
		for (int i = 0; i < _itemInfoScript._itemInfo.Length; i++) {
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID){
				// The first entry with a matching UniqueID decides, so later duplicates are never
				// read.
				return _itemInfoScript._itemInfo[i].upgrade;
			}
		}

		return false;
	}


	// MainMenuWindow Open
	public void MainMenuWindowOpen(){
		GameObject _window = GameObject.Find("MainMenuWindow");
		MainMenuWindow _script = _window.GetComponent("MainMenuWindow") as MainMenuWindow;
		_script.Open();

        // Passing no window name leaves _popupWindowName empty for the main menu.
        SetOnlyMsgToPopupWindow(true);		// only Message to popup window
	}

	// MainMenuWindow Close
	public void MainMenuWindowClose(){
		GameObject _window = GameObject.Find("MainMenuWindow");
		MainMenuWindow _script = _window.GetComponent("MainMenuWindow") as MainMenuWindow;
		_script.Close();
		SetOnlyMsgToPopupWindow(false);
	}

	// OptionWindow Open
	public void OptionWindowOpen(){
		GameObject _window = GameObject.Find("OptionWindow");
		OptionWindow _script = _window.GetComponent("OptionWindow") as OptionWindow;
		_script.Open();

		SetOnlyMsgToPopupWindow(true, "OptionWindow");		// only Message to popup window
	}

	// OptionWindow Close
	public void OptionWindowClose(){
		GameObject _window = GameObject.Find("OptionWindow");
		OptionWindow _script = _window.GetComponent("OptionWindow") as OptionWindow;
		_script.Close();
		SetOnlyMsgToPopupWindow(false);
	}


	/// <summary>
	/// True on open, false on close; a false call also raises _windowJustClosed, which this class
	/// only ever sets.
	/// </summary>
	public	void	SetOnlyMsgToPopupWindow(bool flag, string winName = ""){
		if(!flag)
			_windowJustClosed = true;		// popup closed!!
		
		GameObject _guiObj = GameObject.Find("popup_black_bg");
		// The background named popup_black_bg is shown while a popup is open and hidden when it
		// closes.
		_guiObj.guiTexture.enabled = flag;

		_popupWindow = flag;	// popup open으로 바꾸자.
		_popupWindowName = winName;
	}

	// Popup Window 여부.
	public	bool	IsPopupWindow(){
		// Reflects the last SetOnlyMsgToPopupWindow call, whichever window made it.
		return	_popupWindow;
	}
}
