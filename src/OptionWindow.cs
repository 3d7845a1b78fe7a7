/*
 * Shows and hides the scene object named "OptionWindow" together with its music, chat and
 * effect-sound check buttons and its confirm button. Awake hides it. Open shows each button, turns
 * its touch handling back on and sets its checked image from the matching PlayerPrefs flag. Close
 * reverses the visibility and touch handling. SetSoundOptionBtn, SetEffSoundOptionBtn and
 * SetChatOptionBtn each refresh one check image from PlayerPrefs and leave visibility as it is.
 */
using UnityEngine;

public class OptionWindow : MonoBehaviour {
	void Awake()
	{
		// Closing at Awake keeps the window hidden, and its buttons ignore touches until Open is
		// called.
		Close();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Open()
	{
		// The window is looked up by name in the scene rather than taken from this component's own
		// object, so a GameObject named "OptionWindow" with children of the names below must
		// exist.
		GameObject window = GameObject.Find("OptionWindow");
		
		//윈도우 이미지
		window.guiTexture.enabled = true;
		
		//사운드체크버튼
		window.transform.FindChild("btn_check_bgm").guiTexture.enabled = true;
		// The button must be enabled as well as shown, because MyGUIBtn.Update returns early while
		// disabled and a visible but disabled button would ignore touches.
		MyGUIBtn script = (MyGUIBtn)window.transform.FindChild("btn_check_bgm").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		
		if(IsSoundOn())
		{
			// SetCheckedButton swaps the image only if the button's _checkButton flag is set;
			// otherwise the call does nothing.
			script.SetCheckedButton(true);
		}
		else
		{
			script.SetCheckedButton(false);
		}
		
		window.transform.FindChild("btn_check_chat").guiTexture.enabled = true;
		script = (MyGUIBtn)window.transform.FindChild("btn_check_chat").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		
		if(IsChattingOn())
		{
			script.SetCheckedButton(true);
		}
		else
		{
			script.SetCheckedButton(false);
		}
		
		window.transform.FindChild("btn_check_eff_sound").guiTexture.enabled = true;
		script = (MyGUIBtn)window.transform.FindChild("btn_check_eff_sound").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
		
		if(IsEffSoundOn())
		{
			script.SetCheckedButton(true);
		}
		else
		{
			script.SetCheckedButton(false);
		}
		
		//컨펌버튼
		window.transform.FindChild("btn_confirm").guiTexture.enabled = true;
		script = (MyGUIBtn)window.transform.FindChild("btn_confirm").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(true);
	}
	
	public void Close()
	{
		GameObject window = GameObject.Find("OptionWindow");
		
		//윈도우 이미지
		window.guiTexture.enabled = false;
		
		//사운드버튼
		window.transform.FindChild("btn_check_bgm").guiTexture.enabled = false;
		MyGUIBtn script = (MyGUIBtn)window.transform.FindChild("btn_check_bgm").transform.GetComponent("MyGUIBtn");
		// Hiding the texture alone would leave an invisible button that still reacts to touches;
		// disabling it stops that.
		script.SetBtnEnable(false);
		
		window.transform.FindChild("btn_check_chat").guiTexture.enabled = false;
		script = (MyGUIBtn)window.transform.FindChild("btn_check_chat").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		
		window.transform.FindChild("btn_check_eff_sound").guiTexture.enabled = false;
		script = (MyGUIBtn)window.transform.FindChild("btn_check_eff_sound").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
		
		//컨펌버튼
		window.transform.FindChild("btn_confirm").guiTexture.enabled = false;
		script = (MyGUIBtn)window.transform.FindChild("btn_confirm").transform.GetComponent("MyGUIBtn");
		script.SetBtnEnable(false);
	}
	
	private bool IsSoundOn()
	{
		// 1은 사운드 ON이고, 0은 사운드 Mute
		int soundOn = PlayerPrefs.GetInt("Sound");
		
		// Only a stored value of exactly 1 counts as on. Any other value reads as off, including
		// the 0 that PlayerPrefs.GetInt returns for a missing key.
		if(soundOn == 1)
			return true;
		else
			return false;	
	}
	
	/// <summary>
	/// Reads the "effSound" key under the same rule that only 1 means on.
	/// </summary>
	private bool IsEffSoundOn()
	{
		// 1은 사운드 ON이고, 0은 사운드 Mute
		int soundOn = PlayerPrefs.GetInt("effSound");
		
		if(soundOn == 1)
			return true;
		else
			return false;	
	}
	
	/// <summary>
	/// Reads the "chatEnable" key under the same rule that only 1 means on.
	/// </summary>
	private bool IsChattingOn()
	{
		// 1은 채팅 ON이고, 0은 채팅 OFF
		int onChatting = PlayerPrefs.GetInt("chatEnable");
		
		if(onChatting == 1)
			return true;
		else
			return false;	
	}
	
	public void SetSoundOptionBtn()
	{
		// Updates only the music check image from the stored "Sound" flag; the window's visibility
		// and touch handling stay as they are.
		GameObject window = GameObject.Find("OptionWindow");
		
		//사운드버튼
		MyGUIBtn script = (MyGUIBtn)window.transform.FindChild("btn_check_bgm").transform.GetComponent("MyGUIBtn");

		if(IsSoundOn())
		{
			script.SetCheckedButton(true);
		}
		else
		{
			script.SetCheckedButton(false);
		}
	}
	
	public void SetEffSoundOptionBtn()
	{
		GameObject window = GameObject.Find("OptionWindow");
		
		//사운드버튼
		MyGUIBtn script = (MyGUIBtn)window.transform.FindChild("btn_check_eff_sound").transform.GetComponent("MyGUIBtn");

		if(IsEffSoundOn())
		{
			script.SetCheckedButton(true);
		}
		else
		{
			script.SetCheckedButton(false);
		}
	}
	
	public void SetChatOptionBtn()
	{
		GameObject window = GameObject.Find("OptionWindow");
		
		//채팅버튼
		MyGUIBtn script = (MyGUIBtn)window.transform.FindChild("btn_check_chat").transform.GetComponent("MyGUIBtn");

		if(IsChattingOn())
		{
			script.SetCheckedButton(true);
		}
		else
		{
			script.SetCheckedButton(false);
		}
	}
}
