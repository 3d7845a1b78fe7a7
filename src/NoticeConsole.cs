/*
 * Shows a notice by enabling this object's GUI texture and setting its GT_Notice child's text.
 * HideMsg starts a countdown that Update runs down, hiding the texture and clearing the text once
 * it drops below zero. ShowMsg cancels any pending hide.
 */
using UnityEngine;

public class NoticeConsole : MonoBehaviour {
	
	bool _willHide = false;
	float _hideTime = 0.5f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (_willHide == true)
		{
			_hideTime -= Time.deltaTime;
			
			if (_hideTime < 0.0f)
			{
				transform.guiTexture.enabled = false;			
				transform.FindChild("GT_Notice").guiText.text = string.Empty;
				
				_willHide = false;
			}
		}
	}
	
	public void ShowMsg(string msg)
	{
		_willHide = false;
		transform.guiTexture.enabled = true;			
		transform.FindChild("GT_Notice").guiText.text = msg;
	}
	
	public void HideMsg(float time)
	{
		_willHide = true;
		_hideTime = time;
	}

}
