/*
 * Shows the version and, when auto-login is on, logs in with the stored ID and password and then
 * loads the previous scene on success or the Login scene on failure after a 1-second delay. With
 * auto-login off it only shows the exit message, and Escape quits.
 */
using UnityEngine;
using System.Xml;

public class IntroScene : MonoBehaviour {
	
	XmlTextReader reader;
	
	/// <summary>
	/// Zero means no scene change is pending; AutoLogin sets it to 1 and Update counts it down.
	/// </summary>
	float _moveSceneTime;
	
	string[] xmlData = new string[50];
	string _moveScene = string.Empty;
	
	/// <summary>
	/// Target scene after a successful login; starts as Character.
	/// </summary>
	public static string prevScene = "Character";
	
	/// <summary>
	/// Static, so it survives scene loads; LoginScene sets it before returning here.
	/// </summary>
	public static bool _IsAutoLogin = true;
	
	void Start () {	
		
		// For version checker
		GameObject.Find("GT_Version").guiText.text = DBManager.instance.GAME_VERSION_STRING;
		
		if(_IsAutoLogin){
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole noticeConsoleScript = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			noticeConsoleScript.ShowMsg( Localization.MSG_LOADING() );
			
			AutoLogin();
		}
		else {
			GameObject noticeConsole = GameObject.Find("NoticeConsole");
			NoticeConsole noticeConsoleScript = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
			noticeConsoleScript.ShowMsg( Localization.MSG_EXIT_GAME() );
		}
	}
	
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			
			// exit game
			Application.Quit();
		}
		
		// Once the countdown passes zero it is reset to 0 before loading, so the load is requested
		// only once.
		if(_moveSceneTime != 0){
			_moveSceneTime -= Time.deltaTime;
			
			if(_moveSceneTime < 0){
				_moveSceneTime = 0;
				Application.LoadLevel( _moveScene );
			}
		}
	}
	
	public void OnSceneGUI(string name){
	}
	
	void AutoLogin()
	{
		string serverMsg = string.Empty;
		// The login request runs inside Start, and the server message is only shown when it fails.
		if(DBManager.instance.RequestLogin(DBManager.instance.GetPlayerID(), DBManager.instance.GetPlayerPW(), out serverMsg))
		{
			_moveScene = prevScene;
		}
		else
		{
			// 로그인 실패시 메세지 보여주고 로그인 화면으로
			ConsoleMessage(serverMsg);
			_moveScene = "Login";
		}
		_moveSceneTime = 1.0f;
	}
	
	void ConsoleMessage(string msg)
	{
		GameObject noticeConsole = GameObject.Find("NoticeConsole");
		NoticeConsole noticeConsoleScript = noticeConsole.transform.GetComponent("NoticeConsole") as NoticeConsole;
		noticeConsoleScript.ShowMsg(msg);
	}
	
	/// <summary>
	/// Walks the XML and stores, in order, a tag string per element and, for non-empty ones, an
	/// optional nested start tag and the text read by ReadString. The array has 50 slots, so more
	/// entries throw IndexOutOfRangeException. XmlResolver is set to null so external references
	/// are not resolved.
	/// </summary>
	void GetXmlReader(){
		
		reader = new XmlTextReader ("http://kr.open.gugi.yahoo.com/service/rgc.php?appid=YOUR_APP_ID&latitude=37.4997677193116&longitude=127.0294189453125&output=xml");	
		reader.XmlResolver = null;
				
		int idx = 0;
		while (reader.Read ()) {
			if (reader.IsStartElement ()) {	
				if(reader.IsEmptyElement) {
					xmlData[idx] = string.Format("<{0}/>", reader.Name);
					idx++;
				}
				else {
					xmlData[idx] = string.Format("<{0}> ", reader.Name);
					idx++;
					
					reader.Read ();	
					if(reader.IsStartElement ()) {
						xmlData[idx] = string.Format("\r\n<{0}>", reader.Name);
						idx++;
					}					
					xmlData[idx] = reader.ReadString ();
					idx++;
				}
			}
		}
	}
}
