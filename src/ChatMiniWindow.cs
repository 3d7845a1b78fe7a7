/*
 * Shows incoming chat lines in the ChattingBar GUI for a few seconds. Start reads the chatEnable
 * preference and, only when it is enabled, points the ChattingNetworkClient singleton at
 * ChatServer and begins it. Update polls one received packet per frame, displays its text, and
 * hides the bar once the display time runs out. OnDisable releases the client.
 */
using UnityEngine;

public class ChatMiniWindow : MonoBehaviour 
{
    /// <summary>
    /// Display time of the current line; 0 means nothing is showing and the timer is idle.
    /// </summary>
    float _chatPrintTime;
    float _accumTime;
    bool _chatEnable = true;

	void Start () 
    {				
        OptionCheck();

        if (_chatEnable == true)
        {
            Singleton<ChattingNetworkClient>.GetInstance().SettingServerInfo(ChatServer.IP, ChatServer.Port);
            Singleton<ChattingNetworkClient>.GetInstance().Begin();
        }

        GameObject chatWindow = GameObject.Find("ChattingBar");    

        chatWindow.guiTexture.enabled = false;

        GameObject chatText = chatWindow.transform.FindChild("GT_Chat").gameObject;
        chatText.guiText.text = string.Empty;
	}

	void Update () 
    {                
        if (_chatEnable == true)
        {
            Packet.PacketDefault recivePacket = null;
            if (Singleton<ChattingNetworkClient>.GetInstance().GetReciviePacket(out recivePacket))
            {
                switch (recivePacket.packetType)
                {
                    case (int)Packet.ePacket.SC_Chatting:
                        OnRecivePacket((Packet.SC_ChatingPacket)recivePacket);
                        break;
                }
            }
        }

        if (_chatPrintTime != 0.0f)
        {
            _accumTime += Time.deltaTime;
            if (_chatPrintTime < _accumTime)
            {
                GameObject chatWindow = GameObject.Find("ChattingBar");
                chatWindow.guiTexture.enabled = false;

                GameObject chatText = chatWindow.transform.FindChild("GT_Chat").gameObject;
                chatText.guiText.text = string.Empty;

                _chatPrintTime = 0.0f;
            }
        }
	}

    void OnRecivePacket(Packet.SC_ChatingPacket packet)
    {
        if (_chatEnable == true)
        {
            // Every queued line is written in turn, so only the last one stays visible, and each
            // line restarts the 3-second timer. For example, three lines in one packet leave the
            // third on screen for 3 seconds.
            while (packet.chattingList.Count > 0)
            {
                string text = packet.chattingList.Dequeue();
                
                GameObject chatWindow = GameObject.Find("ChattingBar");
                chatWindow.guiTexture.enabled = true;

                GameObject chatText = chatWindow.transform.FindChild("GT_Chat").gameObject;
                chatText.guiText.text = text;                
                
                _chatPrintTime = 3.0f;
                _accumTime = 0.0f;
            }
        }
    }

    void OptionCheck()
    {
        // On first run, chat is stored as enabled.
        if (PlayerPrefs.HasKey("chatEnable") == false)
        {
            PlayerPrefs.SetInt("chatEnable", 1);
            PlayerPrefs.Save();
        }

        int chatEnable = PlayerPrefs.GetInt("chatEnable");
        if (chatEnable == 1)
        {
            _chatEnable = true;
        }
        else
        {
            _chatEnable = false;
        }
    }

    /// <summary>
    /// Flips the option and saves it. The client is started only in Start, so turning chat on here
    /// only resumes polling; turning it off stops polling and display of new lines at once.
    /// </summary>
    public void SetEnableOption()
    {
        _chatEnable = !_chatEnable;

        if (_chatEnable == true)
        {
            PlayerPrefs.SetInt("chatEnable", 1);
            PlayerPrefs.Save();   
        }
        else
        {
            PlayerPrefs.SetInt("chatEnable", 0);
            PlayerPrefs.Save();   
        }
    }

    void OnDisable()
    {
        Singleton<ChattingNetworkClient>.GetInstance().Release();
    }
}
