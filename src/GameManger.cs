/*
 * Static helpers for scene loading and debug text. LoadLevel keeps characters below level 5 out of
 * the Auction scene only while Version.LANGUAGE_ID is English, showing a notice for three seconds
 * instead of loading.
 */
using UnityEngine;

public class GameManger {
	public static void LoadLevel( string scene )
	{
		int index = DBManager.instance.GetSelectedCharacterIndex();
		int currentUserLevel = DBManager.instance.GetLevel(index);
		
		// 임시 언어기능.. 영어가 아니라면 레벨이 낮아도 옥션하우스에 들어갈 수 있게.
		if( currentUserLevel < 5 && scene == "Auction" &&
		   Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH )
		{
			GameObject console = GameObject.Find("NoticeConsole");
			NoticeConsole nc = console.transform.GetComponent("NoticeConsole") as NoticeConsole;
			nc.ShowMsg("Under lv.5 can't enter auction house" );
			nc.HideMsg( 3.0f );
		}
		else
		{
			Application.LoadLevel( scene );
		}
	}

	public static void DebugPrint( string debug )
	{
		GameObject.Find("GT_Debug").guiText.text = debug;
	}
}
