/*
 * Runs a character-creation screen. Start spawns a default preview model (knight, gender 1) and
 * scales the name box to the screen. Update handles the Escape key and turns the preview when one
 * finger swipes across the screen. OnGUI draws the name field on every GUI pass. Buttons report
 * their names through OnSceneGUI, which swaps the preview through SetPositionMySelectedCharacter,
 * marks tutorial steps, and on accept checks the name and passes it to DBManager. _classID,
 * _gender, stringToEdit and _classObjectSelected are the state these paths share.
 */
using UnityEngine;

/// <summary>
/// Serializable so that entries of the _classType array can be edited in the Unity inspector.
/// </summary>
[System.Serializable]
public class ClassType
{
    public string name;
    public int ID;
    public GameObject prefab;
    public string explanation;
}

public class CreateScene : MonoBehaviour 
{
	/// <summary>
	/// Static, so the value survives scene loads.
	/// </summary>
	public static string prevScene = "Character";
	/// <summary>
	/// Stays -1 only until Start sets it to the knight class.
	/// </summary>
	private int						_classID = -1;
	public int _gender = -1;
    public ClassType[] _classType;

    private GameObject _classObjectSelected;

	/// <summary>
	/// Last position of the first touch, used to measure how far the finger moved since the
	/// previous frame.
	/// </summary>
	private Vector2 TouchMoved;
	
	private string						stringToEdit = string.Empty;
	public GUIStyle						_myInputStyle;
	/// <summary>
	/// x and y are fractions of the screen size; width and height are pixels, scaled in Start by
	/// the pixel expand rate.
	/// </summary>
	public Rect							_inputBox;
	/// <summary>
	/// Maximum number of characters the name field accepts.
	/// </summary>
	public int							_inputStringCount;
	
	public AudioClip					_buttonClick;
	public Font							_fontBigSize;
	
	// Use this for initialization
	void Start () 
	{		
		_classID = (int)CharacterBase.eClassType.KNIGHT;
		_gender = 1;
		SetPositionMySelectedCharacter(_classID,1);

		//apply expand rate to _inputBox
		float pixelExpandLvl=DBManager.instance.GetScreenPixelExpandRate();
		// Only the size is scaled, and the fractional position is kept; for example, a width of
		// 200 at rate 2 becomes 400.
		_inputBox=new Rect(_inputBox.x,_inputBox.y,_inputBox.width*pixelExpandLvl,_inputBox.height*pixelExpandLvl);
		// Expand levels 3 and 4 both switch to the larger font; any other rate keeps the style's
		// own font.
		if(pixelExpandLvl==DBManager.instance.pixelExpandLvl3)
		{
			_myInputStyle.font=_fontBigSize;
		}
		else if(pixelExpandLvl==DBManager.instance.pixelExpandLvl4)
		{
			_myInputStyle.font=_fontBigSize;
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{		
		//if ESC, go back
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// With no characters saved there is no character list to return to, so the screen goes
			// back to Intro with auto login turned off.
			if(DBManager.instance.GetCharacterCount()<=0)
			{
				IntroScene._IsAutoLogin=false;
				Application.LoadLevel("Intro");
			}
			else
			{
				Application.LoadLevel("Character");
			}
		}

		// Only the first touch is read, and touch handling is skipped when there is none.
		if(Input.touchCount<=0) return;

		//touch
		//slide to rotate the selected character
		if(Input.GetTouch(0).phase==TouchPhase.Began)
		{
			TouchMoved=Input.GetTouch(0).position;
		}
		if(Input.GetTouch(0).phase==TouchPhase.Moved)
		{
			float prevX=TouchMoved.x;
			float currentX=Input.GetTouch(0).position.x;			
			// Positive when the finger moves left. For example, 300 to 280 gives 20, and 20 * 30 *
			// 0.016 s is about 9.6 degrees around world up.
			float rotlen=prevX-currentX;
			_classObjectSelected.transform.Rotate(Vector3.up, rotlen * 30.0f * Time.deltaTime, Space.World);	
			// Resets the reference point so the next Moved frame rotates only by the new distance.
			TouchMoved=Input.GetTouch(0).position;
		}
		if(Input.GetTouch(0).phase==TouchPhase.Ended)
		{
		}

	}
	void OnGUI() {
		 
		//find the position the textbox should be at, first by finding the screen co-ordinates of the top middle (width & height).
		float xPos = _inputBox.x * Screen.width - _inputBox.width / 2.0f;
		// GUI y is measured from the top while _inputBox.y is measured from the bottom. With
		// height 800, y 0.5 and box height 40, the result is 800 - (400 + 20) = 380.
		float yPos = Screen.height - (_inputBox.y * Screen.height + _inputBox.height / 2.0f);
		stringToEdit=GUI.TextField (new Rect (xPos, yPos, _inputBox.width, _inputBox.height), stringToEdit,_inputStringCount, _myInputStyle);
	
		// Any text in the field marks both steps complete, and this repeats on every GUI pass
		// while the text is there.
		if(stringToEdit != string.Empty)
		{
			SetTutorialComplete((int)TutorialManager.eTutorialID.SELECT_CLASS);
			SetTutorialComplete((int)TutorialManager.eTutorialID.CHARACTER_NAME);
		}
	}
	
	void SetPositionMySelectedCharacter(int classID,int gender)
	{
		// Removes the previous preview before a new one is spawned.
		Object.Destroy(_classObjectSelected);
		
		GameObject _classObject=GetClassPrefab(classID, gender);
		if(_classObject==null) return;
		
		// The preview is placed 1.8 units along +Z from the world origin.
		_classObjectSelected=(GameObject)Instantiate(_classObject,new Vector3(0.0f,0.0f,1.8f),Quaternion.identity);
		Vector3 charVectorToFace = new Vector3(0, 0, -1);
        Quaternion charTempRot = Quaternion.LookRotation(charVectorToFace);
        // Faces the model toward -Z, then tilts it -90 degrees around X.
        charTempRot *= Quaternion.Euler(-90, 0, 0);
        _classObjectSelected.transform.rotation = charTempRot;

		// Removes walking and HP bar behaviour from this preview instance only, so the prefab
		// keeps its components.
		CharacterWalk cw=(CharacterWalk)_classObjectSelected.transform.GetComponent("CharacterWalk");
       	Object.Destroy(cw);
	
		PlayerHPBar hpBar=(PlayerHPBar)_classObjectSelected.transform.GetComponent("PlayerHPBar");
		Object.Destroy(hpBar);
	
		CharacterBase cb = (CharacterBase)_classObjectSelected.GetComponent("CharacterBase");
        // Puts default equipment on the preview.
        cb.SetEquipmentDefault();
        SetCharacterInfoToGuiText(classID);
    }

    void SetCharacterInfoToGuiText(int classID)
    {
        SetCharacterInfoImg(classID);
    }
	
	GameObject GetClassPrefab(int classID, int gender)
    {
        ClassInfo classInfo = (ClassInfo)GameObject.Find("ClassInfo").GetComponent("ClassInfo");
        return classInfo.GetClassPrefab(classID, gender);
    }
	
	//http://answers.unity3d.com/questions/8027/is-it-possible-to-change-texture-at-runtime.html
	void SetCharacterInfoImg(int classID)
	{
		// Shows only the info image of the chosen class; any other class ID leaves the images as
		// they are.
		if(classID==(int)CharacterBase.eClassType.KNIGHT)
		{
			GameObject.Find("ch_info_priest").guiTexture.enabled=false;
			GameObject.Find("ch_info_archer").guiTexture.enabled=false;
			GameObject.Find("ch_info_knight").guiTexture.enabled=true;
		}
		else if(classID==(int)CharacterBase.eClassType.PRIEST)
		{
			GameObject.Find("ch_info_priest").guiTexture.enabled=true;
			GameObject.Find("ch_info_knight").guiTexture.enabled=false;
			GameObject.Find("ch_info_archer").guiTexture.enabled=false;
		}
		else if(classID==(int)CharacterBase.eClassType.ARCHER)
		{
			GameObject.Find("ch_info_priest").guiTexture.enabled=false;
			GameObject.Find("ch_info_knight").guiTexture.enabled=false;
			GameObject.Find("ch_info_archer").guiTexture.enabled=true;
		}
	}
	
	/// <summary>
	/// Takes a button name; IsButtonName plays the click sound only for the branch that matches.
	/// </summary>
	public void OnSceneGUI(string name)
	{
		if(IsButtonName(name,"knight_man"))
		{
			_classID=(int)CharacterBase.eClassType.KNIGHT;
			_gender=1;
			SetPositionMySelectedCharacter(_classID,_gender);
			SetTutorialComplete((int)TutorialManager.eTutorialID.SELECT_CLASS);
		}
		else if(IsButtonName(name,"btn_knight_woman"))
		{
			_classID=(int)CharacterBase.eClassType.KNIGHT;
			_gender=2;
			SetPositionMySelectedCharacter(_classID,_gender);
			SetTutorialComplete((int)TutorialManager.eTutorialID.SELECT_CLASS);
		}
		else if(IsButtonName(name,"priest_woman"))
		{
			_classID=(int)CharacterBase.eClassType.PRIEST;
			_gender=2;
            SetPositionMySelectedCharacter(_classID, _gender);
			SetTutorialComplete((int)TutorialManager.eTutorialID.SELECT_CLASS);
		}
		else if(IsButtonName(name,"btn_archer_man"))
		{
			_classID=(int)CharacterBase.eClassType.ARCHER;
			_gender=1;
            SetPositionMySelectedCharacter(_classID, _gender);
			SetTutorialComplete((int)TutorialManager.eTutorialID.SELECT_CLASS);
		}
		else if(IsButtonName(name,"btn_back"))
		{
			if(DBManager.instance.GetCharacterCount()<=0)
			{
				IntroScene.prevScene="CreateCharacter";
				IntroScene._IsAutoLogin=false;
				Application.LoadLevel("Intro");
			}
			else
			{
				Application.LoadLevel("Character");
			}
		}
		else if(IsButtonName(name,"btn_accept"))
		{
			// Pressing accept with an empty name does nothing.
			if(stringToEdit!=string.Empty)
			{
				// When the language is English, only ASCII letters and digits are allowed.
				if(Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH && !IsOnlyEnglish(stringToEdit))
				{
					GameObject _noticeConsole=GameObject.Find("NoticeConsole");
					NoticeConsole _noticeComponent=(NoticeConsole)_noticeConsole.transform.GetComponent(typeof(NoticeConsole));
					_noticeComponent.ShowMsg("Please use only English name");
					_noticeComponent.HideMsg(2);
				}
				else if(DBManager.instance.CheckValidName(stringToEdit))
                {
                    // At the character limit, the confirm step is marked before the creation
                    // attempt.
                    if (DBManager.instance.GetCharacterCount() >= DBManager.instance.MAX_CHARACTER)
                    {
                        SetTutorialComplete((int)TutorialManager.eTutorialID.COMFIRM);
                    }

					//delete useless space character
                    stringToEdit = stringToEdit.Trim();

					if(DBManager.instance.CreateCharacter(stringToEdit,_classID, _gender))
					{
                        SetTutorialComplete((int)TutorialManager.eTutorialID.COMFIRM);
                        CharacterScene.JustCreated = true;
						Application.LoadLevel("Character");
					}
					else
					{
						// A failed creation clears the field so the player has to type a new name.
						stringToEdit=string.Empty;
					}
				}
				else
				{
					//show message error
					GameObject _noticeConsole=GameObject.Find("NoticeConsole");
					NoticeConsole _noticeComponent=(NoticeConsole)_noticeConsole.transform.GetComponent(typeof(NoticeConsole));
					_noticeComponent.ShowMsg(Localization.MSG_NOT_VALID_NAME());
					_noticeComponent.HideMsg(2);
				}		
			}
		}
		else if(IsButtonName(name,"btn_page_prev"))
		{
		}
	}
	
	void AudioPlay(AudioClip audioClip)
	{
		// A missing "effSound" pref reads as 0, so sound plays only once it is set to 1.
		if(PlayerPrefs.GetInt("effSound")==1)
		{
			audio.PlayOneShot(audioClip);
		}
	}
	bool IsButtonName(string name,string menu)
	{
		if(name==menu)
		{
			AudioPlay(_buttonClick);
			return true;
		}
		return false;
	}

    void SetTutorialComplete(int toturial_id)
    {
        // Expects a TutorialManager on this same GameObject.
        TutorialManager TM = (TutorialManager)transform.GetComponent("TutorialManager");
        TM.SetTutorialComplete(toturial_id);
    }

    bool IsOnlyEnglish(string name)
    {
	    // Walks every character, so an empty string returns true. A space or any accented letter
	    // fails, for example "Bob 1" stops at the space.
	    for(int i=0;i<name.Length;i++)
	    {
		    int asciiCode=(int)name[i];
		    if(asciiCode>=48 && asciiCode <=57)
		    {
			    // 0~9
		    }
		    else if((asciiCode>=65 && asciiCode <=90))
		    {
			    // A~Z
		    }
		    else if(asciiCode>=97 && asciiCode <=122)
		    {
			    // a~z
		    }
		    else
		    {
			    return false;
		    }
	    }

	    return true;
    }
}
