/*
 * Shows an auction search panel with two text inputs, one for the seller and one for the item
 * name. Open shows the panel background, the close and search buttons, the two input backgrounds
 * and the localized labels, then turns input on. While input is on, OnGUI draws both fields each
 * frame and copies their text into the public statics _seller and _itemName. Close hides the same
 * elements and stops the fields. Open does not reset the edit strings, so text from an earlier
 * search is still there when the panel reopens.
 */
using UnityEngine;

public class AuctionSearchWindow : MonoBehaviour {

	public static string _seller = string.Empty;
	public static string _itemName = string.Empty;

	private string stringToEdit_itemName = string.Empty;

	private string stringToEdit_seller = string.Empty;

	private bool _enableInput = false;
	public GUIStyle _myInputStyle_itemName;
	public Vector3 _inputPos_itemName;
	public Rect _inputBox_itemName;
	public int _inputStringCount_itemName;

	public GUIStyle _myInputStyle_seller;
	public Vector3 _inputPos_seller;
	public Rect _inputBox_seller;
	public int _inputStringCount_seller;
	
	float _pixelExpand;
	
	public Font _fontBigSize;

	// Use this for initialization
	void Start () {
		// The scale factor is read once here. OnGUI multiplies the box offsets and sizes by it,
		// while the anchors stay fractions of the screen size.
		_pixelExpand = DBManager.instance.GetScreenPixelExpandRate();
		
		// The larger font is used only when the expand rate equals exactly one of the two
		// DBManager levels, and it applies to both fields.
		if(DBManager.instance.pixelExpandLvl3 == _pixelExpand || DBManager.instance.pixelExpandLvl4 == _pixelExpand){
			_myInputStyle_itemName.font = _fontBigSize;
			_myInputStyle_seller.font = _fontBigSize;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// The seller field is drawn before the item-name field, and each one's text is copied into its
	/// static on the same pass.
	/// </summary>
	void OnGUI(){
		if(_enableInput){

			// For example, with _inputPos_seller.y 0.25, a height of 640, _inputBox_seller.y 8 and
			// an expand rate of 1.5, posY is 160 + 12 = 172.
			float posX = _inputPos_seller.x * Screen.width + _inputBox_seller.x * _pixelExpand;
			float posY = _inputPos_seller.y * Screen.height + _inputBox_seller.y * _pixelExpand;
			float width = _inputBox_seller.width * _pixelExpand;
			float height = _inputBox_seller.height * _pixelExpand;

			stringToEdit_seller = GUI.TextField(new Rect(posX, posY, width, height), stringToEdit_seller, _inputStringCount_seller, _myInputStyle_seller);
			_seller = stringToEdit_seller;

			posX = _inputPos_itemName.x * Screen.width + _inputBox_itemName.x * _pixelExpand;
			posY = _inputPos_itemName.y * Screen.height + _inputBox_itemName.y * _pixelExpand;
			width = _inputBox_itemName.width * _pixelExpand;
			height = _inputBox_itemName.height * _pixelExpand;
			
			stringToEdit_itemName = GUI.TextField(new Rect(posX, posY, width, height), stringToEdit_itemName, _inputStringCount_itemName, _myInputStyle_itemName);
			_itemName = stringToEdit_itemName;
		}
	}

	public void Open(){
		_enableInput = true;

		transform.guiTexture.enabled = true;
		MyGUIBtn myGUIBtn = null;

		transform.FindChild("btn_close").guiTexture.enabled = true;
		myGUIBtn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(true);
		transform.FindChild("btn_search").guiTexture.enabled = true;
		myGUIBtn = transform.FindChild("btn_search").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(true);

		transform.FindChild("STATIC_Input0").guiTexture.enabled = true;
		transform.FindChild("STATIC_Input1").guiTexture.enabled = true;

		transform.FindChild("GT_STATIC_ItmeName").guiText.enabled = true;
		transform.FindChild("GT_STATIC_ItmeName").guiText.text = Localization.WRD_AUCTION_ITEM_NAME();
		transform.FindChild("GT_STATIC_Seller").guiText.enabled = true;
		transform.FindChild("GT_STATIC_Seller").guiText.text = Localization.WRD_AUCTION_SELLER();
	}

	public void Close(){
		// Cleared first so OnGUI stops drawing both fields. _seller and _itemName keep their last
		// values after closing.
		_enableInput = false;

		transform.guiTexture.enabled = false;
		MyGUIBtn myGUIBtn = null;
		transform.FindChild("btn_close").guiTexture.enabled = false;
		myGUIBtn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(false);
		
		transform.FindChild("btn_search").guiTexture.enabled = false;
		myGUIBtn = transform.FindChild("btn_search").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(false);
		
		transform.FindChild("STATIC_Input0").guiTexture.enabled = false;
		transform.FindChild("STATIC_Input1").guiTexture.enabled = false;

		transform.FindChild("GT_STATIC_ItmeName").guiText.enabled = false;
		transform.FindChild("GT_STATIC_Seller").guiText.enabled = false;
	}
}
