using UnityEngine;

// 로그인시 처리
public class AccountScene : MonoBehaviour {
	/* 계정 생성 팝업창 */
	public GUIStyle _inputIDGUIStyle;
	/// <summary>
	/// The big font is used when the resolution rate is 2.5 or higher.
	/// </summary>
	public Font _fontBigSize;	// 일반 폰트에 비해 크기가 2배 큰 폰트
	
	public Vector2 _inputBoxPos = new Vector2(0, 0);	//입력창 좌표
	public Rect _inputOffset;							// 입력창 사이즈
	public int _inputMaxLength;							// 입력값 최대 길이
	
	public Vector2 _pwInputBoxPos = new Vector2(0, 0);	//입력창 좌표
	public Rect _pwInputOffset;							// 입력창 사이즈	
	public int _pwInputMaxLength;						// 입력값 최대 길이
		
	public Vector2 _pw2InputBoxPos = new Vector2(0, 0);	//입력창 좌표
	public Rect _pw2InputOffset;						// 입력창 사이즈	
	public int _pw2InputMaxLength;						// 입력값 최대 길이
	
	private string stringToEdit = string.Empty;
	private string pwStringToEdit = string.Empty;
	private string pw2StringToEdit = string.Empty;
	
	/// <summary>
	/// 0 means no command is waiting; 1 is set after sign-up input passes the checks.
	/// </summary>
	private int _commandNextFrame;	// 다음 프레임에 처리할 명령
	
	// Use this for initialization
	void Start () {
		
		// 픽셀 보정
		float pixelRate = DBManager.instance.GetScreenPixelExpandRate();
		// Offsets are scaled once here; OnGUI uses the scaled values every frame.
		_inputOffset = new Rect(_inputOffset.x * pixelRate, _inputOffset.y * pixelRate, _inputOffset.width * pixelRate, _inputOffset.height * pixelRate);	
		_pwInputOffset = new Rect(_pwInputOffset.x * pixelRate, _pwInputOffset.y * pixelRate, _pwInputOffset.width * pixelRate, _pwInputOffset.height * pixelRate);	
		_pw2InputOffset = new Rect(_pw2InputOffset.x * pixelRate, _pw2InputOffset.y * pixelRate, _pw2InputOffset.width * pixelRate, _pw2InputOffset.height * pixelRate);	
		
		// 해상도 높은 기기에서 폰트 변경
		// 레티나급 → iPad3
		if(pixelRate >= 2.5f)
		{
			_inputIDGUIStyle.font = _fontBigSize;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The Escape key, which is the Android back button, returns to the Login scene.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// 인트로 화면으로 이동
			Application.LoadLevel("Login");
		}
		
		DoCommandNextFrame();
	}
	
	void OnGUI()
	{	
		// 아이디 입력창
		float px = _inputBoxPos.x * Screen.width - _inputOffset.width/2;
		// The viewport y counts up from the bottom but OnGUI counts down from the top, so y is
		// flipped: Screen.height minus the position.
		float py =  Screen.height - (_inputBoxPos.y * Screen.height + _inputOffset.height/2 + _inputOffset.y);
		
		stringToEdit = GUI.TextField(new Rect(px + _inputOffset.x, py, _inputOffset.width, _inputOffset.height),
										 stringToEdit, _inputMaxLength, _inputIDGUIStyle);
		
		
		// 패스워드 입력창
		px = _pwInputBoxPos.x * Screen.width - _pwInputOffset.width/2;
		py =  Screen.height - (_pwInputBoxPos.y * Screen.height + _pwInputOffset.height/2 + _pwInputOffset.y);
		// The password is masked with '*' and cut at _pwInputMaxLength characters.
		pwStringToEdit = GUI.PasswordField(new Rect(px + _pwInputOffset.x, py, _pwInputOffset.width, _pwInputOffset.height),
										 pwStringToEdit, "*"[0], _pwInputMaxLength, _inputIDGUIStyle);
		
		// 패스워드 재입력창
		px = _pw2InputBoxPos.x * Screen.width - _pw2InputOffset.width/2;
		py =  Screen.height - (_pw2InputBoxPos.y * Screen.height + _pw2InputOffset.height/2 + _pw2InputOffset.y);
		pw2StringToEdit = GUI.PasswordField(new Rect(px + _pw2InputOffset.x, py, _pw2InputOffset.width, _pw2InputOffset.height),
										 pw2StringToEdit, "*"[0], _pw2InputMaxLength, _inputIDGUIStyle);
	}
	
	/// <summary>
	/// Called by MyGUIBtn with the button's _name. The checks stop at the first failure, so only
	/// one error is shown at a time.
	/// </summary>
	public void OnSceneGUI(string name)
	{	
		if(name == "btn_signup")
		{
			// 에러 체크
			string error = string.Empty;
			bool bCheckError = false;
			
			// ID에 영문, 숫자만 체크
			if(!CheckIDOnlyEngOrNumber())
			{
				bCheckError = true;
				error += "Please use valid email address \n ";
			}
			else if(!CheckIDTextLength())
			{
				bCheckError = true;
				error += "Wrong ID length (6~50) \n ";				
			}
			else if(!CheckPWTextLength())
			{
				bCheckError = true;
				error += "Wrong Password length (6~10) \n ";
			}
			else if(!CheckPWConfirm())
			{
				bCheckError = true;
				error += "Wrong Password confirm \n ";
			}
			
			// set Error message
			GameObject.Find("GT_Notice").guiText.text = "Error: " + error;
			
			// The error text set above is replaced with the registering message when every check
			// passes.
			if(!bCheckError)
			{
				// 문제없으면 계정 생성한다.
				GameObject.Find("GT_Notice").guiText.text = "Account Registering ... ";
				
				// 명령 1 : 다음 프레임에서 처리
				_commandNextFrame = 1;
			}
		}
		else if(name == "btn_back")
		{
			// 인트로 화면으로 이동
			Application.LoadLevel("Intro");
		}
	}
	
	// ID에 영문/숫자만 가능
	private bool CheckIDOnlyEngOrNumber()
	{
		// An empty ID passes this check; the length check that follows rejects it.
		for(int i=0;i<stringToEdit.Length;i++)
		{
			// The char's UTF-16 code value, so any non-ASCII letter fails the ranges below.
			int iterAscii = stringToEdit[i];
			
			// 숫자 :0~9	48~57
			// 대문자 A~Z	65~90
			// 소문자 a~z	97~122
			if(iterAscii >= 48 && iterAscii <= 57)
			{
				continue;
			}
			else if(iterAscii >= 65 && iterAscii <= 90)
			{
				continue;
			}
			else if(iterAscii >= 97 && iterAscii <= 122)
			{
				continue;
			}
			else
			{
				// 특수문자 '@', '.', '_', '-' 는 ID 사용 가능
				if(stringToEdit[i] == '@' || stringToEdit[i] == '.' || stringToEdit[i] == '_' || stringToEdit[i] == '-')
					continue;
				
				return false;
			}
		}
		
		return true;
	}
	
	// ID 길이 체크
	private bool CheckIDTextLength()
	{
		// The upper limit comes from DBManager and the lower limit is fixed at 6, both inclusive.
		int max = DBManager.instance.GetMaxLengthAccountID();
		
		if(stringToEdit.Length <= max && stringToEdit.Length >= 6)
			return true;
		
		return false;
	}
	
	private bool CheckPWTextLength()
	{
		int max =DBManager.instance.GetMaxLengthAccountPW();
		
		if(pwStringToEdit.Length <= max && pwStringToEdit.Length >= 6)
			return true;
		
		return false;
	}	
	
	// PW와 PW2가 서로 같은 문자열이면 확인완료
	private bool CheckPWConfirm()
	{
		// Ordinal string comparison, so it is case-sensitive.
		if(pwStringToEdit == pw2StringToEdit)
			return true;
		else
			return false;
	}
	
	// 명령처리는 다음 프레임에 해준다
	private void DoCommandNextFrame()
	{
		// Run from Update, so the command is handled on a frame after the button event that set
		// it.
		if(_commandNextFrame == 1)
		{
			_commandNextFrame = 0;
			string serverMsg = string.Empty;
			if(DBManager.instance.AccountRegister(stringToEdit, pwStringToEdit, out serverMsg))
			{
				// 생성된 계정으로 로그인 (LoginScene과 같이)
				DBManager.instance.SetPlayerID(stringToEdit);
				DBManager.instance.SetPlayerPW(pwStringToEdit);
				IntroScene._IsAutoLogin = true;
				Application.LoadLevel("Intro");
			}
			else
			{
				GameObject.Find("GT_Notice").guiText.text = "Error: " + serverMsg;
			}
		}
	}
}
