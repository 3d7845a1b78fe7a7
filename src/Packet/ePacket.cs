/*
 * Numbers the message kinds sent to and from a server, one code per kind.
 */
namespace Packet
{
	public enum ePacket
	{
		/// <summary>
		/// Each client-sent code is even, and the reply to it is the next odd number.
		/// </summary>
		None = 0,
		CS_Send_Chat = 2,
		SC_Send_Chat = 3,
		CS_Chatting = 4,
		SC_Chatting = 5,
		CG_GET_CHARACTER = 6,
		GC_GET_CHARACTER = 7,
		CG_UPDATE_CHARACTERINFO = 8,
		GC_UPDATE_CHARACTERINFO = 9,
		CG_SET_STAGE_CLEAR = 10,
		GC_SET_STAGE_CLEAR = 11,
		CG_CREATE_TRANSACTIONID = 12,
		GC_CREATE_TRANSACTIONID = 13,
		CG_BILLING_TRANSACTIONID = 14,
		GC_BILLING_TRANSACTIONID = 15,
		CG_CONFIRM_BILLING = 16,
		GC_CONFIRM_BILLING = 17,
		/// <summary>
		/// Has no even-numbered request paired with it.
		/// </summary>
		SC_Close = 18,
	}
}
