/*
 * Global static settings read by other code: market, version strings, web root, platform tag, UI
 * language, server endpoints and TstoreTransaction's shared fields. LANGUAGE_ID starts as KOREA,
 * so the English-only checks in GameManger.LoadLevel and test.OnSceneGUI stay off unless it is
 * changed.
 */
using UnityEngine;

public class Version {

	public static int MARKET = 0; // GOOGLEPLAY = 0, TSTORE = 1
	public enum eMarket
	{	
		GOOGLEPLAY = 0,
		TSTORE = 1
	};
	public static string VERSION = "1.2";
	public static int VERSION_NUMBER = 62;
	public static string VERSION_STRING = "1.3.11";
	public static string URL_ROOT = "http://game.example/mobile/";
	public static string PLATFORM = "ZENDEVIA";
	public static int LANGUAGE_ID = (int)eLanguage.KOREA;
	public enum eLanguage
	{	
		ENGLISH = 0,
		KOREA = 1,
		JAPAN = 2,
		HK = 3,
		THAI = 4,
		PHILHIPPINE = 5
	};
}

public class TstoreTransaction
{
	public static string transactionID = string.Empty;
	public static string itemID = string.Empty;
	public static int currentCash = 0;
	public static string error = string.Empty;
}

public class ChatServer
{
	public static string IP = "203.0.113.10";
	public static int Port = 10808;
}

public class BillingServer
{
	public static string IP = "203.0.113.20";	
	public static int Port = 10809;	
}
