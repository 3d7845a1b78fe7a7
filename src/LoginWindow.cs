/*
 * Draws an id text field and a password field with immediate-mode GUI while input is enabled, and
 * each frame copies the typed text into the static _id and _pwd so other code can read the
 * credentials without a reference to this window. Awake reads the screen pixel expand rate and
 * then calls Close, so the window starts hidden with empty strings. Start switches both input
 * styles to the big font on two of the expand levels. Open and Close toggle the input flag, the
 * window background and the signin and signup child buttons together.
 */
using UnityEngine;
using LitJson;

public class LoginWindow : MonoBehaviour
{
	public GUIStyle _myInputStyle_id;
	public Vector3	_inputPos_id;
	public Rect		_inputBox_id;
	public int		_inputStringCount_id;
	public GUIStyle _myInputStyle_pwd;
	public Vector3	_inputPos_pwd;
	public Rect		_inputBox_pwd;
	public int		_inputStringCount_pwd;

	/// <summary>
	/// Gates OnGUI: while false no fields are drawn, so _id and _pwd keep whatever Close last set.
	/// </summary>
	private bool	_enableInput;
	private float 	_pixelExpand;

	public Font		_fontBigSize;

	/// <summary>
	/// Static so the typed values are shared and readable from any script; they are overwritten
	/// every GUI pass while input is enabled.
	/// </summary>
	public static string _pwd		= string.Empty;
	public static string _id		= string.Empty;
	private string stringToEdit_id  = string.Empty;
	private string stringToEdit_pwd = string.Empty;

	void Awake()
	{
		_pixelExpand = DBManager.instance.GetScreenPixelExpandRate();
		Close();
	}

	void Start()
	{
		// Start runs after Awake, so _pixelExpand is already set when it is compared here.
		if(_pixelExpand == DBManager.instance.pixelExpandLvl3 ||
		   _pixelExpand == DBManager.instance.pixelExpandLvl4)
		{
			_myInputStyle_id.font 	= _fontBigSize;
			_myInputStyle_pwd.font 	= _fontBigSize;
		}
	}
	
	void OnGUI()
	{
		if(_enableInput)
		{

			// Position is a screen fraction plus a pixel offset scaled by the expand rate, e.g. x
			// 0.5 on an 800 wide screen with offset -100 and rate 2 gives 400 - 200 = 200.
			float tempX = _inputPos_id.x*Screen.width + _inputBox_id.x*_pixelExpand;
			float tempY = _inputPos_id.y*Screen.height + _inputBox_id.y*_pixelExpand;
			float tempW = _inputBox_id.width*_pixelExpand;
			float tempH = _inputBox_id.height*_pixelExpand;
			// _inputStringCount_id caps how many characters the field accepts.
			stringToEdit_id = GUI.TextField(new Rect(tempX, tempY, tempW, tempH), stringToEdit_id,_inputStringCount_id, _myInputStyle_id);
			_id = stringToEdit_id;
			tempX = _inputPos_pwd.x*Screen.width + _inputBox_pwd.x*_pixelExpand;
			tempY = _inputPos_pwd.y*Screen.height + _inputBox_pwd.y*_pixelExpand;
			tempW = _inputBox_pwd.width*_pixelExpand;
			tempH = _inputBox_pwd.height*_pixelExpand;
			// "*"[0] is the char '*', used as the mask for each typed character.
			stringToEdit_pwd = GUI.PasswordField(new Rect(tempX, tempY, tempW, tempH), stringToEdit_pwd,"*"[0],_inputStringCount_pwd, _myInputStyle_pwd);
			_pwd = stringToEdit_pwd;
		}
	}

	/// <summary>
	/// Clears the edit buffers as well as the static copies, so a reopened window starts empty.
	/// </summary>
	public void Close()
	{
		stringToEdit_id = string.Empty;
		stringToEdit_pwd = string.Empty;
		_id = string.Empty;
		_pwd = string.Empty;
		_enableInput = false;
		transform.guiTexture.enabled = false;
		MyGUIBtn btnScript = null;
		transform.FindChild("btn_signin").guiTexture.enabled = false;
		btnScript = transform.FindChild("btn_signin").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
		btnScript.SetBtnEnable(false);
		transform.FindChild("btn_signup").guiTexture.enabled = false;
		btnScript = transform.FindChild("btn_signup").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
		btnScript.SetBtnEnable(false);

	}

	public void Open()
	{
		_enableInput = true;
		transform.guiTexture.enabled = true;
		MyGUIBtn btnScript = null;
		transform.FindChild("btn_signin").guiTexture.enabled = true;
		btnScript = transform.FindChild("btn_signin").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
		btnScript.SetBtnEnable(true);
		transform.FindChild("btn_signup").guiTexture.enabled = true;
		btnScript = transform.FindChild("btn_signup").transform.GetComponent("MyGUIBtn")as MyGUIBtn;
		btnScript.SetBtnEnable(true);
	}

}
