/*
 * Runs the login intro scene. Awake registers the platform login callbacks, and a completed login
 * triggers two blocking XML requests: one for the game server address, then one for the account
 * login. The login reply is saved to PlayerPrefs and to static fields of other classes, and it
 * chooses the next scene name and sets _isLoginOK. Update then waits out any reward notices and
 * loads that scene. The other callbacks write their outcome to debugPrint, which OnGUI draws every
 * frame, or do nothing; a successful billing open also closes its transaction.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class MobageIntroScene : MonoBehaviour {

	string debugPrint;
	public MobageTransaction lastTrans;

	bool _isLoginOK = false;
	float _accumTime = 0.0f;
	float _timeToStart = 0.0f;

	string getGameServerIP = "http://hs.gameserver.example/GameServerIP.asp";

	string URL_login_mobage = "LoginMobage_1_26.asp";

	/// <summary>
	/// Read from Version.VERSION when this component is constructed, so later changes to
	/// Version.VERSION do not reach the login request, while the other version values are read at
	/// call time.
	/// </summary>
	string _version = Version.VERSION;

	string _scene = string.Empty;
	/// <summary>
	/// Reward texts from the login reply. Empty means there is nothing to show, and Update clears
	/// each one after showing it, so each appears once.
	/// </summary>
	string _msgRecievedEventReward = string.Empty;
	string _msgRecievedFellowReward = string.Empty;

	void Start() 
	{
		debugPrint = "MobageUnitySDK Started";
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Version.PLATFORM = "MOBAGE";
		Version.LANGUAGE_ID = (int)Version.eLanguage.KOREA;
	}
	
	/// <summary>
	/// Called after a successful platform login. An empty address means RequestGameServerIP has
	/// already shown an error, so the login request is skipped. Otherwise the address becomes
	/// Version.URL_ROOT, which RequestLoginMobage puts in front of its page name.
	/// </summary>
	public void onLoginComplete(string userID)
	{
		debugPrint = "LoginComplete:" + userID;
		string ipAddress = RequestGameServerIP(userID);

		if (ipAddress != string.Empty)
		{
			Version.URL_ROOT = ipAddress;
			RequestLoginMobage(userID, _version, Version.VERSION_NUMBER, Version.VERSION_STRING);
		}
	}
	
	public void onLoginRequired() {
		debugPrint = "LoginRequired"; 
	}

	public void LoginCancel() {
		debugPrint = "LoginCancel"; 
	}

	public void onLoginError(MobageError error) {
		debugPrint = error.description + "<onLoginError>";
	}
	
	public void onGetCurrentUserComplete(MobageUser user)
	{
		debugPrint = "CurrentUser:" + user.displayName;
	}

	public void onGetCurrentUserError(MobageError error) {
		debugPrint = error.description;
	}
	
	public void BalanceDialogCompOnDismiss(string str){
		debugPrint = " BalanceDialogCompOnDismiss :: " + str;
	}
	
	public void onBankDebitDialogError(MobageError error) {
		Debug.Log("SampleApp; at C# BankDbtDlgOnError :: "+error.description);
		debugPrint = error.description;
	}
	
	public void onBankDebitDialogCancel() {
		Debug.Log("SampleApp; at C# BankDbtDlgOnCancel :: ");
		debugPrint = "BankDbtDlgOnCancel";
	}
	
	public void onBankDebitComplete(MobageTransaction transaction) {
		Debug.Log("SampleApp; at C# BankDbtOnSuccess :: "+transaction);
		debugPrint = transaction.id;
	}
	
	public void onBankDebitError(MobageError error) {
		Debug.Log("SampleApp; at C# BankDbtOnError :: "+error.description);
		debugPrint = error.description;
	}
	
	public void onDialogComplete() {
		
	}

	public void onPortalDismiss() {
	}
	
	public void onLogoutComplete() {
	}
	
	public void onLogoutCancel() {
	}
	
	void Awake () {
		MobagePlatform.addLoginListener( new AddLoginCallBackLib.onLoginComplete( onLoginComplete ), new AddLoginCallBackLib.onLoginRequired( onLoginRequired ), new AddLoginCallBackLib.onCancel( LoginCancel ), new AddLoginCallBackLib.onError( onLoginError ));
	}
	
	// Update is called once per frame
	void Update() 
	{
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
		
		// Timing example: with both rewards, the first counted frame sets _timeToStart to 3 and
		// shows the event reward. The fellow reward waits until _accumTime passes 3, which pushes
		// _timeToStart to 6, and the scene loads after about 6 seconds. With only the fellow
		// reward, it shows as soon as _accumTime is above 0 and the scene loads after 3 seconds.
		// With neither reward, the scene loads on the first counted frame.
		if (_isLoginOK)
		{
			_accumTime += Time.deltaTime;
			
			if (_msgRecievedEventReward != string.Empty)
			{
				// Set rather than added: this runs on the first counted frame, so it reserves the
				// first 3 seconds for this notice.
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
				// The scene name was chosen in the same RequestLoginMobage call that set
				// _isLoginOK.
				Application.LoadLevel(_scene);				
			}
		}
	}
	
	/// <summary>
	/// Requests the listed profile fields for the current user. The result comes back through
	/// onGetCurrentUserComplete or onGetCurrentUserError, and each of them overwrites debugPrint.
	/// </summary>
	private void getCurrentUser () {
		List<string> requestedFields = new List<string>();
		requestedFields.Add("id");
		requestedFields.Add("age");
		requestedFields.Add("displayName");
		requestedFields.Add("thumbnailUrl");
		requestedFields.Add("hasApp");

		
		string dp = "Testing 1";
		debugPrint = dp;
		Debug.Log(dp);
		MobagePeople.getCurrentUser(requestedFields, 
									new PeopleUserCallBackLib.OnSuccess(onGetCurrentUserComplete), 
									new PeopleUserCallBackLib.OnError(onGetCurrentUserError));
		dp = "Testing 2";
		debugPrint = dp;
		Debug.Log(dp);
	}
	
	/// <summary>
	/// Toggles the balance button: it dismisses the button when it is shown and otherwise creates
	/// it at a fixed rectangle.
	/// </summary>
	private void showBalanceDialog () {
		if (MobageBalanceButton.BalanceButtonStatus) {
			MobageBalanceButton.DismissWithFrame();
		}
		else {
				MobageBalanceButton.initWithFrame(new Rect(0,300,150,50));
		}
	}
	
	private void openDocument (int type) {
		MobageJPService.openDocument(type, 
									new DialogCompleteCallBackLib.onDismiss(onDialogComplete));
	}
	
	private void launchPortalApp () {
		MobageService.launchPortalApp(new DialogCompleteCallBackLib.onDismiss(onPortalDismiss));
	}
	
	private void Logout () {
		MobageManager.Logout(new LogoutCallBackLib.OnSuccess(onLogoutComplete),
									new LogoutCallBackLib.OnCancel(onLogoutCancel));
	}
	
	void OnGUI() {
		showMessage(debugPrint);
	}
	
	public void onBillingCreateSuccess(MobageTransaction trans) 
	{
		lastTrans = trans;
		debugPrint = "Billing create successful" + trans.id;
		Debug.Log("Billing create successful");
	}
	
	public void onBillingCreateError(MobageError error) 
	{
		debugPrint = "Billing create error";
		Debug.Log("Billing create error");
	}

	public void onBillingCreateCancel() 
	{
		debugPrint = "Billing create cancel";
		Debug.Log("Billing create cancel");
	}
	
	public void onBillingGetSuccess(MobageTransaction trans) 
	{
		lastTrans = trans;
		debugPrint = "Billing get successful" + trans.id;
		Debug.Log("Billing get successful");
	}
	public void onBillingGetError(MobageError error) 
	{
		debugPrint = "Billing get error";
		Debug.Log("Billing get error");
	}

	/// <summary>
	/// The transaction is closed by its id as soon as it opens, and the close callbacks then
	/// overwrite lastTrans and debugPrint.
	/// </summary>
	public void onBillingOpenSuccess(MobageTransaction trans) 
	{
		lastTrans = trans;
		debugPrint = "Billing open successful" + trans.id;
		Debug.Log("Billing open successful");
			
		MobageBankDebit.closeTransaction(trans.id,
										new BankTranCmpCallBackLib.OnSuccess(onBillingCloseSuccess),
										new BankTranCmpCallBackLib.OnError(onBillingCloseError));
	}

	public void onBillingOpenError(MobageError error) 
	{
		debugPrint = "Billing open error";
		Debug.Log("Billing open error");
	}

	public void onBillingCloseSuccess(MobageTransaction trans) 
	{
		lastTrans = trans;
		debugPrint = "Billing close successful" + trans.id;
		Debug.Log("Billing close successful");
	}

	public void onBillingCloseError(MobageError error) 
	{
		debugPrint = "Billing close error";
		Debug.Log("Billing close error");
	}

	public void onBillingCancelSuccess(MobageTransaction trans) 
	{
		lastTrans = trans;
		debugPrint = "Billing cancel successful" + trans.id;
		Debug.Log("Billing cancel successful");
	}

	public void onBillingCancelError(MobageError error) 
	{
		debugPrint = "Billing cancel error";
		Debug.Log("Billing cancel error");
	}

	void showMessage(string message) 
	{
		float messageWidth = Screen.width;
		float messageHeight = 40;
		GUI.Label(new Rect(10, Screen.height - messageHeight, messageWidth, messageHeight), (new GUIContent(message)));
	}
	
	/// <summary>
	/// Loads and parses the server-address XML synchronously. It returns the IP attribute only when
	/// success is yes. Every other path returns an empty string: a load or parse failure, or a yes
	/// reply without IP, shows a notice; a no reply shows its error text; any other success value
	/// returns silently.
	/// </summary>
	string RequestGameServerIP(string userID)
	{
		string requestURL_IP = getGameServerIP + "?" + "userID=" + userID + "&platform=mobage";	
		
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
	
	/// <summary>
	/// On success, saves playerID and loginKey, copies the optional reply attributes into static
	/// fields of other classes, and picks the next scene. A no reply shows the server's error text.
	/// </summary>
	void RequestLoginMobage(string userID, string version, int versionNumber, string versionString)
	{	
		WWW orgPage = new WWW(null);
		
		string requestURL_Login = Version.URL_ROOT + URL_login_mobage + "?" + "accountID=" + userID + "&version=" + version + "&versionNumber=" + versionNumber + "&versionString=" + versionString;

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
			debugPrint = "Login...OK.." + Version.VERSION_STRING;
			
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
				// chatServerPort is read only when chatServerIP is present.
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
				// Only the exact value 1 disables registration, and any other value enables it. An
				// absent attribute leaves the flag unchanged.
				if (xElem.GetAttribute("RegAccountCodeCompleted") == "1")
				{
					CharacterScene.regAccountCodeEnable = false;
				}
				else 
				{
					CharacterScene.regAccountCodeEnable = true;
				}
			}
			// This check runs after all attributes are stored, so they are set even when routing
			// to Prologue. The character count is consulted only once the prologue is done.
			if (IsPrologueCompleted() == false)
			{
				_isLoginOK = true;
				_scene = "Prologue";
				return;
			}
			
			if (xElem.HasAttribute("character"))
			{
				// A count of 0 or less resets the saved CharacterCount to 0 and routes to
				// CreateCharacter. A positive count or a missing attribute routes to Character.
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
	
	/// <summary>
	/// Creates the key with 0 when it is absent, so a first run counts as not completed. Only a
	/// stored value of exactly 1 returns true.
	/// </summary>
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
}
