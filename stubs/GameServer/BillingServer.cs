// Stand-in for the game's billing server, on TCP at 127.0.0.1:BillingPort, in the packet form of
// the chat server (ChatServer.cs); payloads are fields of i32 length and Encoding.Default bytes
// (PacketSource). CG_BILLING_TRANSACTIONID (portalAccount, loginKey, itemID) opens a Google
// transaction for the account's character and answers GC_BILLING_TRANSACTIONID with its payload,
// the transaction ID. CG_CONFIRM_BILLING (portalAccount, loginKey, payload, itemID) credits the
// ruby and answers GC_CONFIRM_BILLING with the cash as text only when the store reported that
// purchase paid (MarkPaid, a test's own call); otherwise the answer is an empty packet of type
// None, which the game's client drops.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public partial class GameServer
{
	TcpListener billingListener;

	void StartBilling()
	{
		billingListener = ListenPackets(BillingPort, Billing);
		BillingPort = ((IPEndPoint)billingListener.LocalEndpoint).Port;
	}

	byte[] Billing(uint type, byte[] data)
	{
		List<string> fields = PacketFields(data);
		try
		{
			if (type == CG_BILLING_TRANSACTIONID && fields.Count == 3)
			{
				Account a = PacketAuth(fields[0], fields[1]);
				BillingTransaction t = new BillingTransaction();
				t.store = "google";
				t.character = a.character;
				string id = "google" + (nextUID++);
				BillingTransactions[id] = t;
				return Frame(GC_BILLING_TRANSACTIONID, PacketField(id));
			}
			if (type == CG_CONFIRM_BILLING && fields.Count == 4)
			{
				Account a = PacketAuth(fields[0], fields[1]);
				BillingTransaction t;
				if (!BillingTransactions.TryGetValue(fields[2], out t) || t.store != "google" || t.character.account != a)
					throw new Exception("No such transaction");
				Dictionary<string, string> values = new Dictionary<string, string>();
				values["transactionID"] = fields[2];
				values["itemID"] = fields[3];
				Credit(new Request(values), t.character);
				return Frame(GC_CONFIRM_BILLING, PacketField(t.character.cash.ToString()));
			}
		}
		catch (Exception) { }
		return Frame(None, new byte[0]);
	}

	/// <summary>The account of a packet's portalAccount and loginKey, with a character.</summary>
	Account PacketAuth(string id, string loginKey)
	{
		Account a;
		if (!Accounts.TryGetValue(id, out a) || a.loginKey == null || a.loginKey != loginKey || a.character == null)
			throw new Exception("Please log in again");
		return a;
	}

	static List<string> PacketFields(byte[] data)
	{
		List<string> fields = new List<string>();
		for (int at = 0; at + 4 <= data.Length; )
		{
			int length = BitConverter.ToInt32(data, at);
			at += 4;
			if (length < 0 || at + length > data.Length)
				break;
			fields.Add(Encoding.Default.GetString(data, at, length));
			at += length;
		}
		return fields;
	}

	static byte[] PacketField(string text)
	{
		byte[] bytes = Encoding.Default.GetBytes(text);
		MemoryStream field = new MemoryStream();
		field.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
		field.Write(bytes, 0, bytes.Length);
		return field.ToArray();
	}
}
