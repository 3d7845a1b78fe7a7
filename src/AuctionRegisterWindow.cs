/*
 * Shows a panel for putting one owned item up for auction with a typed buy-now price. Open finds
 * the item in DBManager.instance.MyOwnedItemList by owned UID, shows and enables the child GUI
 * elements, fills the labels from the item table that Awake fetched, and checks the duration
 * button whose index is 0. While input is on, OnGUI draws a text field every frame and copies its
 * text into the public static _price, next to the static _ownedUID and _itemName that Open sets.
 * Close hides the same children and stops the field. Every item lookup scans the table for a
 * matching UniqueID.
 */
using UnityEngine;
using System.Collections;

public class AuctionRegisterWindow : MonoBehaviour {

	ItemInfo _itemInfoScript;

	public static int _ownedUID;
	public static string _itemName;
	/// <summary>
	/// Holds the price field's raw text. OnGUI overwrites it on every pass while input is on, and
	/// Close leaves the last typed value in place.
	/// </summary>
	public static string _price = "0";

	private string stringToEdit = "0";
	private bool _enableInput = false;
	public GUIStyle _myInputStyle;
	public Vector3 _inputPos;
	public Rect _inputBox;
	/// <summary>
	/// Passed to GUI.TextField as the maximum number of characters the price field accepts.
	/// </summary>
	public int _inputStringCount;
	
	float _pixelExpand;

	public Font _fontBigSize;

	/// <summary>
	/// Holds the four duration buttons that SetSelectBtn works over. It is empty until Open fills
	/// it, so SetSelectBtn does nothing before then.
	/// </summary>
	ArrayList _selectButtonList = new ArrayList();

	void Awake(){
		// Must run before Open, because every Find* helper reads _itemInfoScript._itemInfo.
		_itemInfoScript = DBManager.GetItemInfoTable();
	}

	// Use this for initialization
	void Start () {
		_pixelExpand = DBManager.instance.GetScreenPixelExpandRate();

		// The larger font is used only when the screen's expand rate equals exactly one of the two
		// DBManager levels.
		if(DBManager.instance.pixelExpandLvl3 == _pixelExpand || DBManager.instance.pixelExpandLvl4 == _pixelExpand){
			_myInputStyle.font = _fontBigSize;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI(){
		if(_enableInput){
			// The anchor is a fraction of the screen, and the box offset is scaled in pixels. For
			// example, with _inputPos.x 0.5, a width of 800, _inputBox.x 10 and an expand rate of
			// 2, posX is 400 + 20 = 420.
			float posX = _inputPos.x * Screen.width + _inputBox.x * _pixelExpand;
			float posY = _inputPos.y * Screen.height + _inputBox.y * _pixelExpand;
			float width = _inputBox.width * _pixelExpand;
			float height = _inputBox.height * _pixelExpand;

			stringToEdit = GUI.TextField(new Rect(posX, posY, width, height), stringToEdit, _inputStringCount, _myInputStyle);
			
			_price = stringToEdit;
		}
	}
	
	public void Open(string itemName, int ownedUID, int itemUID){

		// Input is switched on and the statics are set before the inventory check; the early
		// return below switches the price field off again.
		_enableInput = true;
		stringToEdit = "0";

		_ownedUID = ownedUID;
		_itemName = itemName;
		
		// Clearing here keeps repeated opens from adding the same buttons to the list twice.
		_selectButtonList.Clear();

		//아이템이 인벤토리에 존재하는지 검색
		int index = GetOwnedItemIndex(ownedUID);
		if(index == -1){
			_enableInput = false;
			return;
		}
		OwnedItemInfo ownedItemInfo = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[index];

		transform.guiTexture.enabled = true;

		transform.FindChild("btn_confirm").guiTexture.enabled = true;
		MyGUIBtn myGUIBtn = transform.FindChild("btn_confirm").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(true);
		
		transform.FindChild("btn_d1").guiTexture.enabled = true;
		myGUIBtn = transform.FindChild("btn_d1").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(true);
		_selectButtonList.Add(transform.FindChild("btn_d1"));
		transform.FindChild("btn_d10").guiTexture.enabled = true;
		myGUIBtn = transform.FindChild("btn_d10").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(true);
		_selectButtonList.Add(transform.FindChild("btn_d10"));
		transform.FindChild("btn_d20").guiTexture.enabled = true;
		myGUIBtn = transform.FindChild("btn_d20").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(true);
		_selectButtonList.Add(transform.FindChild("btn_d20"));
		transform.FindChild("btn_d30").guiTexture.enabled = true;
		myGUIBtn = transform.FindChild("btn_d30").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(true);
		_selectButtonList.Add(transform.FindChild("btn_d30"));
		
		transform.FindChild("btn_close").guiTexture.enabled = true;
		myGUIBtn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(true);
		
		transform.FindChild("icon").guiTexture.enabled = true;
		// Uses the catalog itemUID stored on the owned entry, not the itemUID parameter.
		transform.FindChild("icon").guiTexture.texture = FindItemTexture(ownedItemInfo.itemUID);
		
		transform.FindChild("GT_ItemName").guiText.enabled = true;
		transform.FindChild("GT_ItemName").guiText.text = itemName;

		transform.FindChild("GT_Level").guiText.enabled = true;
		// If the item is not in the table, both helpers return null, and C# concatenation turns
		// each into an empty string, leaving only the two tabs.
		transform.FindChild("GT_Level").guiText.text = FindItemLevel(ownedItemInfo.itemUID) + "\t\t" + FindItemGrade(ownedItemInfo.itemUID);
		
		transform.FindChild("GT_Option1").guiText.enabled = true;
		transform.FindChild("GT_Option1").guiText.text = FindItemOption(ownedItemInfo.itemUID, ownedItemInfo.enchantLevel);

		transform.FindChild("GT_Option2").guiText.enabled = true;
		transform.FindChild("GT_Option2").guiText.text = FindItemStat(ownedItemInfo.itemUID);

		transform.FindChild("STATIC_PriceInput").guiTexture.enabled = true;
		
		transform.FindChild("GT_STATIC_EndDate").guiText.enabled = true;
		transform.FindChild("GT_STATIC_EndDate").guiText.text = Localization.WRD_AUCTION_END_DATE();
		transform.FindChild("GT_STATIC_Price").guiText.enabled = true;
		transform.FindChild("GT_STATIC_Price").guiText.text = Localization.WRD_AUCTION_BUY_NOW_PRICE();

		// Checks the duration button whose _btnIndex is 0. If none of the four has index 0, all of
		// them end up unchecked.
		SetSelectBtn(0);
	}
	
	public void Close(){

		// Cleared first so OnGUI stops drawing the price field on the next pass.
		_enableInput = false;

		transform.guiTexture.enabled = false;
		
		transform.FindChild("btn_confirm").guiTexture.enabled = false;
		MyGUIBtn myGUIBtn = transform.FindChild("btn_confirm").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(false);
		transform.FindChild("btn_d1").guiTexture.enabled = false;
		myGUIBtn = transform.FindChild("btn_d1").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(false);
		transform.FindChild("btn_d10").guiTexture.enabled = false;
		myGUIBtn = transform.FindChild("btn_d10").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(false);
		transform.FindChild("btn_d20").guiTexture.enabled = false;
		myGUIBtn = transform.FindChild("btn_d20").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(false);
		transform.FindChild("btn_d30").guiTexture.enabled = false;
		myGUIBtn = transform.FindChild("btn_d30").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(false);
		transform.FindChild("btn_close").guiTexture.enabled = false;
		myGUIBtn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(false);
		
		transform.FindChild("icon").guiTexture.enabled = false;

		transform.FindChild("GT_ItemName").guiText.enabled = false;
		transform.FindChild("GT_Level").guiText.enabled = false;
		transform.FindChild("GT_Option1").guiText.enabled = false;
		transform.FindChild("GT_Option2").guiText.enabled = false;
		
		transform.FindChild("STATIC_PriceInput").guiTexture.enabled = false;
		transform.FindChild("GT_STATIC_EndDate").guiText.enabled = false;
		transform.FindChild("GT_STATIC_Price").guiText.enabled = false;
	}


	/// <summary>
	/// Reads _btnIndex from the named child's MyGUIBtn, so it works for any child, not only the
	/// duration buttons.
	/// </summary>
	public int GetSelectedButtonIndex(string buttonName){
		MyGUIBtn myGUIBtn = transform.FindChild(buttonName).transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		return myGUIBtn._btnIndex;
	}

	/// <summary>
	/// Keeps exactly the buttons whose _btnIndex equals selectedIndex checked and unchecks every
	/// other listed button.
	/// </summary>
	public void SetSelectBtn(int selectedIndex){
		for(int i=0;i<_selectButtonList.Count;i++){
			MyGUIBtn myGUIBtn = (_selectButtonList[i] as Transform).GetComponent("MyGUIBtn") as MyGUIBtn;
			if(myGUIBtn._btnIndex == selectedIndex){
				myGUIBtn.SetCheckedButton(true);
			}else{
				myGUIBtn.SetCheckedButton(false);
			}
		}
	}

	
	/// <summary>
	/// Returns the position of the first entry whose uID matches, or -1 if there is none. Open
	/// treats -1 as the item no longer being owned.
	/// </summary>
	int GetOwnedItemIndex(int ownedUID){
		for(int i=0;i<DBManager.instance.MyOwnedItemList.Count;i++){
			OwnedItemInfo ownedItemInfo = (OwnedItemInfo)DBManager.instance.MyOwnedItemList[i];
			if(ownedItemInfo.uID == ownedUID){
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Adds the enchant bonus only when the base attack is positive, so an item with no attack
	/// stays at 0 whatever its enchant level.
	/// </summary>
	float CalcAttack(float attack, int enchantLevel)	{
		if (attack > 0){
			attack += DBManager.instance.GetEnchantAttack(enchantLevel);
		}
		return attack;
	}
	

	/// <summary>
	/// Works like CalcAttack, for defense: a zero or negative base is returned unchanged.
	/// </summary>
	float CalcDefense(float defense, int enchantLevel){
		if (defense > 0){
			defense += DBManager.instance.GetEnchantDefense(enchantLevel);
		}
		return defense;
	}
	
	
	Texture2D FindItemTexture(int itemUID){		
		// A UID of 0 returns null without scanning. An unmatched UID also returns null, which
		// leaves the icon texture empty.
		if(itemUID == 0){
			return null;
		}

		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++){
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID){
				return _itemInfoScript._itemInfo[i].texture;
			}
		}
		return null;
	}

	float FindItemAttack(int itemUID){
		if(itemUID == 0){
			return 0;
		}

		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++){
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID){
				return _itemInfoScript._itemInfo[i].attack;
			}
		}
		return 0;
	}

	float FindItemDefense(int itemUID){
		if(itemUID == 0){
			return 0;
		}

		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++){
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID){
				return _itemInfoScript._itemInfo[i].defense;
			}
		}
		return 0;
	}
	
	string FindItemLevel(int itemUID){
		if(itemUID == 0){
			return null;
		}

		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++){
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID){
				// Produces text such as the localized level word followed by ":5".
				return Localization.WRD_LEVEL()  + ":" + _itemInfoScript._itemInfo[i].level;
			}
		}
		return null;
	}
	
	string FindItemGrade(int itemUID){
		if(itemUID == 0){
			return null;
		}
		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++){
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID){
				return _itemInfoScript.GetItemGradeName(i);
			}
		}
		return null;
	}
	
	/// <summary>
	/// For weapons, builds the text from whichever of attack and defense has a positive base, each
	/// with its enchant bonus added. For example, base attack 10 with a bonus of 3 gives the attack
	/// word, then " 13 ". A weapon with neither stat returns an empty string rather than null.
	/// </summary>
	string FindItemOption(int itemUID, int enchantLevel){
		if(itemUID == 0){
			return null;
		}

		string itemOption = string.Empty;
		
		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++){
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID){
				if(_itemInfoScript._itemInfo[i].itemType == (int)ITEM.ITEMTYPE.WEAPON){
					if(_itemInfoScript._itemInfo[i].attack > 0){
						float attack = _itemInfoScript._itemInfo[i].attack + DBManager.instance.GetEnchantAttack(enchantLevel);
						itemOption += Localization.WRD_ATTACKPOWER() + " " + attack + " ";
					}
					
					if(_itemInfoScript._itemInfo[i].defense > 0){
						float defense = _itemInfoScript._itemInfo[i].defense + DBManager.instance.GetEnchantDefense(enchantLevel);
						itemOption += Localization.WRD_DEFENSE() + " " + defense + " ";
					}
					return itemOption;
				}else{
					// Items that are not weapons take their option text from the item table, with
					// no enchant bonus applied here.
					return _itemInfoScript.GetItemOption(i);
				}
			}
		}
		return null;
	}
	
	string FindItemStat(int itemUID){
		if(itemUID == 0){
			return null;
		}

		for(int i=0;i<_itemInfoScript._itemInfo.Length;i++){
			if(_itemInfoScript._itemInfo[i].UniqueID == itemUID){
				// Shows option2 as its plain ToString form, with no label added.
				return _itemInfoScript._itemInfo[i].option2.ToString();
			}
		}
		return null;
	}
}
