/*
 * Adds typed send and receive on top of NetworkClient. Each SendPacket overload turns one request
 * object into a PacketBase whose payload is a run of fields, each a 4-byte byte count followed by
 * the field's text in Encoding.Default, then queues it through the base SendPacket. On the worker
 * thread, PassingRecivePacket picks a ToStruct overload by packet type, decodes the payload,
 * copies the header and queues the result for GetReciviePacket. Sender and server must agree on
 * field order and text encoding.
 */
using System;

using System.Text;
using Packet;

public class PacketSource : NetworkClient {

    public PacketSource()
    {
    }
     /// <summary>
     /// Example: portalAccount "abc" gives a 7-byte payload, count 3 in 4 bytes then 3 bytes,
     /// framed as 15 bytes. A null string field makes GetBytes throw before anything is queued.
     /// </summary>
     public bool SendPacket(Packet.CG_ASK_GET_CHARACTER value) {
		Packet.PacketBase packetBase = new Packet.PacketBase();
		packetBase.packetType = value.packetType;

		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		{
			{
				string strData = value.portalAccount;

				// Encoding.Default depends on runtime and platform, so the server must decode with
				// the same encoding.
				byte[] bytes = Encoding.Default.GetBytes(strData);
				// Byte count, not character count, in machine byte order.
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			
		}

		long nTotalBufferSize = memoryStream.Length;
		// GetBuffer returns the whole internal array, which can be longer than Length, so only
		// Length bytes are copied.
		byte[] buffer = memoryStream.GetBuffer();
		packetBase.data = new byte[nTotalBufferSize];
		Buffer.BlockCopy(buffer, 0, packetBase.data, 0, (int)nTotalBufferSize);

		// Resolves to the base SendPacket(PacketBase); false means oversized payload or full
		// queue.
		return SendPacket(packetBase);
	}

	public bool SendPacket(Packet.CG_ASK_CREATE_TRANSACTIONID value) {
		Packet.PacketBase packetBase = new Packet.PacketBase();
		packetBase.packetType = value.packetType;

		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		{
			{
				string strData = value.portalAccount;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			
		}

		long nTotalBufferSize = memoryStream.Length;
		byte[] buffer = memoryStream.GetBuffer();
		packetBase.data = new byte[nTotalBufferSize];
		Buffer.BlockCopy(buffer, 0, packetBase.data, 0, (int)nTotalBufferSize);

		return SendPacket(packetBase);
	}
	
	/// <summary>
	/// Fourteen fields in fixed order: twelve ints as text, then portalAccount and md5.
	/// </summary>
	public bool SendPacket(Packet.CG_ASK_UPDATE_CHARACTERINFO value) {
		Packet.PacketBase packetBase = new Packet.PacketBase();
		packetBase.packetType = value.packetType;

		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		{
			{
				// int.ToString uses the current culture; example: 42 is written as count 2 then
				// the bytes "42".
				string strData = value.characterUID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.classID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.weaponID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.subWeaponID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.headID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.bodyID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.equipedSkillID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.equipedPotionID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.equipedPotionCount.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.costumeHeadUID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.costumeBodyUID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.secondEquipedSkillID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.portalAccount;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.md5;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
		}

		long nTotalBufferSize = memoryStream.Length;
		byte[] buffer = memoryStream.GetBuffer();
		packetBase.data = new byte[nTotalBufferSize];
		Buffer.BlockCopy(buffer, 0, packetBase.data, 0, (int)nTotalBufferSize);

		return SendPacket(packetBase);
	}
	
	/// <summary>
	/// Ten fields: seven ints as text, then loginKey, portalAccount and md5.
	/// </summary>
	public bool SendPacket(Packet.CG_ASK_SET_STAGE_CLEAR value) {
		Packet.PacketBase packetBase = new Packet.PacketBase();
		packetBase.packetType = value.packetType;

		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		{
			{
				string strData = value.characterUID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.obtainedGold.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.obtainedExp.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.potionUID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.potionUsedCount.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.completedStageID.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.stageRank.ToString();

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.loginKey;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.portalAccount;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.md5;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
		}

		long nTotalBufferSize = memoryStream.Length;
		byte[] buffer = memoryStream.GetBuffer();
		packetBase.data = new byte[nTotalBufferSize];
		Buffer.BlockCopy(buffer, 0, packetBase.data, 0, (int)nTotalBufferSize);

		return SendPacket(packetBase);
	}
	
	/// <summary>
	/// Three strings in order portalAccount, loginKey, itemID.
	/// </summary>
	public bool SendPacket(Packet.CG_ASK_BILLING_TRANSACTIONID value) {
		Packet.PacketBase packetBase = new Packet.PacketBase();
		packetBase.packetType = value.packetType;

		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		{
			{
				string strData = value.portalAccount;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.loginKey;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.itemID;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
		}

		long nTotalBufferSize = memoryStream.Length;
		byte[] buffer = memoryStream.GetBuffer();
		packetBase.data = new byte[nTotalBufferSize];
		Buffer.BlockCopy(buffer, 0, packetBase.data, 0, (int)nTotalBufferSize);

		return SendPacket(packetBase);
	}
	
	/// <summary>
	/// Four strings in order portalAccount, loginKey, payload, itemID.
	/// </summary>
	public bool SendPacket(Packet.CG_ASK_CONFIRM_BILLING value) {
		Packet.PacketBase packetBase = new Packet.PacketBase();
		packetBase.packetType = value.packetType;

		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		{
			{
				string strData = value.portalAccount;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.loginKey;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.payload;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
			{
				string strData = value.itemID;

				byte[] bytes = Encoding.Default.GetBytes(strData);
				byte[] lengthBytes = BitConverter.GetBytes(bytes.Length);
				memoryStream.Write(lengthBytes, 0, lengthBytes.Length);
				memoryStream.Write(bytes, 0, bytes.Length);
			}
			
		}

		long nTotalBufferSize = memoryStream.Length;
		byte[] buffer = memoryStream.GetBuffer();
		packetBase.data = new byte[nTotalBufferSize];
		Buffer.BlockCopy(buffer, 0, packetBase.data, 0, (int)nTotalBufferSize);

		return SendPacket(packetBase);
	}
	
	/// <summary>
	/// Reads one length-prefixed string at offset 0; the buffer must hold 4 bytes plus that length
	/// or BitConverter and GetString throw. offSet advances but nothing more is read.
	/// </summary>
	public void ToStruct(byte[] buffer, out Packet.GC_RESULT_GET_CHARACTER outValue) {
		outValue = new Packet.GC_RESULT_GET_CHARACTER();

		int offSet = 0;
		
		string strData = "";
		int nStrBufferSize = 0;

		{
			nStrBufferSize = BitConverter.ToInt32(buffer, offSet);
			offSet += 4;
			strData = Encoding.Default.GetString(buffer, offSet, nStrBufferSize);
			outValue.xmlString = strData;
			offSet += nStrBufferSize;
			
		}
		
		

	}
	
	/// <summary>
	/// Same single-string layout, stored as transactionID.
	/// </summary>
	public void ToStruct(byte[] buffer, out Packet.GC_RESULT_CREATE_TRANSACTIONID outValue) {
		outValue = new Packet.GC_RESULT_CREATE_TRANSACTIONID();

		int offSet = 0;
		
		string strData = "";
		int nStrBufferSize = 0;

		{
			nStrBufferSize = BitConverter.ToInt32(buffer, offSet);
			offSet += 4;
			strData = Encoding.Default.GetString(buffer, offSet, nStrBufferSize);
			outValue.transactionID = strData;
			offSet += nStrBufferSize;
			
		}
		
		

	}
	
	
	public void ToStruct(byte[] buffer, out Packet.GC_RESULT_UPDATE_CHARACTERINFO outValue) {
		outValue = new Packet.GC_RESULT_UPDATE_CHARACTERINFO();

		int offSet = 0;
		
		string strData = "";
		int nStrBufferSize = 0;

		{
			nStrBufferSize = BitConverter.ToInt32(buffer, offSet);
			offSet += 4;
			strData = Encoding.Default.GetString(buffer, offSet, nStrBufferSize);
			outValue.xmlString = strData;
			offSet += nStrBufferSize;
			
		}
		
		

	}
	
	/// <summary>
	/// Same single-string layout as the overloads above.
	/// </summary>
	public void ToStruct(byte[] buffer, out Packet.GC_RESULT_SET_STAGE_CLEAR outValue) {
		outValue = new Packet.GC_RESULT_SET_STAGE_CLEAR();

		int offSet = 0;
		
		string strData = "";
		int nStrBufferSize = 0;

		{
			nStrBufferSize = BitConverter.ToInt32(buffer, offSet);
			offSet += 4;
			strData = Encoding.Default.GetString(buffer, offSet, nStrBufferSize);
			outValue.xmlString = strData;
			offSet += nStrBufferSize;
			
		}
		
		

	}
	
	public void ToStruct(byte[] buffer, out Packet.GC_RESULT_BILLING_TRANSACTIONID outValue) {
		outValue = new Packet.GC_RESULT_BILLING_TRANSACTIONID();

		int offSet = 0;
		
		string strData = "";
		int nStrBufferSize = 0;

		{
			nStrBufferSize = BitConverter.ToInt32(buffer, offSet);
			offSet += 4;
			strData = Encoding.Default.GetString(buffer, offSet, nStrBufferSize);
			outValue.payload = strData;
			offSet += nStrBufferSize;
			
		}
		
		

	}
	
	/// <summary>
	/// Decodes the string like the others, then int.Parse; non-numeric text throws FormatException,
	/// which the worker catches as a failed attempt, so the request is retried.
	/// </summary>
	public void ToStruct(byte[] buffer, out Packet.GC_RESULT_CONFIRM_BILLING outValue) {
		outValue = new Packet.GC_RESULT_CONFIRM_BILLING();

		int offSet = 0;
		
		string strData = "";
		int nStrBufferSize = 0;

		{
			nStrBufferSize = BitConverter.ToInt32(buffer, offSet);
			offSet += 4;
			strData = Encoding.Default.GetString(buffer, offSet, nStrBufferSize);
			outValue.currentCash = int.Parse(strData);
			offSet += nStrBufferSize;
			
		}
		
		

	}
	

    /// <summary>
    /// Runs on the worker thread from _RecivePacket. Known reply types become their result classes;
    /// any other type is queued as the raw PacketBase with its data.
    /// </summary>
    protected override bool PassingRecivePacket(PacketBase recvPacket)
    {
        Packet.PacketDefault tempPacket = null;

        switch (recvPacket.packetType)
        {
		case (uint)Packet.ePacket.GC_GET_CHARACTER:
			Packet.GC_RESULT_GET_CHARACTER getCharacterResult;
			ToStruct(recvPacket.data, out getCharacterResult);
			// ToStruct creates the object without header values, so size and type come from the
			// raw packet.
			CopyDefaultPacketHeader(getCharacterResult, recvPacket);
			tempPacket = getCharacterResult;
			break;
			
		case (uint)Packet.ePacket.GC_CREATE_TRANSACTIONID:
			Packet.GC_RESULT_CREATE_TRANSACTIONID createTransactionIDResult;
			ToStruct(recvPacket.data, out createTransactionIDResult);
			CopyDefaultPacketHeader(createTransactionIDResult, recvPacket);
			tempPacket = createTransactionIDResult;
			break;
				
				
		case (uint)Packet.ePacket.GC_UPDATE_CHARACTERINFO:
			Packet.GC_RESULT_UPDATE_CHARACTERINFO updateCharacterInfoResult;
			ToStruct(recvPacket.data, out updateCharacterInfoResult);
			CopyDefaultPacketHeader(updateCharacterInfoResult, recvPacket);
			tempPacket = updateCharacterInfoResult;
			break;
			
		case (uint)Packet.ePacket.GC_SET_STAGE_CLEAR:
			Packet.GC_RESULT_SET_STAGE_CLEAR setStageClearResult;
			ToStruct(recvPacket.data, out setStageClearResult);
			CopyDefaultPacketHeader(setStageClearResult, recvPacket);
			tempPacket = setStageClearResult;
			break;
			
		case (uint)Packet.ePacket.GC_BILLING_TRANSACTIONID:
			Packet.GC_RESULT_BILLING_TRANSACTIONID billingTransactionIDResult;
			ToStruct(recvPacket.data, out billingTransactionIDResult);
			CopyDefaultPacketHeader(billingTransactionIDResult, recvPacket);
			tempPacket = billingTransactionIDResult;
			break;
			
		case (uint)Packet.ePacket.GC_CONFIRM_BILLING:
			Packet.GC_RESULT_CONFIRM_BILLING confirmBillingResult;
			ToStruct(recvPacket.data, out confirmBillingResult);
			CopyDefaultPacketHeader(confirmBillingResult, recvPacket);
			tempPacket = confirmBillingResult;
			break;
			
        default:
            tempPacket = recvPacket;
            break;
        }

		// Every case above sets tempPacket, so this path always queues and returns true.
		if (null != tempPacket) 
		{
		    // Locked because GetReciviePacket dequeues from other threads.
		    lock (_recvQueue)
		    {
			_recvQueue.Enqueue(tempPacket);
		    }

		    return true;
		}

		return false;

    }
}
