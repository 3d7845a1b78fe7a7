/*
 * Shows and hides a window that displays an account code by switching on or off the window's own
 * GUITexture, the named child textures and texts, and the MyGUIBtn input on its three buttons.
 * Awake calls Close, so the window starts hidden until Open is called. Open also fills the code
 * line with a localized label plus the given code, and the notice line with localized text. Every
 * child named here must exist, because each lookup is used directly.
 */
using UnityEngine;

public class MyAccountInfoWindow : MonoBehaviour
{
	private void Awake()
	{
		Close();
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void Open(string myAccountCode)
	{
		transform.guiTexture.enabled = true;
		MyGUIBtn btn = null;
		
		transform.FindChild("btn_close").guiTexture.enabled = true;
		btn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		// The texture and the button are switched separately, so a button can only be pressed
		// while Open has it enabled.
		btn.SetBtnEnable(true);
		
		transform.FindChild("btn_code_enter").guiTexture.enabled = true;
		btn = transform.FindChild("btn_code_enter").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);
		
		transform.FindChild("btn_code_send").guiTexture.enabled = true;
		btn = transform.FindChild("btn_code_send").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);
		
		transform.FindChild("code_bg").guiTexture.enabled = true;
		
		// locale dependent
		transform.FindChild("GT_STATIC_Code").guiText.enabled = true;
		// The label and code are joined with " : ", e.g. a code "AB12" shows after the localized
		// label and a colon.
		transform.FindChild("GT_STATIC_Code").guiText.text = Localization.WRD_MY_ACCOUNT_CODE() + " : " + myAccountCode;

		transform.FindChild("GT_STATIC_Notice").guiText.enabled = true;
		transform.FindChild("GT_STATIC_Notice").guiText.text = Localization.MSG_MY_ACCOUNT_CODE_NOTICE();
	}
	
	public void Close()
	{
		transform.guiTexture.enabled = false;
		MyGUIBtn btn = null;
		
		transform.FindChild("btn_close").guiTexture.enabled = false;
		btn = transform.FindChild("btn_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		transform.FindChild("btn_code_enter").guiTexture.enabled = false;
		btn = transform.FindChild("btn_code_enter").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		transform.FindChild("btn_code_send").guiTexture.enabled = false;
		btn = transform.FindChild("btn_code_send").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		transform.FindChild("code_bg").guiTexture.enabled = false;
		
		// locale dependent
		transform.FindChild("GT_STATIC_Code").guiText.enabled = false;
		// Close only hides the texts and leaves their content in place; Open writes them again
		// each time.
		transform.FindChild("GT_STATIC_Notice").guiText.enabled = false;
	}
}
