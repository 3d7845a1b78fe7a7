/*
 * Routes a GUI click name to the OnSceneGUI of the scene component chosen by _sceneScriptName,
 * looked up on the same GameObject. The string is compared with each known scene name in turn, and
 * a name that matches none does nothing.
 */
using UnityEngine;

public class SceneBase : MonoBehaviour {

    /// <summary>
    /// Must match one of the names checked in OnSceneGUI exactly, case included.
    /// </summary>
    public string _sceneScriptName;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	// Scene GUI에서 발생하는 클릭 이벤트를 각 Scene의 이벤트로 위임한다.
    public void OnSceneGUI(string gui_name)
    {
        // If the named component is not on this GameObject, GetComponent returns null, the as cast
        // gives null and the call throws.
        if (_sceneScriptName == "CharacterScene")
        {
            CharacterScene script =
                transform.GetComponent("CharacterScene") as CharacterScene;
            script.OnSceneGUI(gui_name);
        }
        else if (_sceneScriptName == "CreateScene")
        {
            CreateScene script =
                transform.GetComponent("CreateScene") as CreateScene;
            script.OnSceneGUI(gui_name);
        }
		else if (_sceneScriptName == "ShopScene")
		{
			ShopScene script =
				transform.GetComponent("ShopScene") as ShopScene;
			script.OnSceneGUI(gui_name);
		}
		else if (_sceneScriptName == "WorldMapScene")
		{
			WorldMapScene script =
				transform.GetComponent("WorldMapScene") as WorldMapScene;
			script.OnSceneGUI(gui_name);
		}
		else if (_sceneScriptName == "IntroScene")
		{
			IntroScene script =
				transform.GetComponent("IntroScene") as IntroScene;
			script.OnSceneGUI(gui_name);
		}
		else if (_sceneScriptName == "LoginScene")
		{
			LoginScene script =
				transform.GetComponent("LoginScene") as LoginScene;
			script.OnSceneGUI(gui_name);
		}
		else if (_sceneScriptName == "AccountScene")
		{
			AccountScene script =
				transform.GetComponent("AccountScene") as AccountScene;
			script.OnSceneGUI(gui_name);
		}
		else if (_sceneScriptName == "ResultScene")
		{
			ResultScene script =
				transform.GetComponent("ResultScene") as ResultScene;
			script.OnSceneGUI(gui_name);
		}
		else if (_sceneScriptName == "GameScene")
		{
			GameScene script =
				transform.GetComponent("GameScene") as GameScene;
			script.OnSceneGUI(gui_name);
		}
		else if (_sceneScriptName == "RankingScene")
		{
			RankingScene script =
				transform.GetComponent("RankingScene") as RankingScene;
			script.OnSceneGUI(gui_name);
		}
		else if (_sceneScriptName == "PrologueScene")
		{
			PrologueScene script =
				transform.GetComponent("PrologueScene") as PrologueScene;
			script.OnSceneGUI(gui_name);
		}
		else if (_sceneScriptName == "FriendListScene")
		{
			FriendListScene script =
				transform.GetComponent("FriendListScene") as FriendListScene;
			script.OnSceneGUI(gui_name);
		}
		else if (_sceneScriptName == "MailBoxScene")
		{
			MailBoxScene script =
				transform.GetComponent("MailBoxScene") as MailBoxScene;
			script.OnSceneGUI(gui_name);
		}
		else if (_sceneScriptName == "ChatScene")
		{
			// ChatScene is handled by the component named test.
			test script =
				transform.GetComponent("test") as test;
			script.OnSceneGUI(gui_name);
		}
		else if (_sceneScriptName == "ZendeviaIntroScene")
		{
			ZendeviaIntroScene script =
				transform.GetComponent("ZendeviaIntroScene") as ZendeviaIntroScene;
			script.OnSceneGUI(gui_name);
		}
        else if (_sceneScriptName == "AuctionScene")
        {
            AuctionScene script = 
                        transform.GetComponent("AuctionScene") as AuctionScene;
            script.OnSceneGUI(gui_name);
        }
		else if (_sceneScriptName == "TownScene")
		{
			TownScene script =
				transform.GetComponent("TownScene") as TownScene;
			script.OnSceneGUI(gui_name);
		}
	}
}
