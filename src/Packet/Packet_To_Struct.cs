/*
 * Defines the request types PacketSource serializes and the result types it decodes replies into.
 * Each CG_ASK class sets its packetType in its constructor, and PacketSource writes the fields in
 * its own fixed order, which the server must match. The GC_RESULT classes set no type;
 * PacketSource copies size and type from the received packet.
 */
using System;
using Packet;

namespace Packet
{
    public class CG_ASK_GET_CHARACTER : PacketDefault
    {
        public String portalAccount;
        public CG_ASK_GET_CHARACTER()
        {
            packetType = (uint)Packet.ePacket.CG_GET_CHARACTER;
        }
    }

    /// <summary>
    /// Same type value as CS_CreateTransactionID.
    /// </summary>
    public class CG_ASK_CREATE_TRANSACTIONID : PacketDefault
    {
        public String portalAccount;
        public CG_ASK_CREATE_TRANSACTIONID()
        {
            packetType = (uint)Packet.ePacket.CG_CREATE_TRANSACTIONID;
        }
    }


    /// <summary>
    /// PacketSource sends these ints as decimal text, not as binary values.
    /// </summary>
    public class CG_ASK_UPDATE_CHARACTERINFO : PacketDefault
    {
        public int characterUID;
        public int classID;
        public int weaponID;
        public int subWeaponID;
        public int headID;
        public int bodyID;
        public int equipedSkillID;
        public int equipedPotionID;
        public int equipedPotionCount;
        public int costumeHeadUID;
        public int costumeBodyUID;
        public int secondEquipedSkillID;
        public String portalAccount;
        public String md5;
        public CG_ASK_UPDATE_CHARACTERINFO()
        {
            packetType = (uint)Packet.ePacket.CG_UPDATE_CHARACTERINFO;
        }
    }


    public class CG_ASK_SET_STAGE_CLEAR : PacketDefault
    {
        public int characterUID;
        public int obtainedGold;
        public int obtainedExp;
        public int potionUID;
        public int potionUsedCount;
        public int completedStageID;
        public int stageRank;
        public String loginKey;
        public String portalAccount;
        public String md5;
        public CG_ASK_SET_STAGE_CLEAR()
        {
            packetType = (uint)Packet.ePacket.CG_SET_STAGE_CLEAR;
        }
    }


    public class CG_ASK_BILLING_TRANSACTIONID : PacketDefault
    {
        public String portalAccount;
        public String loginKey;
        public String itemID;
        public CG_ASK_BILLING_TRANSACTIONID()
        {
            packetType = (uint)Packet.ePacket.CG_BILLING_TRANSACTIONID;
        }
    }


    public class CG_ASK_CONFIRM_BILLING : PacketDefault
    {
        public String portalAccount;
        public String loginKey;
        public String payload;
        public String itemID;
        public CG_ASK_CONFIRM_BILLING()
        {
            packetType = (uint)Packet.ePacket.CG_CONFIRM_BILLING;
        }
    }



    /// <summary>
    /// Filled from a payload holding one length-prefixed string.
    /// </summary>
    public class GC_RESULT_GET_CHARACTER : PacketDefault
    {
        public String xmlString;
    }

    public class GC_RESULT_CREATE_TRANSACTIONID : PacketDefault
    {
        public String transactionID;
    }

    public class GC_RESULT_UPDATE_CHARACTERINFO : PacketDefault
    {
        public String xmlString;
    }

    public class GC_RESULT_SET_STAGE_CLEAR : PacketDefault
    {
        public String xmlString;
    }

    public class GC_RESULT_BILLING_TRANSACTIONID : PacketDefault
    {
        public String payload;
    }

    public class GC_RESULT_CONFIRM_BILLING : PacketDefault
    {
        /// <summary>
        /// Parsed from decimal text in the reply.
        /// </summary>
        public int currentCash;
    }
}
