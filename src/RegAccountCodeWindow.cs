/*
 * Popup for entering an account code. Awake caches the pixel expand rate and hides the window.
 * Open shows the background, the close and confirm buttons, the input frame and the localized
 * texts, and turns on the text field. Close hides all of them and clears the input. While the
 * window is open, OnGUI draws the field on each GUI pass and copies its text into the static
 * _accountCode, so other code can read the entered code without a reference to this window.
 */
using UnityEngine;

public class RegAccountCodeWindow : MonoBehaviour {
	private bool _enableInput = false;
	private float _pixelExpand = 0f;
	
	public GUIStyle _myInputStyle_code;
	public Vector3 _inputPos_code;
	public Rect _inputBox_code;
	public int _inputStringCount_code;
	public Font _fontBigSize;
	private string stringToEdit_code = string.Empty;
	
	/// <summary>
	/// Being static, this is shared by every instance. Close empties it, and OnGUI overwrites it on
	/// each pass while input is enabled.
	/// </summary>
	public static string _accountCode = string.Empty;	// 계정코드 장착했다면 _accountCode가 비어있지 않다.
	
	/// <summary>
	/// The rate is read in Awake so it is ready when Start chooses the font and when OnGUI sizes
	/// the box.
	/// </summary>
	void Awake()
	{
		_pixelExpand = DBManager.instance.GetScreenPixelExpandRate();
		
		Close();
	}
	
	// Use this for initialization
	void Start () {
		// 해상도 높은 기기에서 폰트 변경
		if(_pixelExpand == DBManager.instance.pixelExpandLvl3 
			|| _pixelExpand == DBManager.instance.pixelExpandLvl4)
		{
			_myInputStyle_code.font = _fontBigSize;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		if(_enableInput)
		{
			// The position is the normalized anchor times the screen size, plus the box offset in
			// base pixels times the expand rate. For example, anchor x 0.5 on a 960-wide screen
			// with an offset of -100 at rate 2 gives 480 - 200 = 280. GUI positions are measured
			// from the top-left corner.
			float pos_territory_x = _inputPos_code.x * Screen.width + _inputBox_code.x * _pixelExpand;
			float pos_territory_y = _inputPos_code.y * Screen.height + _inputBox_code.y * _pixelExpand;
			float box_w = _inputBox_code.width * _pixelExpand;
			float box_h = _inputBox_code.height * _pixelExpand;
			
			stringToEdit_code = GUI.TextField(
										new Rect(pos_territory_x, pos_territory_y,
												box_w, box_h),
									stringToEdit_code, 
									_inputStringCount_code, 
									_myInputStyle_code);
			
			// 계정코드 입력시 계정코드 저장
			_accountCode = stringToEdit_code;
		}
	}
	
	public void Open()
	{
		_enableInput = true;
		MyGUIBtn btn_script = null;
		
		// 뒷배경
		transform.guiTexture.enabled = true;
		
		// 닫기버튼
		transform.FindChild("btn_close").guiTexture.enabled = true;
		btn_script = (MyGUIBtn)transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn");
		// The button must be enabled as well as shown, because MyGUIBtn ignores touches while
		// disabled.
		btn_script.SetBtnEnable(true);
		
		// 적용버튼
		transform.FindChild("btn_confirm").guiTexture.enabled = true;
		btn_script = (MyGUIBtn)transform.FindChild("btn_confirm").transform.GetComponent("MyGUIBtn");
		btn_script.SetBtnEnable(true);
		
		// 입력창
		transform.FindChild("STATIC_Input0").guiTexture.enabled = true;
		transform.FindChild("GT_STATIC_Code").guiText.enabled = true;
		transform.FindChild("GT_STATIC_Code").guiText.text = Localization.WRD_REG_ACCOUNT_CODE();

		// 주의사항 텍스트
		transform.FindChild("GT_STATIC_Notice").guiText.enabled = true;
		transform.FindChild("GT_STATIC_Notice").guiText.text = Localization.MSG_REG_ACCOUNT_CODE_NOTICE();
	}
	
	public void Close()
	{
		// Clearing both strings means that reopening starts with an empty field, and _accountCode
		// stays empty until new text is typed.
		stringToEdit_code = string.Empty;
		_accountCode = string.Empty;
		_enableInput = false;
		MyGUIBtn btn_script = null;
		
		// 뒷배경
		transform.guiTexture.enabled = false;
		
		// 닫기버튼
		transform.FindChild("btn_close").guiTexture.enabled = false;
		btn_script = (MyGUIBtn)transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn");
		btn_script.SetBtnEnable(false);
		
		// 적용버튼
		transform.FindChild("btn_confirm").guiTexture.enabled = false;
		btn_script = (MyGUIBtn)transform.FindChild("btn_confirm").transform.GetComponent("MyGUIBtn");
		btn_script.SetBtnEnable(false);
		
		// 입력창
		transform.FindChild("STATIC_Input0").guiTexture.enabled = false;
		transform.FindChild("GT_STATIC_Code").guiText.enabled = false;
		
		// 주의사항 텍스트
		transform.FindChild("GT_STATIC_Notice").guiText.enabled = false;
	}
}
