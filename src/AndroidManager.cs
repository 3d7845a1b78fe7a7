/*
 * Bridges Unity to the Android activity. Awake fetches the current activity from UnityPlayer, and
 * the request methods call same-named Java methods on it for ads, in-app billing, on-demand store
 * purchases, authorization and ad redirects. Result methods take the outcome as a string, or with
 * no argument, and pass it to whichever Handler or MemorikiHandler is registered; when none is
 * set, the result is dropped. The log methods only store strings in public fields for other code
 * to read. GetInstance lazily creates a GameObject that carries this component and keeps returning
 * that instance.
 */
using UnityEngine;

public class AndroidManager : MonoBehaviour
{
	/// <summary>
	/// Receives billing and store results. A subclass is registered with SetHander, and each
	/// forwarding method below calls its counterpart here.
	/// </summary>
	public abstract class Handler
	{
		public abstract void OnBillingSupported(string result);
		public abstract void OnRequestPurchaseResponseSuccess(string developerPayload);
		public abstract void OnRequestPurchaseResponseFailed(string reason);
		public abstract void OnRequestPurchaseResponse(string payload);
		public abstract void OnPurchaseStateChange(string payload);
		public abstract void OnItemPurchaseComplete();
		public abstract void OnWholeQuery(string result);
		public abstract void OnItemUseQuery(string result);
		public abstract void OnItemAuthInfo(string result);
		public abstract void OnDlgError();
		public abstract void OnDlgPurchaseCancel();
		public abstract void OnPurchaseDismiss();
		public abstract void OnJoinDialogCancel();
		public abstract void OnDlgAutoPurchaseInfoCancel();
		public abstract void OnJuminNumberDlgCancel();
		public abstract void OnError(string errorType);
	}

	/// <summary>
	/// Receives authorization results and is registered with SetMemorikiHander.
	/// </summary>
	public abstract class MemorikiHandler
	{
		public abstract void OnMemorikiAuthorizeComplete(string result);
		public abstract void OnMemorikiAuthorizeCancel(string result);
		public abstract void OnMemorikiAuthorizeError(string result);
	}

	protected Handler _handler;
	protected MemorikiHandler _memorikiHandler;

	public void SetHander(Handler handler)
	{
		_handler = handler;
	}

	public void SetMemorikiHander(MemorikiHandler handler)
	{
		_memorikiHandler = handler;
	}
	public AndroidJavaObject currentActivity;

	private static AndroidManager _instance;

	public string _adfrescaLog = string.Empty;
	public string _tstoreLog = string.Empty;

	void Awake()
	{
		// Looks up the running Android activity once, so every later call reuses the same object.
		AndroidJavaClass _class = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = _class.GetStatic<AndroidJavaObject>("currentActivity");
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}


	////
	/// AD FRESCA
	public void ShowADFresca()
	{	
		// Returns quietly when no activity was found, so the ad request is skipped instead of
		// throwing.
		if (currentActivity == null)
		{
			return;
		}
		currentActivity.Call("ShowADFresca");
	}

	/// <summary>
	/// The argument is ignored, and a fixed marker is written to the log field.
	/// </summary>
	public void ADFrescaLoadedAD(string temp)
	{
		_adfrescaLog = "999";
	}

	public void ADFrescaClose(string temp)
	{
		_adfrescaLog = "888";
	}

	void ADFrescaLog (string log)
	{
		_adfrescaLog = log;
	}


	/////////// tstore ; inapp
	public void InitBilling()
	{
		// Unlike the guarded wrappers, this call, Buy_INAPP and InitTStore need currentActivity to
		// have been set by Awake.
		currentActivity.Call("InitBilling");
	}

	public void Buy_INAPP(string itemName, string developerPayload)
	{
		currentActivity.Call("Buy_INAPP", itemName, developerPayload);
	}


	public void BillingSupported(string result)
	{
		// Results that arrive before a handler is registered are dropped, not queued.
		if (_handler != null)
		{
			_handler.OnBillingSupported(result);
		}
	}
	
	public void RequestPurchaseResponseSuccess(string developerPayload)
	{
		if (_handler != null)
		{
			_handler.OnRequestPurchaseResponseSuccess(developerPayload);
		}
	}
	
	public void RequestPurchaseResponseFailed(string reason)
	{
		if (_handler != null)
		{
			_handler.OnRequestPurchaseResponseFailed(reason);
		}
	}


	////////// tstore ; ondemand
	/// InitTstore
	public void InitTStore(string appID, string ip, int port)
	{
		// A null ip becomes an empty string, so the Java method always receives a string.
		if (ip == null)
		{
			ip = string.Empty;
		}

		currentActivity.Call("initTStore", appID, ip, port);
	}

	public void popPurchaseDlgWrapper(string pID, string pTID, string pDBInfo)
	{
		if (currentActivity == null)
		{
			return;
		}
		currentActivity.Call("popPurchaseDlgWrapper", pID, pTID, pDBInfo);
	}

	public void sendItemAuthWrapper(string pID)
	{
		if (currentActivity == null)
		{
			return;
		}
		currentActivity.Call("sendItemAuthWrapper", pID);
	}

	public void sendItemWholeAuthWrapper()
	{
		if (currentActivity == null)
		{
			return;
		}
		currentActivity.Call("sendItemWholeAuthWrapper");
	}

	public void sendItemUseWrapper(string pID)
	{
		if (currentActivity == null)
		{
			return;
		}
		currentActivity.Call("sendItemUseWrapper", pID);
	}


	////////

	public void TStore(string temp)
	{
		_tstoreLog = temp;
	}

	public void OnItemPurchaseComplete ()
	{
		if (_handler != null)
		{
			_handler.OnItemPurchaseComplete();
		}
	}


	public void OnWholeQuery(string result)
	{
		if (_handler != null)
		{
			_handler.OnWholeQuery(result);
		}
	}

	public void OnItemUseQuery(string result)
	{
		if (_handler != null)
		{
			_handler.OnItemUseQuery(result);
		}
	}
	
	public void OnItemAuthInfo(string result)
	{
		if (_handler != null)
		{
			_handler.OnItemAuthInfo(result);
		}
	}
	
	public void OnDlgError ()
	{
		if (_handler != null)
		{
			_handler.OnDlgError();
		}
	}
	
	public void OnDlgPurchaseCancel ()
	{
		if (_handler != null)
		{
			_handler.OnDlgPurchaseCancel();
		}
	}

	public void OnPurchaseDismiss ()
	{
		if (_handler != null)
		{
			_handler.OnPurchaseDismiss();
		}
	}

	public void OnJoinDialogCancel ()
	{
		if (_handler != null)
		{
			_handler.OnJoinDialogCancel();
		}
	}

	public void OnDlgAutoPurchaseInfoCancel ()
	{
		if (_handler != null)
		{
			_handler.OnDlgAutoPurchaseInfoCancel();
		}
	}

	public void OnJuminNumberDlgCancel ()
	{
		if (_handler != null)
		{
			_handler.OnJuminNumberDlgCancel();
		}
	}
	

	public void OnError (string errorType)
	{
		if (_handler != null)
		{
			_handler.OnError(errorType);
		}
	}


	
	////// memoriki
	public void MemorikiAuthorize ()
	{
		if (currentActivity == null)
		{
			return;
		}
		currentActivity.Call("MemorikiAuthorize");
	}

	public void OnMemorikiAuthorizeComplete(string result)
	{
		if (_memorikiHandler != null)
		{
			_memorikiHandler.OnMemorikiAuthorizeComplete(result);
		}
		
	}
	public void OnMemorikiAuthorizeCancel(string result)
	{
		if (_memorikiHandler != null)
		{
			_memorikiHandler.OnMemorikiAuthorizeCancel(result);
		}
		
	}
	public void OnMemorikiAuthorizeError(string result)
	{
		if (_memorikiHandler != null)
		{
			_memorikiHandler.OnMemorikiAuthorizeError(result);
		}
		
	}
	
	// SMAAD
	public void AdvSmaad()
	{
		if (currentActivity == null)
		{
			return;
		}
		currentActivity.Call("AdvSmaad");
	}

	public void AdvSetRedirectScheme()
	{
		if (currentActivity == null)
		{
			return;
		}
		currentActivity.Call("AdvSetRedirectScheme");
	}
	
	public void AdvSetRedirectUrl()
	{
		if (currentActivity == null)
		{
			return;
		}
		currentActivity.Call("AdvSetRedirectUrl");
	}


	public static AndroidManager GetInstance()
	{
		if (_instance == null)
		{
			// AddComponent runs Awake immediately, so the returned instance already holds the
			// activity reference.
			_instance = (new GameObject("AndroidManager")).AddComponent<AndroidManager>();
		}
		
		return _instance;
	}
}
