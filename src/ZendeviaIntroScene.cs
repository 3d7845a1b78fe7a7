/*
 * Drives the login screen. Start copies inspector settings into static Version fields, then either
 * logs in from a stored player ID whose checksum matches, or starts login for the configured
 * platform: a JNI call into an Android auth SDK, or a login popup. Every successful path ends in
 * onLoginComplete, which looks up the game server address, stores it in Version.URL_ROOT, calls
 * the login page, saves the identity in PlayerPrefs and picks the next scene. Update then waits
 * for timed reward notices before loading that scene. OnSceneGUI routes button names according to
 * which popup, if any, is open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class ZendeviaIntroScene : MonoBehaviour
{
	//******* game server connecting info, get IP from website ******
	string strResult = "Authentication Result";
	/// <summary>
	/// Global JNI reference to the AuthManager Java object created in initAuth, used as the target
	/// of StartAuth.
	/// </summary>
	IntPtr m_AuthManager;
	/// <summary>
	/// JNI method ID of startAuth, cached by initAuth.
	/// </summary>
	int m_nStartAuth;
	int m_nSetDebugMode;
	
	/// <summary>
	/// Only when initAuth returns true are SetDebugMode and StartAuth called.
	/// </summary>
	bool isInitAuth = false;

	//********** log-in info **********
	private string URL_login_zendevia = "LoginZendevia.asp";
	private string getGameServerIP = "http://game.example/GameServerIP.asp";
	public int _market;

	/// <summary>
	/// Set only when a login reply succeeds. Update runs its timer and touch handling only while
	/// this is true.
	/// </summary>
	private bool _isLoginOK = false;
	private float _accumTime = 0.0f;
	/// <summary>
	/// Seconds after login success before _scene loads. It starts at 0, becomes 3 when an event
	/// reward arrives, and gains 3 more once a fellow reward is shown. With both rewards the scene
	/// loads after about 6 s.
	/// </summary>
	private float _timeToStart = 0.0f;
	/// <summary>
	/// Next scene chosen by RequestLoginZendevia: Prologue, CreateCharacter or Character.
	/// </summary>
	private string _scene = string.Empty;
	/// <summary>
	/// A non-empty value marks a notice waiting for Update to show. Update clears it after showing
	/// it.
	/// </summary>
	private string _msgRecievedEventReward = string.Empty;
	private string _msgRecievedFellowReward = string.Empty;

	/// <summary>
	/// While true, OnSceneGUI handles only the buttons of the window named in _popupWindowName.
	/// </summary>
	private bool _popupWindow = false;
	private string _popupWindowName = string.Empty;
	private string _version = Version.VERSION;
	
	//For language
	public int _LANGUAGE_ID = 0;
	public string _PLATFORM = string.Empty;
	public string _LANGUAGE = string.Empty;
	
	/// <summary>
	/// When true, the event layer is shown and Update never loads the scene by timer. A touch must
	/// load it instead.
	/// </summary>
	public bool _event = false;
	public Texture2D _eventLayerTexture;
	public Texture2D _eventDetailTexture;
	private bool _eventViewCompleted = false;

	void Start()
	{
		// These must be set before the Version.PLATFORM check below and before any URL is built
		// from them.
		Version.PLATFORM = _PLATFORM;
		Version.MARKET = _market;
		Version.LANGUAGE_ID = _LANGUAGE_ID;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// The guest start button stays hidden and disabled until OnAuthGuest enables it.
		GameObject btnGameStart = GameObject.Find("btn_gamestart_quest");
		btnGameStart.guiTexture.enabled = false; 
		MyGUIBtn myStartBtn = btnGameStart.transform.GetComponent("MyGUIBtn") as MyGUIBtn;	
		myStartBtn.SetBtnEnable(false);
		
		if(_event)
			GameObject.Find("intro_eventLayer").guiTexture.enabled = true;
		else
			GameObject.Find("intro_eventLayer").guiTexture.enabled = false;
		
		
		// A stored ID with a matching checksum skips platform login entirely.
		if(this.CheckAutoLogin())
		{
			this.onLoginComplete(PlayerPrefs.GetString("playerID"));
		}
		else
		{
			// A platform value other than these two starts no login, leaving the screen idle.
			if(Version.PLATFORM == "ZENDEVIA")
			{
				isInitAuth = initAuth();
				if(isInitAuth){
					SetDebugMode(false);
					ZendeviaMemberStartAuth();
				}
			}
			else if(Version.PLATFORM == "HS_MEMBER")
			{
				LoginWindowOpen();
			}
		}
	}

	/// <summary>
	/// Returns true only when both keys exist and playerCheck equals makeCheckSum(playerID), which
	/// is the pair RequestLoginZendevia writes on success. Editing playerID alone breaks the match
	/// and falls back to normal login.
	/// </summary>
	bool CheckAutoLogin()
	{
		if(!PlayerPrefs.HasKey("playerID"))
		{
			return false;
		}

		if(!PlayerPrefs.HasKey("playerCheck"))
		{
			return false;
		}
	
		string playerID = PlayerPrefs.GetString("playerID");
		string playerCheck = PlayerPrefs.GetString("playerCheck");
		
		string validation = makeCheckSum(playerID);		
		
		if(playerCheck == validation)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void OnSceneGUI(string name)
	{
		// While a popup is open, only its own buttons act. The guest start button works only when
		// no popup is open.
		if(IsPopupWindow())
		{
			if(_popupWindowName == "LoginWindow")
			{
				if(IsButtonName(name, "btn_signup"))
				{
					LoginWindowClose();
					SignUpWindowOpen();	
				}
				else if(IsButtonName(name, "btn_signin"))
				{
					// The login window closes only if SignIn succeeds. On failure it stays open
					// and SignIn shows the reason.
					if(SignIn(LoginWindow._id, LoginWindow._pwd))
					{
						LoginWindowClose();
					}
				}
			}
			else if(_popupWindowName == "SignUpWindow")
			{
				if(IsButtonName(name, "btn_clause"))
				{
					// Language IDs other than these three open no page.
					if(Version.LANGUAGE_ID == (int)Version.eLanguage.JAPAN)
					{
						Application.OpenURL("http://game.example/jp/clause.asp");
					}
					else if(Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH)
					{
						Application.OpenURL("http://game.example/en/clause.asp");
					}
					else if(Version.LANGUAGE_ID == (int)Version.eLanguage.KOREA)
					{
						Application.OpenURL("http://game.example/kr/clause.asp");
					}
				}
				else if(IsButtonName(name, "btn_back"))
				{
					SignUpWindowClose();
					LoginWindowOpen();				
				}
				else if(IsButtonName(name, "btn_signup_ok"))
				{
					GameObject signUpWindowObj = GameObject.Find("SignUpWindow");
					SignUpWindow win_signup = signUpWindowObj.transform.GetComponent("SignUpWindow") as SignUpWindow;	
					// The clause box must be checked before any other sign-up step.
					if(win_signup.GetChecked() == false)
					{
						GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
						NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
						console.ShowMsg(Localization.MSG_SHOULD_CHECK_CLAUSE());
						console.HideMsg(3.0f);
						return;
					}
					
					// The steps run in this order: password confirmation, server lookup, input
					// rules, registration, then sign-in. The first failure shows a notice for 3 s
					// and stops.
					if(CheckPWConfirm(SignUpWindow._pwd, SignUpWindow._pwd2))
					{
						string serverMsg = string.Empty;
				
						// The lookup sends account_register as its userID. If it fails, URL_ROOT
						// keeps its previous value.
						string retGameServerIP = RequestGameServerIP("account_register", _LANGUAGE);
						if(retGameServerIP != string.Empty)
						{
							Version.URL_ROOT = retGameServerIP;
						}
						
						if(CheckInputSignUp(SignUpWindow._id, SignUpWindow._pwd, SignUpWindow._pwd2, out serverMsg) == false)
						{
							GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
							NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
							console.ShowMsg(serverMsg);
							console.HideMsg(3.0f);
							return; //Show Login-Notice
						}
						
						serverMsg = string.Empty;
						
						// Registration is followed by a sign-in with the same credentials. The
						// window closes only if both succeed.
						if(DBManager.instance.AccountRegister(SignUpWindow._id, SignUpWindow._pwd, out serverMsg))
						{
							if(this.SignIn(SignUpWindow._id, SignUpWindow._pwd))
							{
								SignUpWindowClose();
							}
						}
						else
						{
							GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
							NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
							console.ShowMsg(serverMsg);
							console.HideMsg(3.0f);
						}
					}
					else
					{
						GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
						NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
						console.ShowMsg("Wrong Password confirm");
						console.HideMsg(3.0f);
					}
				}
				else if(IsButtonName(name, "btn_check"))
				{
					GameObject signUpWindowObj = GameObject.Find("SignUpWindow");
					SignUpWindow win_signup = signUpWindowObj.transform.GetComponent("SignUpWindow") as SignUpWindow;	
					win_signup.SetCheckedButton();					
				}
				
			}
		}
		else
		{
			if(IsButtonName(name, "btn_gamestart_quest"))
			{
				this.onLoginComplete("guest");
			}
		}
	}

	void ZendeviaMemberStartAuth()
	{
		StartAuth("ZendeviaIntro", "1", "SERVICE_CODE_PLACEHOLDER", "SECRET_KEY_PLACEHOLDER");
	}

	bool IsButtonName(string name, string menu)
	{
		if(name == menu)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
		

	void Update()
	{
		if(_isLoginOK)
		{
			_accumTime += Time.deltaTime;
			
			// An event reward is shown at once and pushes the load time to 3 s. No HideMsg is
			// called, so the notice stays up.
			if(_msgRecievedEventReward != string.Empty)
			{
				_timeToStart = 3.0f;
				GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
				NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
				console.ShowMsg(_msgRecievedEventReward);
				_msgRecievedEventReward = string.Empty;
			}
			
			// A fellow reward waits until the first delay has passed, then adds 3 more seconds so
			// it can be read.
			if(_msgRecievedFellowReward != string.Empty && _accumTime > _timeToStart)
			{
				GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
				NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
				console.ShowMsg(_msgRecievedFellowReward);
				_timeToStart += 3.0f;
				_msgRecievedFellowReward = string.Empty;
			}
			
			// With _event true, this branch never loads the scene. Only the touch branch below
			// does.
			if(_accumTime > _timeToStart && !_event)
			{
				Application.LoadLevel(_scene);
			}
		}
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
		
		// After login, the first touch swaps the event layer to the detail texture. A later touch
		// loads _scene at once, without waiting for the reward timers.
		if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && _isLoginOK)
		{
			if(!_eventViewCompleted)
			{
				_eventViewCompleted = true;
				GameObject.Find("intro_eventLayer").guiTexture.texture = _eventDetailTexture;
			}
			else
			{
				Application.LoadLevel(_scene);
			}
		}
	}
	
	void OnGUI()
	{
	}
	
	
	/// <summary>
	/// Obtains the current Activity through UnityPlayer.currentActivity, constructs an AuthManager
	/// with it, and caches the startAuth method ID, whose signature takes four Strings and returns
	/// void.
	/// </summary>
	bool initAuth()
	{
		AndroidJNI.AttachCurrentThread();
		
		//UnityPlayer 클래스 현재 Context 를 가져오기 위한 준비
		IntPtr unityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		int  activityFieldID = AndroidJNI.GetStaticFieldID(unityPlayer, "currentActivity", "Landroid/app/Activity;");
		IntPtr currentActivity = AndroidJNI.GetStaticObjectField(unityPlayer, activityFieldID);
				
		//AuthManager 클래스 객체 생성
		IntPtr authManager = AndroidJNI.FindClass("kr/co/zendevia/sdk/auth/platforms/unity/AuthManager");
		int nInit = AndroidJNI.GetMethodID(authManager, "<init>", "(Landroid/app/Activity;)V");
		IntPtr authObject = AndroidJNI.NewObject(authManager, nInit, currentActivity);
		// Local JNI references are valid only within the current native frame. A global reference
		// keeps the object usable in later StartAuth calls.
		m_AuthManager = AndroidJNI.NewGlobalRef(authObject);
		
		//SDK 인증시작 함수 준비
		m_nStartAuth = AndroidJNI.GetMethodID(authManager,"startAuth","(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
		
		return true;
	}	
	
	/// <summary>
	/// Converts each argument to a Java UTF string and calls startAuth on the stored AuthManager.
	/// initAuth must have run first so that m_AuthManager and m_nStartAuth are set.
	/// </summary>
	int StartAuth(string unityObject, string serviceKind, string serviceCode, string secretKey)
	{
		int result = -1;
				
		AndroidJNI.AttachCurrentThread();
		
		IntPtr param_unityObject = AndroidJNI.NewStringUTF(unityObject);
		IntPtr param_serviceKind = AndroidJNI.NewStringUTF(serviceKind);
		IntPtr param_serviceCode = AndroidJNI.NewStringUTF(serviceCode);
		IntPtr param_secretKey = AndroidJNI.NewStringUTF(secretKey);
		
		AndroidJNI.CallVoidMethod(m_AuthManager, m_nStartAuth, param_unityObject, param_serviceKind, param_serviceCode, param_secretKey);
		Debug.Log("startAuth result = "+result);
		
		return result;
	}	
	
	void SetDebugMode(bool isDebugMode)
	{
		AndroidJNI.AttachCurrentThread();
		
		IntPtr sdkConstants = AndroidJNI.FindClass("kr/co/zendevia/sdk/common/ZendeviaSdkConstants");
		
		int debugFieldID = AndroidJNI.GetStaticFieldID(sdkConstants, "DEBUG", "Z");
		
		// JNI booleans are passed as bytes: 1 for true, 0 for false.
		AndroidJNI.SetStaticBooleanField(sdkConstants, debugFieldID, isDebugMode ? (byte)1 : (byte)0);
	}


	//Call function after login or auth complete
	//check auth complete and get login json message
	//and parse it. and save to playerPrefs
	
	void OnAuthResult(string message)
	{
		Debug.Log("OnAuthResult");
		// The parsed message must contain SERV_KIND_CD and ACCT_NO. They are joined with an
		// underscore, so "A" and "123" become the user ID "A_123".
		Dictionary<string,string> passedStrings = JSonPasser.Passing(message);
		
		GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
		NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
		console.ShowMsg("Login...");
		this.onLoginComplete(passedStrings["SERV_KIND_CD"]+"_"+passedStrings["ACCT_NO"]);
	}
	
	void OnError(string code)
	{
		Debug.Log("OnError = "+code);
		
		strResult = code;
		// Code "-2" shows the localized network error. Any other code is shown as raw text.
		// Neither notice is hidden by a timer.
		if(code == "-2")
		{
			GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
			NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
			console.ShowMsg(Localization.MSG_NETWORK_ERROR());			
		}
		else
		{
			GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
			NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
			console.ShowMsg("Error Code:"+strResult);
		}	
	}
	
	void OnAuthGuest()
	{
		// Guest play becomes available only here: the start button is shown and enabled, and a
		// warning stays up for 10 s.
		GameObject btnGameStart = GameObject.Find("btn_gamestart_quest");
		btnGameStart.guiTexture.enabled = true; 
		MyGUIBtn myStartBtn = btnGameStart.transform.GetComponent("MyGUIBtn") as MyGUIBtn;	
		myStartBtn.SetBtnEnable(true);
		
		GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
		NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
		console.ShowMsg(Localization.MSG_GUEST_LOGIN_WARNING());
		console.HideMsg(10.0f);
	}
	
	/////////////////////////////////////////last log-in 
	public void onLoginComplete(string userID)
	{
		// An empty result means the lookup failed and already showed a notice, so no login request
		// is made.
		string retGameServerIP = RequestGameServerIP(userID, _LANGUAGE);
		if ( retGameServerIP != string.Empty ) 
		{
			Version.URL_ROOT = retGameServerIP;
			this.RequestLoginZendevia(userID, _version, Version.VERSION_NUMBER, Version.VERSION_STRING);
		}
	}
	
	public string GetGuestID()
	{
		return null;
	}
	
	string RequestGameServerIP(string userID, string language)
	{
		// Values are appended directly as query parameters. The reply's first element decides the
		// result: success="yes" with an IP returns that IP. Every other outcome returns an empty
		// string, which is the failure signal all callers check.
		string _urlGetGameServerIP = getGameServerIP
			+ "?userID=" + userID
				+ "&platform=" + _PLATFORM
					+ "&language=" + language;
		
		XmlDocument xmlResponse = new XmlDocument();
		// With no resolver, the document does not fetch external resources such as DTDs that it
		// references.
		xmlResponse.XmlResolver = null;
		try
		{
			// Load fetches the URL synchronously, so the frame stalls until the reply arrives or
			// fails.
			xmlResponse.Load(_urlGetGameServerIP);
		}
		catch(Exception)
		{
			GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
			NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
			console.ShowMsg(Localization.MSG_NETWORK_ERROR());
			return string.Empty;
		}
	
		XmlElement rootOfResponse = xmlResponse.DocumentElement;
		// The root's first child must be an element, or the cast fails.
		XmlElement e = (XmlElement)rootOfResponse.FirstChild;	//account
									
		if (e.GetAttribute("success") == "yes") {
			if(e.HasAttribute("IP"))
			{
				return e.GetAttribute("IP");
			}
			else
			{
				GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
				NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
				console.ShowMsg("Network Error, Please retart game again...");
				return string.Empty;
			}
		} else if (e.GetAttribute("success") == "no") {
			string ErrorMessage = e.GetAttribute("error");
			GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
			NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
			console.ShowMsg(ErrorMessage);
			return string.Empty;
		}
		// A success value other than yes or no returns empty without showing a notice.
		return string.Empty;
	}
	
	void RequestLoginZendevia(string userID, string version, int versionNumber, string versionString)
	{
		WWW localfile = new WWW(null);
	
		string _url = Version.URL_ROOT + URL_login_zendevia
			+ "?accountID=" + userID
			+ "&version=" + version
			+ "&versionNumber=" + versionNumber
			+ "&language=" + _LANGUAGE;
		
		// The device identifier is sent as pid with every login request.
		_url += "&pid=" + SystemInfo.deviceUniqueIdentifier;
		
		XmlDocument xmlResponse = new XmlDocument();
		xmlResponse.XmlResolver = null;
		try
		{
			xmlResponse.Load(_url);
		}
		catch(Exception)
		{
			GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
			NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
			console.ShowMsg(Localization.MSG_NETWORK_ERROR());
			return;
		}
	
		XmlElement rootOfResponse = xmlResponse.DocumentElement;
		XmlElement e = (XmlElement)rootOfResponse.FirstChild;	//account
		
		
		if (e.GetAttribute("success") == "yes") {
			// A guest login is replaced by the AccountID the server assigns, so the stored ID and
			// its checksum refer to that account and auto-login can reuse it.
			if(userID == "guest")
			{
				userID = e.GetAttribute("AccountID");
			}
			PlayerPrefs.SetString("playerID", userID);
			
			string loginKey = e.GetAttribute("loginKey");
			PlayerPrefs.SetString("loginKey", loginKey);
			
			string validation = makeCheckSum(userID);
			PlayerPrefs.SetString("playerCheck", validation);
			PlayerPrefs.Save();//для сохранения
			
			CharacterScene.JustStarted = true;
				
			if(e.HasAttribute("newVersionEventReward"))
			{
				_msgRecievedEventReward = e.GetAttribute("newVersionEventReward");
			}
			if(e.HasAttribute("bannerLinkURL"))
			{
				ResultScene._bannerLinkURL = e.GetAttribute("bannerLinkURL");
			}
			if(e.HasAttribute("chatServerIP"))
			{
				ChatServer.IP = e.GetAttribute("chatServerIP");
				// When an IP attribute is present, the matching port attribute must also be
				// present and numeric, or int.Parse throws.
				ChatServer.Port = int.Parse(e.GetAttribute("chatServerPort"));
			}
			if(e.HasAttribute("billingServerIP"))
			{
				BillingServer.IP = e.GetAttribute("billingServerIP");
				BillingServer.Port = int.Parse(e.GetAttribute("billingServerPort"));
			}
			if(e.HasAttribute("HireReward"))
			{
				_msgRecievedFellowReward = e.GetAttribute("HireReward");
			}
			
			if(e.HasAttribute("AccountCode"))
			{
				CharacterScene.currentAccountCode = e.GetAttribute("AccountCode");				
			}
			
			// If the attribute is absent, regAccountCodeEnable keeps whatever value it already
			// had.
			if(e.HasAttribute("RegAccountCodeCompleted"))
			{
				if(e.GetAttribute("RegAccountCodeCompleted") == "1")
				{
					CharacterScene.regAccountCodeEnable = false;
				}
				else
				{
					CharacterScene.regAccountCodeEnable = true;
				}
			}
			
			// An unfinished prologue takes priority. Otherwise a character count of 0 or less
			// leads to CreateCharacter, and any other count, or a missing attribute, leads to
			// Character.
			if(!this.IsPrologueCompleted())
			{
				_isLoginOK = true;
				_scene = "Prologue";	
				
			}
			else
			{
				if(e.HasAttribute("character"))
				{
					if (int.Parse(e.GetAttribute("character")) <= 0)
					{	//No Character
						PlayerPrefs.SetInt("CharacterCount", 0);
						PlayerPrefs.Save();	

						_isLoginOK = true;
						_scene = "CreateCharacter";	
						
					}
					else
					{	//Has Character
						_isLoginOK = true;
						_scene = "Character";					
					}
				}
				else
				{
						_isLoginOK = true;
						_scene = "Character";						
				}
			}

		}
		else if (e.GetAttribute("success") == "no") {
			
			string ErrorMessage = e.GetAttribute("error");
			GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
			NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
			console.ShowMsg(ErrorMessage);
			return;
		}
	}
	
	bool IsPrologueCompleted()
	{
		// A missing key is stored as 0. Only the value 1 counts as completed.
		if(!PlayerPrefs.HasKey("PrologueComplete"))
		{
			PlayerPrefs.SetInt("PrologueComplete", 0);
			PlayerPrefs.Save();	
		}
		
		int clear = PlayerPrefs.GetInt("PrologueComplete");
		if(clear == 1)
			return true;
		
		return false;
	}
	

	/// <summary>
	/// Appends a fixed suffix to the ID and hashes the result. The same function writes playerCheck
	/// and verifies it, so both sides must stay identical.
	/// </summary>
	string makeCheckSum(string playerID)
	{
		string rawData = playerID+"CHECKSUM_SALT_PLACEHOLDER";
		return DBManager.instance.GetMD5Hash(rawData);
	}
	
	bool SignIn(string id, string pwd)
	{
		// Checks run in the order character set, ID length, then password length. Only the first
		// failure is reported, and it is shown for 3 s.
		string serverMsg = string.Empty;		
		
		bool isErrorSign = false;
		if(CheckIDString(id) == false)
		{
			isErrorSign = true;
			serverMsg = Localization.MSG_INVALID_EMAIL();
		}
		else if(CheckIDTextLength(id) == false)
		{
			isErrorSign = true;
			serverMsg = Localization.MSG_WRONG_ID_LENGTH();			
		}
		else if(CheckPWTextLength(pwd) == false)
		{
			isErrorSign = true;
			serverMsg = Localization.MSG_WRONG_PWD_LENGTH();				
		}
		
		if(isErrorSign)
		{
			GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
			NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
			console.ShowMsg(serverMsg);
			console.HideMsg(3.0f);
			return false;
		}
						
		serverMsg = string.Empty;
		
		// The lookup uses the fixed ID beginner. If it fails, URL_ROOT keeps its earlier value.
		string retGameServerIP = RequestGameServerIP("beginner", _LANGUAGE);
		if(retGameServerIP != string.Empty)
		{
			Version.URL_ROOT = retGameServerIP;
		}
	
		if(DBManager.instance.RequestLogin(id, pwd, out serverMsg))
		{
			// Returns true once the server accepts the credentials, even if onLoginComplete later
			// fails its own requests.
			this.onLoginComplete(id);
		}
		else
		{
			GameObject noticeConsoleObj = GameObject.Find("NoticeConsole");
			NoticeConsole console = noticeConsoleObj.transform.GetComponent("NoticeConsole") as NoticeConsole;
			console.ShowMsg(serverMsg);
			console.HideMsg(3.0f);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Applies the same rules as SignIn plus a required '@'. Only the first failing rule's message
	/// is returned through errorMsg.
	/// </summary>
	bool CheckInputSignUp(string id, string pwd, string pwd2, out string errorMsg)
	{
		errorMsg = string.Empty;
		
		bool isErrorSign = false;
		if(CheckIDString(id) == false)
		{
			isErrorSign = true;
			errorMsg = Localization.MSG_INVALID_EMAIL();
		}
		else if(CheckIDTextLength(id) == false)
		{
			isErrorSign = true;
			errorMsg = Localization.MSG_WRONG_ID_LENGTH();			
		}
		else if(CheckPWTextLength(pwd) == false)
		{
			isErrorSign = true;
			errorMsg = Localization.MSG_WRONG_PWD_LENGTH();				
		}
		else if(this.IsEmailAddress(id) == false)
		{
			isErrorSign = true;
			errorMsg = Localization.MSG_USE_EMAIL_FOR_ID();			
		}
		
		if(isErrorSign == true)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	
	bool CheckPWConfirm(string pwd, string pwd2)
	{
		if(pwd != pwd2)
		{
			return false;
		}
		return true;
	}

	bool CheckIDString(string id)
	{
		/*a-z
		 * A-Z
		 * 0-9
		 * @ . _ -
		 * 
		*/
		
		for(int i = 0; i < id.Length; i++)
		{
			int ch = (int)id[i];
			// Codes 48–57, 65–90 and 97–122 are the ASCII digits, uppercase letters and lowercase
			// letters. An empty ID passes this check, and the length checks reject it instead.
			if(!(48 <= ch && ch <= 57)
				&& !(65 <= ch && ch <= 90)
					&& !(97 <= ch && ch <= 122)
						&& id[i]!='@'
							&& id[i]!='.'
								&& id[i]!='_'
									&& id[i]!='-')
			{
				return false;
			}
		}

		return true;
	}

	bool IsEmailAddress(string id)
	{
		// Any '@' anywhere counts, so "abc@" passes this check.
		bool isEmailAddr = false;	
		for(int i = 0; i < id.Length; i++)
		{
			if(id[i]=='@')
			{
				isEmailAddr = true;
			}
		}
		
		return isEmailAddr;

	}
	
	bool CheckIDTextLength(string id)
	{
		int maxLen = DBManager.instance.GetMaxLengthAccountID();
		
		// The length must be between 6 and the server maximum, inclusive. A 5-character ID is
		// rejected.
		if(id.Length <= maxLen && id.Length >= 6)
			return true;
		
		return false;
	}
	
	bool CheckPWTextLength(string pwd)
	{
		int maxLen = DBManager.instance.GetMaxLengthAccountPW();
		
		if(pwd.Length <= maxLen && pwd.Length >= 6)
			return true;
		
		return false;
	}
	
	void SignUpWindowOpen()
	{
		GameObject signUpWindowObj = GameObject.Find("SignUpWindow");
		SignUpWindow win_signup = signUpWindowObj.transform.GetComponent("SignUpWindow") as SignUpWindow;	
		win_signup.Open();
		
		this.SetOnlyMsgToPopupWindow(true, "SignUpWindow");
	}
	
	void SignUpWindowClose()
	{
		GameObject signUpWindowObj = GameObject.Find("SignUpWindow");
		SignUpWindow win_signup = signUpWindowObj.transform.GetComponent("SignUpWindow") as SignUpWindow;	
		win_signup.Close();
		
		this.SetOnlyMsgToPopupWindow(false, string.Empty);
	}

	void LoginWindowOpen()
	{
		GameObject loginWindowObj = GameObject.Find("LoginWindow");
		LoginWindow win = loginWindowObj.transform.GetComponent("LoginWindow") as LoginWindow;	
		win.Open();
		
		this.SetOnlyMsgToPopupWindow(true, "LoginWindow");
	}
	
	void LoginWindowClose()
	{
		GameObject loginWindowObj = GameObject.Find("LoginWindow");
		LoginWindow win = loginWindowObj.transform.GetComponent("LoginWindow") as LoginWindow;	
		win.Close();
		
		this.SetOnlyMsgToPopupWindow(false, string.Empty);	
	}
		
	/// <summary>
	/// Sets the flag and window name that OnSceneGUI reads to decide which buttons respond.
	/// </summary>
	void SetOnlyMsgToPopupWindow(bool popupWindow, string winName = "")
	{
		_popupWindow = popupWindow;
		_popupWindowName = winName;
	}
	
	private bool IsPopupWindow()
	{
		return _popupWindow;
	}
	
}
