/*
 * Declares the framing limits and the packet classes: each packet has a 32-bit size and type
 * header, PacketBase adds raw payload bytes, and each request class fixes its type in its
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace Packet
{
    class Size
    {
        /// <summary>
        /// NetworkClient sizes its read and write buffers to this.
        /// </summary>
        public const int MAX_PACKET_SIZE = 18432;  //한번에 보내거나 받을 수 있는 패킷의 크기.
        public const int PACKET_HEADER_SIZE = 8; //패킷 헤더의 크기.
        /// <summary>
        /// 18424 bytes; SendPacket refuses larger payloads.
        /// </summary>
        public const int MAX_PACKET_DATA_SIZE = MAX_PACKET_SIZE - PACKET_HEADER_SIZE; // ( 패킷의 최대 크기 - 패킷 헤더의 크기 )
    }

    /// <summary>
    /// Header fields, 4 bytes each, which gives PACKET_HEADER_SIZE of 8.
    /// </summary>
    public class PacketDefault
    {
        public UInt32 packetSize;
        public UInt32 packetType;
    }

    public class PacketBase : PacketDefault
    {
        public byte[] data;
    }

    public class CS_Request_Send_Chat : PacketDefault
    {
        public String chatData;

        public CS_Request_Send_Chat()
        {
            packetType = (uint)ePacket.CS_Send_Chat;
        }
    }

    public class CS_CreateTransactionID : PacketDefault
    {
        public String portalAccount;
        public CS_CreateTransactionID()
        {
            packetType = (uint)ePacket.CG_CREATE_TRANSACTIONID;
        }
    }





    public class CS_ChatingPacket : PacketDefault
    {
        long lastChatIndex = 0;

        public CS_ChatingPacket() {
            packetType = (uint)ePacket.CS_Chatting;
        }
    }




    public class SC_ChatingPacket : PacketDefault
    {
        long lastChatIndex = 0;
        public Queue<String> chattingList = new Queue<String>();

        public SC_ChatingPacket()
        {
            packetType = (uint)ePacket.SC_Chatting;
        }
    }
}
