/*
 * Draws a square button at the top-left corner of the screen and opens the portal app when it is
 * clicked. Update recomputes the button's size every frame from the current screen resolution. The
 * dialog and logout handlers have empty bodies.
 */
using UnityEngine;

public class MobageButton : MonoBehaviour 
{
	public GUISkin customSkin;
	public int communityButtonWidth;
	public int communityButtonHeight;

	void Start ()
	{

	}
	
	// 解像度に応じて値変える
	void Update ()
	{
		int width = Screen.width;
		int height = Screen.height;
		
		double buttonBaseSize = 0.0f;
		if(width > height)
		{
			buttonBaseSize = height;
		}
		else
		{
			buttonBaseSize = width;
		}
		
		// The side is 0.11875 of the shorter screen edge, cut down to a whole pixel. For 1280x720
		// that is 720 × 0.11875 = 85.5, which becomes 85.
		buttonBaseSize = buttonBaseSize * 0.11875;
		
		communityButtonWidth = (int)buttonBaseSize;
		communityButtonHeight = (int)buttonBaseSize;
	}


	void OnGUI() 
	{
		if (makeMobageButton())
		{
			string message = "SampleApp ; Message From MobageService.launchPortalApp(); ";
			Debug.Log (message);

			launchPortalApp();
		}
	}

	public void onDialogComplete()
	{
	}

	public void onPortalDismiss()
	{
	}

	public void onLogoutComplete()
	{
	}
	
	public void onLogoutCancel()
	{
	}

#region Private Functions
	private bool makeMobageButton()
	{
		bool button = true;
		
		GUI.skin = customSkin;
		// GUI.Button returns true only on the OnGUI pass where the click completes. The label is
		// empty, so the look comes entirely from customSkin.
		button = GUI.Button (new Rect (0, 0, communityButtonWidth, communityButtonHeight), string.Empty);
		return button;
	}
	
	private void launchPortalApp()
	{
		// onPortalDismiss is passed as the dismissal callback, and its body is empty.
		MobageService.launchPortalApp(new DialogCompleteCallBackLib.onDismiss (onPortalDismiss));
	}
#endregion
}
