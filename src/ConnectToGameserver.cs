/*
 * Declares a packet client with no keep-alive packet, plus its singleton accessor.
 */
using UnityEngine;
using Packet;

using Debug = UnityEngine.Debug;

public class ConnectToGameserverClient : PacketSource
{
	protected override PacketBase GetAlivePacket()
	{
		return null;
	}	
}

public class ConnectToGameserver : Singleton<ConnectToGameserverClient>
{
};
