/*
 * Draws ID and password fields positioned relative to the screen, checks the ID's characters and
 * both lengths on sign-in, then stores the credentials and reloads Intro with auto-login on, where
 * the actual login runs. Escape returns to Intro with auto-login off.
 */
using UnityEngine;
 
public class LoginScene : MonoBehaviour {
 
	string stringToEdit = string.Empty;
	string pwStringToEdit = string.Empty;
	
	public GUIStyle _inputIDGUIStyle;
	public Font _fontBigSize;
	
	public Vector2 _inputBoxPos;
	public Rect _inputOffset;
	
	// 최대 입력 가능한 문자수 (서버의 수치변경 체크 요함)
	public int _inputMaxLength;
	
	public Vector2 _pwInputBoxPos;
	public Rect _pwInputOffset;
	
	// 최대 입력 가능한 문자수 (서버의 수치변경 체크 요함)
	public int _pwInputMaxLength;
	
	/// <summary>
	/// Set to 1 by a valid sign-in; Update then saves the credentials and switches to Intro.
	/// </summary>
	int _commandNextFrame;
	
	void Start() {
		
		float exPixelExpandRate = DBManager.instance.GetScreenPixelExpandRate();
		// The offsets are scaled once here by the screen pixel expand rate, so OnGUI works in
		// scaled units from then on.
		_inputOffset = new Rect(_inputOffset.x*exPixelExpandRate, _inputOffset.y*exPixelExpandRate, _inputOffset.width*exPixelExpandRate, _inputOffset.height*exPixelExpandRate);
		_pwInputOffset = new Rect(_pwInputOffset.x*exPixelExpandRate, _pwInputOffset.y*exPixelExpandRate, _pwInputOffset.width*exPixelExpandRate, _pwInputOffset.height*exPixelExpandRate);		
		
		// Last input player ID
		stringToEdit = DBManager.instance.GetPlayerID();
		
		// Last input player Password
		pwStringToEdit = DBManager.instance.GetPlayerPW();
		
		// 잠금 화면 방지
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	
		// font size pixel expand rate 2.5x 이상
		if(exPixelExpandRate >= 2.5f){			
			_inputIDGUIStyle.font = _fontBigSize;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyUp(KeyCode.Escape)){
			
			IntroScene._IsAutoLogin = false;
			Application.LoadLevel("Intro");
		}
		
		DoCommandNextFrame();
	}
	
	void OnGUI()
	{				
		// Input ID
		float widthPosID = _inputBoxPos.x * Screen.width - _inputOffset.width/2;
		// The box's x is a fraction of screen width centered on the field; y is flipped with
		// Screen.height because GUI rectangles measure from the top, so _inputBoxPos.y counts up
		// from the bottom. Width 800, x 0.5 and field width 200 give 300 before offset.x.
		float heightPosID = Screen.height - (_inputBoxPos.y*Screen.height + _inputOffset.height/2 + _inputOffset.y);
		stringToEdit = UnityEngine.GUI.TextField(new Rect(widthPosID+_inputOffset.x, heightPosID, _inputOffset.width, _inputOffset.height), stringToEdit, _inputMaxLength, _inputIDGUIStyle);
		
		// Input PW
		float widthPosPW = _pwInputBoxPos.x * Screen.width - _pwInputOffset.width/2;
		float heightPosPW = Screen.height - (_pwInputBoxPos.y*Screen.height + _pwInputOffset.height/2 + _pwInputOffset.y);
		// "*"[0] is the char '*' used to mask the password.
		pwStringToEdit = UnityEngine.GUI.PasswordField(new Rect(widthPosPW+_pwInputOffset.x, heightPosPW, _pwInputOffset.width, _pwInputOffset.height), pwStringToEdit, "*"[0], _pwInputMaxLength, _inputIDGUIStyle);
	}
	
	public void OnSceneGUI(string name){
		
		if(name == "btn_signin"){
			string errorMsg = string.Empty;
			bool isError = false;
			
			// Email 양식에 맞는 문자(영어, 숫자, @._-)만 사용 체크
			if( !CheckIDOnlyEngOrNumber() ){
				isError = true;
				errorMsg += "Please use valid email address \n ";
			}
			// ID Length 체크
			else if( !CheckIDTextLength() ){
				isError = true;
				errorMsg += "Wrong ID length (6~50) \n ";
			}
			// PW Length 체크
			else if( !CheckPWTextLength() ){
				isError = true;
				errorMsg += "Wrong Password length (6~10) \n ";
			}
			
			// 에러시 로그인 실패
			GameObject.Find("GT_Notice").guiText.text = "Error: "+errorMsg;			
			
			// On success the error text set just above is replaced straight away by the login
			// message.
			if(!isError){				
				GameObject.Find("GT_Notice").guiText.text = "Login ... ";				
				_commandNextFrame = 1;
			}
		}
		else if(name == "btn_signup"){			
			Application.LoadLevel("AccountRegister");
		}
	}
	
	bool CheckIDOnlyEngOrNumber()
	{
		// ~ Eng or Number Only Check
		foreach(char chr in stringToEdit){			
			int asciiChr = chr;
			// ASCII ranges for digits, upper-case and lower-case letters; any other character
			// except @ . _ - fails. An empty ID passes here and is rejected by the length check.
			if( 48 <= asciiChr && asciiChr <= 57 ) {
			}
			else if( 65 <= asciiChr && asciiChr <= 90 ) {
			}
			else if( 97 <= asciiChr && asciiChr <= 122 ) {
			}
			else if( chr == '@' || chr == '.' || chr == '_' || chr == '-' ) {
			}
			else {
				return false;
			}
		}
		
		return true;
	}
	bool CheckIDTextLength()
	{
		// DB Table ID len
		int dbIDLen = DBManager.instance.GetMaxLengthAccountID();
		
		// Valid lengths run from 6 up to the limit DBManager gives, both inclusive.
		if( stringToEdit.Length <= dbIDLen && stringToEdit.Length >= 6){
			return true;
		}
		
		return false;
	}
	
	bool CheckPWTextLength()
	{		
		int dbPWLen = DBManager.instance.GetMaxLengthAccountPW();
		
		if( pwStringToEdit.Length <= dbPWLen && pwStringToEdit.Length >= 6){
			return true;
		}
		
		return false;
	}
	
	void DoCommandNextFrame()
	{
		if(_commandNextFrame == 1){	
			DBManager.instance.SetPlayerID(stringToEdit);
			DBManager.instance.SetPlayerPW(pwStringToEdit);
			
			IntroScene._IsAutoLogin = true;
			Application.LoadLevel("Intro");
		}
	}
}
