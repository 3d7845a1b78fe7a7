/*
 * Connects the ConnectToGameserver singleton at startup using the BillingServer address and polls
 * it once per frame. A transaction-ID reply starts an in-app purchase through AndroidManager with
 * the returned payload. A confirmation reply passes the new cash total to the ShopScene object.
 * The connection is released when the component is disabled.
 */
using System.Net.Sockets;
using UnityEngine;

using Packet;

public class GameLogic  : MonoBehaviour 
{
	void Start() 
	{
		ConnectToGameserver.GetInstance().SettingServerInfo(BillingServer.IP, BillingServer.Port);
		ConnectToGameserver.GetInstance().SetNetworkReciveTimeOut(10000);
		ConnectToGameserver.GetInstance().Begin();
	}


	void Update()
	{
		Packet.PacketDefault recivePacket = null;
		// At most one packet is handled per frame; unlisted packet types are ignored here.
		if (ConnectToGameserver.GetInstance().GetReciviePacket(out recivePacket))
		{
			
			switch (recivePacket.packetType)
			{
			case (int)Packet.ePacket.GC_BILLING_TRANSACTIONID:
                    OnRecivePacket((Packet.GC_RESULT_BILLING_TRANSACTIONID)recivePacket);
				break;
            case (int)Packet.ePacket.GC_CONFIRM_BILLING:
                    OnRecivePacket((Packet.GC_RESULT_CONFIRM_BILLING)recivePacket);
                break;
			}
		}
    }

    void OnRecivePacket(Packet.GC_RESULT_BILLING_TRANSACTIONID packet)
    {
        GameObject.Find("GT_Debug").guiText.text = "OnRecivePacket(GC_RESULT_BILLING_TRANSACTIONID)" + packet.payload; 
        // TstoreTransaction.itemID must already hold the item being bought when this reply
        // arrives; the packet supplies only the payload.
        AndroidManager.GetInstance().Buy_INAPP(TstoreTransaction.itemID, packet.payload);
    }

    void OnRecivePacket(Packet.GC_RESULT_CONFIRM_BILLING packet)
    {             
        ShopScene shopScene = GameObject.Find("ShopScene").transform.GetComponent("ShopScene") as ShopScene; 
        shopScene.OnGoogleBillingSuccess(packet.currentCash);
    }

	void OnDisable()
	{
		ConnectToGameserver.GetInstance().Release();
	}
}
