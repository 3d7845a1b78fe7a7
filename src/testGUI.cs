/*
 * Debug screen for in-app purchases. Start registers TestHandler with AndroidManager for purchase
 * callbacks and loads the character. OnGUI shows two AndroidManager logs with a buy button and an
 * item-use button, and Escape returns to the "Character" scene. A buy stores a transaction ID and
 * an item ID in shared static fields that the completion callback reads back.
 */
using UnityEngine;

public class testGUI : MonoBehaviour 
{	
	public class TestHandler : AndroidManager.Handler
	{
		public override void OnBillingSupported(string result)
		{
		}
		
		public override void OnRequestPurchaseResponseSuccess(string developerPayload)
		{
			
		}
		public override void OnRequestPurchaseResponseFailed(string reason)
		{
		}
		
		public override void OnRequestPurchaseResponse(string payload)
		{
			
		}
		public override void OnPurchaseStateChange(string payload)
		{
		}
		
		public override void OnItemPurchaseComplete()
		{
			// Each status this handler shows goes to the guiText of the scene object "GT_Debug",
			// which must exist.
			GameObject.Find("GT_Debug").guiText.text = "OnItemPurchaseComplete/" + TstoreTransaction.transactionID + "/" + TstoreTransaction.itemID;
			
			AndroidManager.GetInstance().sendItemUseWrapper(TstoreTransaction.itemID);
			
			// DBManager records the purchase and fills the current cash or an error message into
			// the static fields through its out parameters; either outcome replaces the debug
			// text.
			if(DBManager.instance.TstoreBilling(TstoreTransaction.transactionID ,TstoreTransaction.itemID , out TstoreTransaction.currentCash, out TstoreTransaction.error))
			{
				GameObject.Find("GT_Debug").guiText.text = "CASH : " + TstoreTransaction.currentCash;
			}
			else
			{
				GameObject.Find("GT_Debug").guiText.text = TstoreTransaction.error;
			}
		}
		
		public override void OnWholeQuery(string result)
		{
			
		}
		public override void OnItemUseQuery(string result)
		{
			
		}
		public override void OnItemAuthInfo(string result)
		{
			
		}
		public override void OnDlgError()
		{
			
		}
		public override void OnDlgPurchaseCancel()
		{
			
			GameObject.Find("GT_Debug").guiText.text = "CANCEL";
		}
		
		public override void OnPurchaseDismiss()
		{
			GameObject.Find("GT_Debug").guiText.text = "PurchaseDismiss";
		}
		public override void OnJoinDialogCancel()
		{
		}
		public override void OnDlgAutoPurchaseInfoCancel()
		{
		}
		public override void OnJuminNumberDlgCancel()
		{
			GameObject.Find("GT_Debug").guiText.text = "OnJuminNumberDlgCancel";
		}
		public override void OnError(string errorType)
		{
			
		}
	}
	
	/// <summary>
	/// One handler instance lives with this component and is handed to AndroidManager in Start.
	/// </summary>
	TestHandler _handler = new TestHandler();
	
	// Use this for initialization
	void Start () 
	{
		AndroidManager.GetInstance().SetHander(_handler);
		
		DBManager.instance.LoadCharacter();
	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel("Character");
		}
	}
	
	void OnGUI()
	{
		GUI.TextArea(new Rect(0,0,100,100),AndroidManager.GetInstance()._adfrescaLog);
		
		GUI.TextArea(new Rect(100,0,100,100),AndroidManager.GetInstance()._tstoreLog);
		
		if(GUI.Button(new Rect(0,200,100,100), "buy"))
		{
			string transactionID = DBManager.instance.GetTstoreTransactionID(CharacterScene.currentAccountCode);	
			
			// An empty transaction ID from DBManager for the current account means no purchase
			// dialog opens.
			if(transactionID != string.Empty)
			{
				// The IDs are stored before the dialog opens because OnItemPurchaseComplete reads
				// them back from these static fields.
				TstoreTransaction.transactionID = transactionID;
				TstoreTransaction.itemID = "YOUR_ITEM_ID";
				
				AndroidManager.GetInstance().popPurchaseDlgWrapper("YOUR_ITEM_ID", transactionID, string.Empty);
			}
		}
		
		if(GUI.Button(new Rect(100,300,100,100), "sendItemUseWrapper"))
		{
			// Sends item use directly, with no purchase step.
			AndroidManager.GetInstance().sendItemUseWrapper("YOUR_ITEM_ID");
		}
		
	}
}
