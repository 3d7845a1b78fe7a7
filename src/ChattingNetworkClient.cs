/*
 * Chat client built on NetworkClient. It remembers the last chat index the server reported and
 * sends that index as its keep-alive packet. Outgoing chat text is sent as raw encoded bytes, and
 * incoming chat packets are parsed into a queue of lines before being placed on the receive queue.
 */
using UnityEngine;
using System.Text;
using System;
using Packet;

public class ChattingNetworkClient : NetworkClient
{
    /// <summary>
    /// Reset to 0 by Begin and updated from each parsed chat packet.
    /// </summary>
    ulong _chatLastIndex;

    public override bool Begin()
    {
        _chatLastIndex = 0;

        return base.Begin();		
    }
    protected override PacketBase GetAlivePacket()
    {
        PacketBase packet = new PacketBase();
        packet.packetType = (uint)ePacket.CS_Chatting;

        byte[] buffer = new byte[1024];
        // The payload is just the 8 bytes of the index, in the platform's byte order.
        buffer = BitConverter.GetBytes(_chatLastIndex);

        packet.data = new byte[buffer.Length];
        Buffer.BlockCopy(buffer, 0, packet.data, 0, buffer.Length);

        return packet;
    }

    public bool SendPacket(CS_Request_Send_Chat packet)
    {
        if (packet.chatData.Length <= 0)
            return false;

        PacketBase sendPacket = new PacketBase();
        CopyDefaultPacketHeader(sendPacket, packet);

        // The 150 limit counts encoded bytes, not characters, using the platform default encoding
        // that the receive side also uses.
        byte[] chatDataBytes = Encoding.Default.GetBytes(packet.chatData);
        
        if (chatDataBytes.Length > 150)
            return false;

        sendPacket.data = new byte[chatDataBytes.Length];
        int offset = 0;
        Buffer.BlockCopy(chatDataBytes, 0, sendPacket.data, offset, chatDataBytes.Length);
        offset += chatDataBytes.Length;

        return base.SendPacket(sendPacket);
    }

    protected override bool PassingRecivePacket(PacketBase recvPacket)
    {
        PacketDefault packet = null;
        switch (recvPacket.packetType)
        {
            case (uint)ePacket.SC_Chatting:
                {
                    SC_ChatingPacket scpacket = new SC_ChatingPacket();
                    CopyDefaultPacketHeader(scpacket, recvPacket);
                    if (recvPacket.data == null)
                    {
                        DebugMessage = "Recive Packet Data is null";
                        return false;
                    }

                    // Payload layout: an 8-byte index, a 4-byte line count, then for each line a
                    // 4-byte length followed by that many bytes. Each read is bounds-checked
                    // first, and a short payload drops the whole packet. For example, one 5-byte
                    // line needs 8 + 4 + 4 + 5 = 21 bytes.
                    int offset = 0;

                    if (recvPacket.data.Length < offset + sizeof(ulong))
                    {
                        DebugMessage = "recive SC_ChattingPacket Get Chatting index Error";
                        return false;
                    }
                    _chatLastIndex = BitConverter.ToUInt64(recvPacket.data, offset);                    
                    offset += sizeof(ulong);
                    DebugMessage = _chatLastIndex.ToString();

                    if (recvPacket.data.Length < offset + sizeof(uint))
                    {
                        DebugMessage = "recive SC_ChattingPacket Get Sentence Count Error";
                        return false;
                    }
                    uint count = BitConverter.ToUInt32(recvPacket.data, offset);
                    offset += sizeof(uint);

                    for (uint i = 0; i < count; ++i)
                    {
                        if (recvPacket.data.Length < offset + sizeof(uint))
                        {
                            DebugMessage = string.Format("recive SC_ChattingPacket Get Sentence Length Error {0}, {1}", recvPacket.data.Length, offset);
                            return false;
                        }
                        uint Length = BitConverter.ToUInt32(recvPacket.data, offset);
                        offset += sizeof(uint);

                        if (recvPacket.data.Length < offset + Length)
                        {
                            DebugMessage = "recive SC_ChattingPacket Sentence Length Error";
                            return false;
                        }
                        string text = System.Text.Encoding.Default.GetString(recvPacket.data, offset, (int)Length);
                        offset += (int)Length;

                        scpacket.chattingList.Enqueue(text);
                    }

                    packet = scpacket;
                }
                break;
            default:
                // Other packet types are queued unchanged.
                packet = recvPacket;
                break;
        }

        if (packet != null)
        {
            // Enqueuing is done under a lock on _recvQueue; any other code touching the queue must
            // lock the same object.
            lock (_recvQueue)
            {
                _recvQueue.Enqueue(packet);
            }
        }

        // Returns false after queueing as well as on errors.
        return false;
    }
}
