/*
 * Steps through a fixed sequence of prologue pages, where each page shows a localized chapter
 * title, a story text and a character texture taken from the same index. Start fills two parallel
 * lists and shows page 0. OnSceneGUI receives button names, moves the shared prologueIndex forward
 * or back, and redraws the page. Skipping, or pressing next on the last page, stores
 * PrologueComplete=1 in PlayerPrefs and loads the Character scene.
 */
using UnityEngine;
using System.Collections;

public class PrologueScene : MonoBehaviour {

	/// <summary>
	/// Holds 17 story texts. _prologueTitle and the character array are read at the same index, so
	/// the title list needs 17 entries and character needs at least 17.
	/// </summary>
	private ArrayList _storyComments = new ArrayList();
	private ArrayList _prologueTitle = new ArrayList();
	private int prologueIndex;
	public Texture2D[] character;
	public AudioClip _buttonClick;

	// Use this for initialization
	void Start () {
		_storyComments.Add(Localization.PROLOGUE_1_1());
		_storyComments.Add(Localization.PROLOGUE_1_2());
		_storyComments.Add(Localization.PROLOGUE_1_3());
		
		_storyComments.Add(Localization.PROLOGUE_2_1());
		_storyComments.Add(Localization.PROLOGUE_2_2());
		_storyComments.Add(Localization.PROLOGUE_2_3());
		_storyComments.Add(Localization.PROLOGUE_2_4());
		
		_storyComments.Add(Localization.PROLOGUE_3_1());
		_storyComments.Add(Localization.PROLOGUE_3_2());
		_storyComments.Add(Localization.PROLOGUE_3_3());
		
		_storyComments.Add(Localization.PROLOGUE_4_1());
		_storyComments.Add(Localization.PROLOGUE_4_2());
		_storyComments.Add(Localization.PROLOGUE_4_3());
		
		_storyComments.Add(Localization.PROLOGUE_5_1());
		_storyComments.Add(Localization.PROLOGUE_5_2());
		_storyComments.Add(Localization.PROLOGUE_5_3());
		_storyComments.Add(Localization.PROLOGUE_5_4());
		
		//Title
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_0());
		
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_1());
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_1());
		
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_2());
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_2());
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_2());
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_2());
		
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_3());
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_3());
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_3());
		
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_4());
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_4());
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_4());

		_prologueTitle.Add(Localization.PROLOGUE_TITLE_5());
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_5());
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_5());
		_prologueTitle.Add(Localization.PROLOGUE_TITLE_5());
		
		// prologueIndex starts at its default of 0, so the first page is shown.
		SetPrologueComments(prologueIndex);
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Escape leaves without setting PrologueComplete, so the intro scene will send the player
        // to the prologue again after the next login.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel("Character");
        }	
	}

	public void OnSceneGUI(string name)
	{
		if(IsButtonName(name, "btn_skip"))
		{
			PlayerPrefs.SetInt("PrologueComplete", 1);
			PlayerPrefs.Save();	
			Application.LoadLevel("Character");
		}
		else if(IsButtonName(name, "btn_next"))
		{
			// Pressing next on page 16 raises the index to 17, which passes Count-1 (16) and ends
			// the prologue. The index is not reset because the scene is left.
			prologueIndex++;
			
			if(_storyComments.Count-1 < prologueIndex)
			{
				PlayerPrefs.SetInt("PrologueComplete", 1);
				PlayerPrefs.Save();		
				Application.LoadLevel("Character");
			}
			else
			{
				SetPrologueComments(prologueIndex);
			}

		}
		else if(IsButtonName(name, "btn_prev"))
		{
			prologueIndex--;
			
			// Clamping means that pressing prev on page 0 just redraws page 0.
			if(0 > prologueIndex)
			{
				prologueIndex = 0;
			}
			
			SetPrologueComments(prologueIndex);			
		}
	}
	
	private void AudioPlay(AudioClip audioClip)
    {
        // Plays only when effSound is exactly 1. A missing key reads as 0, so the click is silent
        // until the setting is stored.
        if (PlayerPrefs.GetInt("effSound") == 1)
            audio.PlayOneShot(audioClip);
    }
	
	bool IsButtonName(string name, string menu)
	{
		// A click sound plays only on a match, so the chain of checks in OnSceneGUI plays at most
		// one sound per call.
		if(name == menu)
		{
			AudioPlay(_buttonClick);
			return true;
		}
		else
		{
			return false;
		}
	}
	
	void SetPrologueComments(int index)
	{
		// The three objects are looked up by name on every call, so they must exist in the scene
		// under these exact names.
		GameObject.Find("GT_Chapter").guiText.text = (string)_prologueTitle[index];
		GameObject.Find("GT_Comments").guiText.text = (string)_storyComments[index];
		GameObject.Find("character").guiTexture.texture = character[index];
	}
}
