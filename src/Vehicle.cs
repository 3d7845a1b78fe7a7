/*
 * Simple chat screen. Start points the shared ChattingNetworkClient singleton at a chat server and
 * starts it, Update polls for a received packet each frame and appends its chat lines to a text
 * area, and OnGUI draws that area with clear and send controls. OnDisable releases the client, so
 * the connection lasts only while this component is enabled. Escape returns to the Character
 * scene.
 */
using UnityEngine;

public class Vehicle : MonoBehaviour {
	protected string exampleText = string.Empty;
	protected string chattingstring = string.Empty;

	// Use this for initialization
	void Start () 
	{
		Singleton<ChattingNetworkClient>.GetInstance().SettingServerInfo("203.0.113.10",10808);
		Singleton<ChattingNetworkClient>.GetInstance().Begin();
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel("Character");
		}

		Packet.PacketDefault recivePacket;
		// At most one packet is taken per frame, so a backlog drains one packet per Update.
		if(Singleton<ChattingNetworkClient>.GetInstance().GetReciviePacket(out recivePacket))
		{
			if(recivePacket.packetType == (uint)Packet.ePacket.SC_Chatting)
			{
				Packet.SC_ChatingPacket reciveChattingPacket = (Packet.SC_ChatingPacket)recivePacket;
				_BasePacketParsing(reciveChattingPacket);
			}
		}
	}

	bool _BasePacketParsing(Packet.PacketDefault recivePacket)
	{
		switch( (Packet.ePacket)recivePacket.packetType )
		{
		case Packet.ePacket.SC_Chatting:
			{
				OnRecivePacket( 
					(Packet.SC_ChatingPacket)recivePacket );
				
				return true;
			}
		default:
			break;
		}
		
		return false;
	}
	
	void OnRecivePacket( Packet.SC_ChatingPacket packet)
	{
		UnityEngine.Debug.Log( "recieved");
		// One packet can carry several lines; each is dequeued and appended after a newline, so
		// the text always begins with an empty line.
		while( packet.chattingList.Count > 0)
		{
			string recieve = packet.chattingList.Dequeue();
			UnityEngine.Debug.Log( recieve);
			exampleText = exampleText + '\n' + recieve;
		}
	}

	void OnGUI() 
	{
		float xPixCount = 50;
		float yPixCount = 8;

		GUI.TextArea( new UnityEngine.Rect( 0, 0, xPixCount + 100, yPixCount+100), exampleText);

		if( GUI.Button( new UnityEngine.Rect(xPixCount +100, 0, xPixCount + 100, yPixCount + 50), "clear"))
		{
			exampleText = string.Empty;
		}

		chattingstring = GUI.TextField(new UnityEngine.Rect(0, 120, xPixCount +100, yPixCount+50), chattingstring);
		if( GUI.Button( new UnityEngine.Rect(xPixCount +100, 120, xPixCount + 100, yPixCount + 50), "send"))
		{
			Packet.CS_Request_Send_Chat sendPacket = new Packet.CS_Request_Send_Chat();
			sendPacket.chatData = chattingstring;
			chattingstring = string.Empty;
			Singleton<ChattingNetworkClient>.GetInstance().SendPacket(sendPacket);
		}
	}

	void OnDisable()
	{
		Singleton<ChattingNetworkClient>.GetInstance().Release();
		Debug.Log("Destory");
	}
}
