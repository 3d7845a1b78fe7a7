/*
 * Shows or hides the main menu by finding the scene object named "MainMenuWindow" and switching
 * its GUI texture and thirteen named child buttons together. Open and Close mirror each other. For
 * each child they set guiTexture.enabled and call SetBtnEnable on its MyGUIBtn component with the
 * same flag, so the drawn texture and the button's own enable state stay in step. Nothing is
 * cached: every call finds the window and each child again by name, so the scene's object names
 * must match the strings here exactly.
 */
using UnityEngine;

public class MainMenuWindow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Open(){
		// GameObject.Find searches only active objects. Close turns textures off but never
		// deactivates the object, so a later Open can still find it. If no such object exists,
		// menu is null and the next line throws.
		GameObject menu = GameObject.Find("MainMenuWindow"); 
		menu.guiTexture.enabled = true;

		// Each button takes two steps: its GUITexture is shown, then its MyGUIBtn is enabled. If a
		// child is missing, the throw comes partway through, and the buttons already handled stay
		// shown.
		menu.transform.FindChild("btn_menu_close").guiTexture.enabled = true;
		// GetComponent looks up the component by its type name, and the as cast gives null rather
		// than a cast exception when the component is absent. In that case SetBtnEnable throws on
		// the next line.
		MyGUIBtn btn = menu.transform.FindChild("btn_menu_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);

		menu.transform.FindChild("btn_menu_option").guiTexture.enabled = true;
		btn = menu.transform.FindChild("btn_menu_option").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);

		menu.transform.FindChild("btn_menu_help").guiTexture.enabled = true;
		btn = menu.transform.FindChild("btn_menu_help").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);

		menu.transform.FindChild("btn_menu_shop").guiTexture.enabled = true;
		btn = menu.transform.FindChild("btn_menu_shop").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);

		menu.transform.FindChild("btn_menu_auction").guiTexture.enabled = true;
		btn = menu.transform.FindChild("btn_menu_auction").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);

		menu.transform.FindChild("btn_menu_challenge").guiTexture.enabled = true;
		btn = menu.transform.FindChild("btn_menu_challenge").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);

		menu.transform.FindChild("btn_menu_chat").guiTexture.enabled = true;
		btn = menu.transform.FindChild("btn_menu_chat").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);

		menu.transform.FindChild("btn_menu_guild").guiTexture.enabled = true;
		btn = menu.transform.FindChild("btn_menu_guild").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);

		menu.transform.FindChild("btn_menu_mailbox").guiTexture.enabled = true;
		btn = menu.transform.FindChild("btn_menu_mailbox").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);

		menu.transform.FindChild("btn_menu_ranking").guiTexture.enabled = true;
		btn = menu.transform.FindChild("btn_menu_ranking").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);

		menu.transform.FindChild("btn_menu_friends").guiTexture.enabled = true;
		btn = menu.transform.FindChild("btn_menu_friends").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);

		menu.transform.FindChild("btn_menu_main").guiTexture.enabled = true;
		btn = menu.transform.FindChild("btn_menu_main").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);

		// The stage button is the last of the thirteen. Close walks the same names in the same
		// order.
		menu.transform.FindChild("btn_menu_stage").guiTexture.enabled = true;
		btn = menu.transform.FindChild("btn_menu_stage").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(true);
	}

	/// <summary>
	/// Undoes Open over the same thirteen child names. A button added to only one of the two
	/// methods would stay visible after Close, or stay hidden after Open.
	/// </summary>
	public void Close(){
		GameObject menu = GameObject.Find("MainMenuWindow"); 

		// The window texture is hidden before the children. An exception on a later child leaves
		// the window hidden while the remaining buttons are still shown and enabled.
		menu.guiTexture.enabled = false;

		menu.transform.FindChild("btn_menu_close").guiTexture.enabled = false;
		MyGUIBtn btn = menu.transform.FindChild("btn_menu_close").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		menu.transform.FindChild("btn_menu_option").guiTexture.enabled = false;
		btn = menu.transform.FindChild("btn_menu_option").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		menu.transform.FindChild("btn_menu_help").guiTexture.enabled = false;
		btn = menu.transform.FindChild("btn_menu_help").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		menu.transform.FindChild("btn_menu_shop").guiTexture.enabled = false;
		btn = menu.transform.FindChild("btn_menu_shop").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		menu.transform.FindChild("btn_menu_auction").guiTexture.enabled = false;
		btn = menu.transform.FindChild("btn_menu_auction").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		menu.transform.FindChild("btn_menu_challenge").guiTexture.enabled = false;
		btn = menu.transform.FindChild("btn_menu_challenge").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		menu.transform.FindChild("btn_menu_chat").guiTexture.enabled = false;
		btn = menu.transform.FindChild("btn_menu_chat").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		menu.transform.FindChild("btn_menu_guild").guiTexture.enabled = false;
		btn = menu.transform.FindChild("btn_menu_guild").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		menu.transform.FindChild("btn_menu_mailbox").guiTexture.enabled = false;
		btn = menu.transform.FindChild("btn_menu_mailbox").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		menu.transform.FindChild("btn_menu_ranking").guiTexture.enabled = false;
		btn = menu.transform.FindChild("btn_menu_ranking").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		menu.transform.FindChild("btn_menu_friends").guiTexture.enabled = false;
		btn = menu.transform.FindChild("btn_menu_friends").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		menu.transform.FindChild("btn_menu_main").guiTexture.enabled = false;
		btn = menu.transform.FindChild("btn_menu_main").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
		
		menu.transform.FindChild("btn_menu_stage").guiTexture.enabled = false;
		btn = menu.transform.FindChild("btn_menu_stage").transform.GetComponent("MyGUIBtn") as MyGUIBtn;
		btn.SetBtnEnable(false);
	}
}
