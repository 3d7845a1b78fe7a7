/*
 * Chat scene with a ten-line scrolling view. Start connects the shared ChattingNetworkClient to
 * ChatServer's endpoint; Update polls one packet per frame and turns vertical touch drags into
 * scrolling; OnGUI draws the scaled input field; OnSceneGUI handles the send and back buttons by
 * name. Received lines go into _chatList, and SetChatList copies a window of it, starting at
 * _chatListIndex, into GT_ChatList0 to GT_ChatList9. OnDisable releases the client.
 */
using UnityEngine;
using System.Collections;

public class test : MonoBehaviour 
{
	const int MAX_CHAT_LIST_COUNT = 10;
	ChattingClientThread _chat;

	public GUIStyle _myInputStyle;
	public Vector3 _inputPos;
	public Rect _inputBox;
	public int _inputStringCount;

	protected string exampleText = string.Empty;
	protected string chattingstring = string.Empty;
	protected string userUID = string.Empty;
	protected string _transactionID = string.Empty;
	string stringToEdit = string.Empty;
	ArrayList _chatList = new ArrayList();
	int _chatListIndex = 0;

	Vector2 TouchMoved;
	Vector2 TouchBegan;
	
	// Use this for initialization
	void Start () 
	{
		Singleton<ChattingNetworkClient>.GetInstance().SettingServerInfo(
			ChatServer.IP, ChatServer.Port);
		Singleton<ChattingNetworkClient>.GetInstance().Begin();

		// _pixelExpand also scales the input field's position and size in OnGUI.
		_pixelExpand = DBManager.instance.GetScreenPixelExpandRate();
		
		if( _pixelExpand == DBManager.instance.pixelExpandLvl3 ||
		   _pixelExpand == DBManager.instance.pixelExpandLvl4)
		{
			_myInputStyle.font = _fontBigSize;
		}
	}
	
	public void OnSceneGUI(string name)
	{
		if(IsButtonName(name,"send"))
		{
			if( Version.LANGUAGE_ID == (int)Version.eLanguage.ENGLISH)
			{
				// In English mode only ASCII letters, digits, space and the symbols IsOnlyEnglish
				// lists may be sent; anything else shows a notice and sends nothing.
				if( !IsOnlyEnglish(stringToEdit))
				{
					GameObject console = GameObject.Find("NoticeConsole");
					NoticeConsole nc = console.transform.GetComponent("NoticeConsole") as NoticeConsole;
					nc.ShowMsg("Please use only English");
					nc.HideMsg( 2.0f );
					return;
				}
			}

			// Empty and all-space strings are rejected.
			if(stringToEdit.Trim() != string.Empty 
				&& CheckValidChat(stringToEdit))
			{
				Packet.CS_Request_Send_Chat sendPacket = new Packet.CS_Request_Send_Chat();
				// The current character name is prefixed, so a name Hero and text hi are sent as
				// "Hero : hi".
				sendPacket.chatData = CharacterScene.currentCharacterName + " : " + stringToEdit;
				Singleton<ChattingNetworkClient>.GetInstance().SendPacket(sendPacket);
				stringToEdit = string.Empty;
			}
			else
			{
				GameObject console = GameObject.Find("NoticeConsole");
				NoticeConsole nc = console.transform.GetComponent("NoticeConsole") as NoticeConsole;
				nc.ShowMsg( Localization.MSG_INVALID_CHAT() );
				nc.HideMsg( 2.0f );
			}
		}
		else if(IsButtonName(name,"btn_top_icon_back"))
		{
			Application.LoadLevel("Character");
		}
	}

	public AudioClip _buttonClick;

	void AudioPlay( AudioClip audioClip)
	{
		if( PlayerPrefs.GetInt("effSound") == 1)
			audio.PlayOneShot( audioClip);
	}

	bool IsButtonName( string name, string menu )
	{
		if( name == menu)
		{
			AudioPlay( _buttonClick);
			return true;
		}
		return false;
	}
		
	/// <summary>
	/// Rejects any text containing a newline; other control characters pass.
	/// </summary>
	bool CheckValidChat( string chat)
	{
		for( int i = 0; i < chat.Length; ++i)
		{
			if( chat[i] == '\n')
			{
				return false;
			}
		}
		
		return true;
	}

	public Font _fontBigSize;
	float _pixelExpand;

	void Update () 
	{
		Packet.PacketDefault recivePacket;
		if(Singleton<ChattingNetworkClient>.GetInstance().GetReciviePacket(out recivePacket))
		{
			switch((Packet.ePacket)recivePacket.packetType)
			{
			case Packet.ePacket.SC_Chatting:
				OnRecivePacket((Packet.SC_ChatingPacket)recivePacket);
				break;
			}
		}
		if (Input.touchCount == 0)
			return;


		Touch touch = Input.GetTouch (0);
		if (touch.phase == TouchPhase.Began) 
		{
			TouchBegan = Input.GetTouch (0).position;	
			TouchMoved = Input.GetTouch (0).position;
		}
		
		if (touch.phase == TouchPhase.Moved) 
		{
			TouchMoved = Input.GetTouch (0).position;			
		}

		// Drag distance as a fraction of screen height; on a 1000-pixel screen a 150-pixel drag
		// gives 0.15 and moves the window one entry.
		float axis = (TouchMoved.y - TouchBegan.y)/Screen.height;

		if (axis > 0.1f) {
			// Resetting the start point makes each further tenth of the screen scroll one more
			// entry.
			TouchBegan = TouchMoved;

			_chatListIndex ++;
			SetChatList();
		}
		
		if (axis < -0.1f) {
			TouchBegan = TouchMoved;
	
			_chatListIndex --;
			SetChatList();
		}


	}
	
	void OnRecivePacket( Packet.SC_ChatingPacket packet)
	{
		while( packet.chattingList.Count > 0)
		{
			string recieve = packet.chattingList.Dequeue();
			UnityEngine.Debug.Log( recieve );

			// Past 2000 stored lines the whole history is dropped before adding, so the list then
			// holds only the new line.
			if( _chatList.Count > 2000 )
				_chatList.Clear();

			_chatList.Add( recieve );

			// Each new line snaps the window to the newest ten: with 15 lines the index becomes 5,
			// showing entries 5 to 14.
			if( _chatList.Count > MAX_CHAT_LIST_COUNT)
			{
				_chatListIndex = _chatList.Count - MAX_CHAT_LIST_COUNT;
			}

			SetChatList();
		}
	}

	void SetChatList()
	{
		// Clear.
		for( int i = 0; i < MAX_CHAT_LIST_COUNT; ++i)
			GameObject.Find("GT_ChatList" + i.ToString()).guiText.text = string.Empty;

		if( _chatListIndex < 0)
		{
			_chatListIndex = 0;
		}

		// Keeps the window from running past the last line; with fewer than ten lines this makes
		// the index negative, e.g. 3 lines give -7.
		if( _chatListIndex + MAX_CHAT_LIST_COUNT > _chatList.Count)
		{
			_chatListIndex = _chatList.Count - MAX_CHAT_LIST_COUNT;
		}

		int _start = _chatListIndex;

		// The negative index is floored only for display, so with 3 lines entries 0 to 2 fill the
		// first three labels and the rest stay empty.
		if( _start < 0)
			_start = 0;

		int _end = _start + MAX_CHAT_LIST_COUNT;
		if( _end > _chatList.Count)
			_end = _chatList.Count;

		if( _start >= _end )
			return;

		for( int i = 0; i < MAX_CHAT_LIST_COUNT; ++ i)
		{
			GameObject.Find("GT_ChatList" + i.ToString()).guiText.text = (string)_chatList[_start];

			_start++;

			if( _start >= _end )
				break;
		}
	}

	bool IsOnlyEnglish( string chat)
	{
		for( int i =0; i < chat.Length; ++i)
		{
			// The ranges below are the ASCII codes for 0-9, A-Z and a-z.
			int code = (int)chat[i];
		
			// number
			if( code >= 48 && code <= 57)
				continue;
			
			// capital
			if( code >= 65 && code <= 90)
				continue;
			
			// low capital
			if( code >= 97 && code <= 122)
				continue;
			
			// @ . _ - 
			if( chat[i] == '@' || chat[i] == '.' || chat[i] == '_' || chat[i] == '-' || chat[i] == ' '
			    || chat[i] == '^' || chat[i] == '$' || chat[i] == '!' || chat[i] == '?')
				continue;
			
			return false;
		}
		return true;
	}

	void OnGUI() 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel("Character");
		}
		
		// _inputPos is a screen fraction and _inputBox an offset and size in base pixels scaled by
		// _pixelExpand; _inputPos.x 0.5 on an 800-wide screen with _inputBox.x 10 and expand 2
		// gives x 420.
		float xRect = _inputPos.x * Screen.width  + _inputBox.x * _pixelExpand; 
		float yRect = _inputPos.y * Screen.height + _inputBox.y * _pixelExpand; 
		
		float widthRect  = _inputBox.width * _pixelExpand;
		float heightRect = _inputBox.height * _pixelExpand;
		
		stringToEdit = GUI.TextField( new Rect( xRect, yRect, widthRect, heightRect), 
		                             stringToEdit, _inputStringCount, _myInputStyle); 
	}

	void OnDisable()
	{
		Singleton<ChattingNetworkClient>.GetInstance().Release();
		Debug.Log("Destory");
	}
}
