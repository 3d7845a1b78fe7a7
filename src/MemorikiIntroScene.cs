using UnityEngine;
using System.Xml;

public class MemorikiIntroScene : MonoBehaviour {
	
	string getGameServerIP = "http://hs.gameserver.example/GameServerIP.asp";
	
	string URL_login_memoriki = "LoginMemoriki.asp";

	bool _isLoginOK = false;
	float _accumTime = 0.0f;
	float _timeToStart = 0.0f;
	
	string _scene = string.Empty;
	string _msgRecievedEventReward = string.Empty;
	string _msgRecievedFellowReward = string.Empty;

	CallbackHandler _handler = new CallbackHandler();
	
	void Start() 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Version.PLATFORM = "MEMORIKI";
		Version.LANGUAGE_ID = (int)Version.eLanguage.HK;
		
	  #if UNITY_ANDROID
		AndroidManager.GetInstance().SetMemorikiHander(_handler);
		AndroidManager.GetInstance().MemorikiAuthorize();
	  #endif
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
		
		if (_isLoginOK)
		{
			_accumTime += Time.deltaTime;
			
			if (_msgRecievedEventReward != string.Empty)
			{
				_timeToStart = 3.0f;
				GameObject noticeConsole = GameObject.Find("NoticeConsole");
				NoticeConsole nc = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
				nc.ShowMsg(_msgRecievedEventReward);
				_msgRecievedEventReward = string.Empty;
			}
			
			if ((_msgRecievedFellowReward != string.Empty) && (_accumTime > _timeToStart))
			{
				GameObject noticeConsole = GameObject.Find("NoticeConsole");
				NoticeConsole nc = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
				nc.ShowMsg(_msgRecievedFellowReward);
				_timeToStart += 3.0f;
				_msgRecievedFellowReward = string.Empty;
			}
			
			if (_accumTime > _timeToStart)
			{
				Application.LoadLevel(_scene);				
			}
		}
	}

	public void onLoginComplete(string userID)
	{
		string ipAddress = RequestGameServerIP(userID);
		
		if (ipAddress != string.Empty)
		{
			Version.URL_ROOT = ipAddress;
			
			DBManager.instance.PrintDebugText(" Login OK.. " + userID);
			RequestLoginMemoriki(userID, Version.VERSION, Version.VERSION_NUMBER, Version.VERSION_STRING);
		}
	}
	
	string RequestGameServerIP(string userID)
	{
		string requestURL_IP = getGameServerIP + "?" + "userID=" + userID + "&platform=memoriki" + "&language=HK";	
		
		XmlDocument xmlDoc = new XmlDocument();
		
		try
		{
			xmlDoc.Load(requestURL_IP);
		}
		catch (System.Exception)
		{
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole nc = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			nc.ShowMsg(Localization.MSG_NETWORK_ERROR());
			return string.Empty;
		}
		XmlElement xmlroot = xmlDoc.DocumentElement;
		
		XmlElement xElem =  (XmlElement)xmlroot.FirstChild;
		
		if (xElem.GetAttribute("success") == "yes")
		{
			if (xElem.HasAttribute("IP"))
			{
				return xElem.GetAttribute("IP");
			}			
			else 
			{
				GameObject noticeConsole = GameObject.Find("NoticeConsole");
				NoticeConsole nc = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
				nc.ShowMsg("Network Error, Please retart game again...");
			}
		}
		else if (xElem.GetAttribute("success") == "no")
		{
			string errorMsg = xElem.GetAttribute("error");
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole nc = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			nc.ShowMsg(errorMsg);
		}
		
		return string.Empty;
	}
	
	void RequestLoginMemoriki(string userID, string version, int versionNumber, string versionString)
	{	
		WWW orgPage = new WWW(null);
		
		string requestURL_Login = Version.URL_ROOT + URL_login_memoriki + "?" + "accountID=" + userID + "&version=" + version + "&versionNumber=" + versionNumber + "&versionString=" + versionString;

		XmlDocument xmlDoc = new XmlDocument();
		
		try
		{
			xmlDoc.Load(requestURL_Login);
		}
		catch (System.Exception)
		{
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole nc = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			nc.ShowMsg(Localization.MSG_NETWORK_ERROR());
			return;
		}
		XmlElement xmlroot = xmlDoc.DocumentElement;
		XmlElement xElem =  (XmlElement)xmlroot.FirstChild;
		
		if (xElem.GetAttribute("success") == "yes")
		{
			PlayerPrefs.SetString("playerID", userID);
			
			string loginKey = xElem.GetAttribute("loginKey");
			PlayerPrefs.SetString("loginKey", loginKey);
			PlayerPrefs.Save();
			
			CharacterScene.JustStarted = true;
			
			if (xElem.HasAttribute("newVersionEventReward"))
			{
				_msgRecievedEventReward = xElem.GetAttribute("newVersionEventReward");
			}
			
			if (xElem.HasAttribute("bannerLinkURL"))
				ResultScene._bannerLinkURL = xElem.GetAttribute("bannerLinkURL");
			
			if (xElem.HasAttribute("chatServerIP"))
			{
				ChatServer.IP = xElem.GetAttribute("chatServerIP");
				ChatServer.Port = int.Parse(xElem.GetAttribute("chatServerPort"));
			}
			
			if (xElem.HasAttribute("HireReward"))
			{
				_msgRecievedFellowReward = xElem.GetAttribute("HireReward");
			}
			
			if (xElem.HasAttribute("AccountCode"))
			{
				CharacterScene.currentAccountCode = xElem.GetAttribute("AccountCode");
			}
			
			if (xElem.HasAttribute("RegAccountCodeCompleted"))
			{
				if (xElem.GetAttribute("RegAccountCodeCompleted") == "true")
				{
					CharacterScene.regAccountCodeEnable = false;
				}
				else 
				{
					CharacterScene.regAccountCodeEnable = true;
				}
			}
			
			if (IsPrologueCompleted() == false)
			{
				_isLoginOK = true;
				_scene = "Prologue";
				return;
			}
			
			if (xElem.HasAttribute("character"))
			{
				if (int.Parse(xElem.GetAttribute("character")) <= 0)
				{
  					PlayerPrefs.SetInt("CharacterCount", 0);
					PlayerPrefs.Save();
					
					_isLoginOK = true;
					_scene = "CreateCharacter";
				}
				else
				{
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
		else if (xElem.GetAttribute("success") == "no")
		{
			string errorMsg = xElem.GetAttribute("error");
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole nc = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			nc.ShowMsg(errorMsg);
		}
	}
	
	bool IsPrologueCompleted()
	{
		if (PlayerPrefs.HasKey("PrologueComplete") == false)
		{
			PlayerPrefs.SetInt("PrologueComplete", 0);
			PlayerPrefs.Save();
		}
		
		int prologueComplete = PlayerPrefs.GetInt("PrologueComplete");
		if (prologueComplete == 1)
		{
			return true;
		}
		else 
		{
			return false;
		}
	}

	
	public class CallbackHandler : AndroidManager.MemorikiHandler
	{
		public override void OnMemorikiAuthorizeComplete(string result)
		{
			GameObject sceneObj = GameObject.Find("SceneMemorikiIntro");
			
			MemorikiIntroScene introScene = sceneObj.transform.GetComponent("MemorikiIntroScene") as MemorikiIntroScene; 
			introScene.onLoginComplete(result);
		}

		public override void OnMemorikiAuthorizeCancel(string result)
		{
			GameObject debugObj = GameObject.Find("GT_Debug");
			debugObj.guiText.text = "OnMemorikiAuthorizeCancel:" + result;
		}
		
		public override void OnMemorikiAuthorizeError(string result)
		{
			GameObject debugObj = GameObject.Find("GT_Debug");
			debugObj.guiText.text = "OnMemorikiAuthorizeError:" + result;
		}

	}	
}
