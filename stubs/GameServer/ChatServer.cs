// Stand-in for the game's chat server, on TCP at 127.0.0.1:ChatPort, speaking the packets of
// src/Packet as the game's NetworkClient sends them: each connection carries one packet
// (u32 size, u32 type, payload) and gets one reply, written in one go. CS_Send_Chat's payload is
// a chat line (the game's Encoding.Default bytes), kept in ChatLines and answered SC_Send_Chat;
// CS_Chatting carries the u64 index of the last line the client has and is answered SC_Chatting:
// u64 the new last index, u32 count, then each line after it as u32 length and its bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public partial class GameServer
{
	// The packet types and sizes of src/Packet (ePacket, Size), as the servers know them.
	const uint None = 0, CS_Send_Chat = 2, SC_Send_Chat = 3, CS_Chatting = 4, SC_Chatting = 5,
		CG_BILLING_TRANSACTIONID = 14, GC_BILLING_TRANSACTIONID = 15, CG_CONFIRM_BILLING = 16, GC_CONFIRM_BILLING = 17;
	const int HEADER_SIZE = 8, MAX_PACKET_SIZE = 18432;

	/// <summary>Every chat line sent, in order; line n (from 1) has index n.</summary>
	public List<string> ChatLines = new List<string>();

	TcpListener chatListener;

	void StartChat()
	{
		chatListener = ListenPackets(ChatPort, Chat);
		ChatPort = ((IPEndPoint)chatListener.LocalEndpoint).Port;
	}

	byte[] Chat(uint type, byte[] data)
	{
		if (type == CS_Send_Chat)
		{
			if (data.Length > 0)
				ChatLines.Add(Encoding.Default.GetString(data));
			return Frame(SC_Send_Chat, new byte[0]);
		}
		if (type != CS_Chatting || data.Length < 8)
			return null;

		// The lines after the client's index that fit in one packet.
		int last = (int)Math.Min(BitConverter.ToUInt64(data, 0), (ulong)ChatLines.Count);
		MemoryStream lines = new MemoryStream();
		int count = 0;
		while (last < ChatLines.Count)
		{
			byte[] line = Encoding.Default.GetBytes(ChatLines[last]);
			if (HEADER_SIZE + 12 + lines.Length + 4 + line.Length > MAX_PACKET_SIZE)
				break;
			lines.Write(BitConverter.GetBytes((uint)line.Length), 0, 4);
			lines.Write(line, 0, line.Length);
			last++;
			count++;
		}
		MemoryStream body = new MemoryStream();
		body.Write(BitConverter.GetBytes((ulong)last), 0, 8);
		body.Write(BitConverter.GetBytes((uint)count), 0, 4);
		lines.WriteTo(body);
		return Frame(SC_Chatting, body.ToArray());
	}

	//------------------------------------------------------------------------------------------
	// The packet servers (chat and billing): one packet in, one reply out, a connection each.

	/// <summary>Listens on 127.0.0.1:port (0 = any free port); answer gives the whole reply for a
	/// packet's type and payload, or null to close without one.</summary>
	TcpListener ListenPackets(int port, Func<uint, byte[], byte[]> answer)
	{
		return Listen(port, delegate (TcpClient client) { ServePacket(client, answer); });
	}

	void ServePacket(TcpClient client, Func<uint, byte[], byte[]> answer)
	{
		using (client)
		{
			try
			{
				client.ReceiveTimeout = 5000;
				NetworkStream stream = client.GetStream();
				byte[] head = ReadFully(stream, HEADER_SIZE);
				uint size = BitConverter.ToUInt32(head, 0);
				if (size < HEADER_SIZE || size > MAX_PACKET_SIZE)
					return;
				byte[] data = ReadFully(stream, (int)size - HEADER_SIZE);
				byte[] reply;
				lock (this)
					reply = answer(BitConverter.ToUInt32(head, 4), data);
				if (reply != null)
					stream.Write(reply, 0, reply.Length);
			}
			catch (IOException) { }
		}
	}

	static byte[] ReadFully(Stream stream, int count)
	{
		byte[] buffer = new byte[count];
		for (int got = 0, n; got < count; got += n)
		{
			n = stream.Read(buffer, got, count - got);
			if (n == 0)
				throw new IOException("Closed before the whole packet");
		}
		return buffer;
	}

	/// <summary>A whole packet: u32 size (header included), u32 type, payload.</summary>
	static byte[] Frame(uint type, byte[] data)
	{
		byte[] packet = new byte[HEADER_SIZE + data.Length];
		BitConverter.GetBytes((uint)packet.Length).CopyTo(packet, 0);
		BitConverter.GetBytes(type).CopyTo(packet, 4);
		data.CopyTo(packet, HEADER_SIZE);
		return packet;
	}
}
