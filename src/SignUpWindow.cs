/*
 * Shows a sign-up panel with an ID field, two masked password fields drawn through immediate-mode
 * GUI, and four child buttons. Open and Close toggle the panel texture, the buttons and whether
 * OnGUI draws the fields at all; Close also wipes every entered string. The field text is copied
 * each frame into static strings so other code can read the entered ID and passwords.
 * SetCheckedButton toggles a check state, which is shown on btn_check and read through GetChecked.
 */
using UnityEngine;

public class SignUpWindow : MonoBehaviour
{
	/// <summary>
	/// Close does not reset _checked, so the check state survives reopening the panel.
	/// </summary>
	bool _enableInput = false, _checked = false;
	/// <summary>
	/// Scale factor from DBManager, applied to every pixel offset and size in OnGUI.
	/// </summary>
	float _pixelExpand;
	
	public GUIStyle _myInputStyle_id;
	/// <summary>
	/// x and y are fractions of the screen size; the matching Rect holds pixel offsets and a size,
	/// both scaled by _pixelExpand.
	/// </summary>
	public Vector3 _inputPos_id;
	public Rect _inputBox_id;
	public int _inputStringCount_id;
	
	public GUIStyle _myInputStyle_pwd;
	public Vector3 _inputPos_pwd;
	public Rect _inputBox_pwd;
	public int _inputStringCount_pwd;
	
	public Vector3 _inputPos_pwd2;
	public Rect _inputBox_pwd2;
	
	public Font _fontBigSize;
	
	private string stringToEdit_id = string.Empty;
	private string stringToEdit_pwd = string.Empty;
	private string stringToEdit_pwd2 = string.Empty;
	
	/// <summary>
	/// Copies of the fields' text, updated on every OnGUI pass while input is enabled and emptied
	/// by Close.
	/// </summary>
	public static string _pwd = string.Empty;
	public static string _pwd2 = string.Empty;
	public static string _id = string.Empty;
	
	// Use this for initialization
	void Awake ()
	{
		// Close hides everything here until Open is called.
		_pixelExpand = DBManager.instance.GetScreenPixelExpandRate();
		Close();
	}
	void Start()
	{	
		// At pixelExpandLvl3 or pixelExpandLvl4 the ID and password styles switch to the big font;
		// the confirmation field shares the password style.
		if(_pixelExpand == DBManager.instance.pixelExpandLvl3
		|| _pixelExpand == DBManager.instance.pixelExpandLvl4)
		{
			_myInputStyle_id.font = _fontBigSize;
			_myInputStyle_pwd.font = _fontBigSize;
		}	
	}
	 void OnGUI()
	{
		if(_enableInput)
		{	
			// For example, _inputPos_id.x 0.5 on an 800-pixel-wide screen, with _inputBox_id.x
			// -100 and expand 2, gives x = 400 - 200 = 200.
			float x_id 	= _inputPos_id.x * Screen.width + _inputBox_id.x * _pixelExpand;
			float y_id 	= _inputPos_id.y * Screen.height + _inputBox_id.y * _pixelExpand;
			float w_id	= _inputBox_id.width * _pixelExpand;
			float h_id	= _inputBox_id.height * _pixelExpand;
			
			//經過輸入框下，接受使用者輸入後代表全部字串的值，之後將結果儲存在stringToEdit裡。
			stringToEdit_id = GUI.TextField(new Rect(x_id,y_id,w_id,h_id),stringToEdit_id,_inputStringCount_id,_myInputStyle_id);
			_id = stringToEdit_id;
		
			
			float x_pwd = _inputPos_pwd.x * Screen.width + _inputBox_pwd.x * _pixelExpand;
			float y_pwd = _inputPos_pwd.y * Screen.height + _inputBox_pwd.y * _pixelExpand;
			float w_pwd = _inputBox_pwd.width * _pixelExpand;
			float h_pwd = _inputBox_pwd.height * _pixelExpand;
			
			//經過輸入框下，接受使用者輸入後代表全部字串的值，之後將結果儲存在stringToEdit裡。
			stringToEdit_pwd = GUI.PasswordField(new Rect(x_pwd,y_pwd,w_pwd,h_pwd),stringToEdit_pwd,"*"[0],_inputStringCount_pwd,_myInputStyle_pwd);
			_pwd = stringToEdit_pwd;
			
			
			float x_pwd2 = _inputPos_pwd2.x * Screen.width + _inputBox_pwd2.x * _pixelExpand;
			float y_pwd2 = _inputPos_pwd2.y * Screen.height + _inputBox_pwd2.y * _pixelExpand;
			float w_pwd2 = _inputBox_pwd2.width * _pixelExpand;
			float h_pwd2 = _inputBox_pwd2.height * _pixelExpand;
			
			//經過輸入框下，接受使用者輸入後代表全部字串的值，之後將結果儲存在stringToEdit裡。
			stringToEdit_pwd2 = GUI.PasswordField(new Rect(x_pwd2,y_pwd2,w_pwd2,h_pwd2),stringToEdit_pwd2,"*"[0],_inputStringCount_pwd,_myInputStyle_pwd);
			_pwd2 = stringToEdit_pwd2;	
		}
	}


	/// <summary>
	/// Children named btn_back, btn_signup, btn_clause and btn_check must exist and carry MyGUIBtn
	/// components.
	/// </summary>
	public void Close()
	{
		stringToEdit_id 	= string.Empty;
		stringToEdit_pwd 	= string.Empty;
		stringToEdit_pwd2 	= string.Empty;
		_id = string.Empty;
		_pwd = string.Empty;
		_pwd2 = string.Empty;
		_enableInput = false;
		
		transform.guiTexture.enabled = false;
		
		MyGUIBtn myGUIBtn;
		
		transform.FindChild("btn_back").guiTexture.enabled = false;
		myGUIBtn = transform.FindChild("btn_back").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(false);
		
		transform.FindChild("btn_signup").guiTexture.enabled = false;
		myGUIBtn = transform.FindChild("btn_signup").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(false);
		
		transform.FindChild("btn_clause").guiTexture.enabled = false;
		myGUIBtn = transform.FindChild("btn_clause").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(false);
		
		transform.FindChild("btn_check").guiTexture.enabled = false;
		myGUIBtn = transform.FindChild("btn_check").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(false);
	}
	
	/// <summary>
	/// Reverses Close, then redraws the check button from the remembered _checked state.
	/// </summary>
	public void Open()
	{
		_enableInput = true;
		
		transform.guiTexture.enabled = true;
		
		MyGUIBtn myGUIBtn;
		
		transform.FindChild("btn_back").guiTexture.enabled = true;
		myGUIBtn = transform.FindChild("btn_back").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(true);
		
		transform.FindChild("btn_signup").guiTexture.enabled = true;
		myGUIBtn = transform.FindChild("btn_signup").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(true);
		
		transform.FindChild("btn_clause").guiTexture.enabled = true;
		myGUIBtn = transform.FindChild("btn_clause").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(true);
		
		transform.FindChild("btn_check").guiTexture.enabled = true;
		myGUIBtn = transform.FindChild("btn_check").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		myGUIBtn.SetBtnEnable(true);
		
		ShowCheckButton();
	}
	
	/// <summary>
	/// Flips the check state and refreshes the button to match.
	/// </summary>
	public void SetCheckedButton()
	{
		_checked = !_checked;
		ShowCheckButton();
	}
	
	void ShowCheckButton()
	{
		MyGUIBtn myGUIBtnCheck = transform.FindChild("btn_check").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		if(_checked)
		{
			myGUIBtnCheck.SetCheckedButton(true);
		}
		else
		{
			myGUIBtnCheck.SetCheckedButton(false);
		}
	}
	
	public bool GetChecked()
	{
		return _checked;
	}
}
