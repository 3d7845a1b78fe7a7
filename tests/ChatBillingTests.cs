using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Packet;
using UnityEngine;
using Xunit;

/// <summary>The chat and billing servers over TCP, through the game's own clients: the testChat
/// scene, the chat bar of the lobby scenes, ruby purchases in the Shop, the client's states.</summary>
public class ChatBillingTests : IDisposable
{
	readonly GameServer server = Phone.Server;
	static int next;

	public void Dispose()
	{
		Version.PLATFORM = "ZENDEVIA";
		Version.MARKET = 0;
		Version.LANGUAGE_ID = (int)Version.eLanguage.KOREA;
		server.Random = new System.Random();
	}

	/// The network threads run in real time, the frames don't: runs a frame each tenth of a second,
	/// until done if given.
	static void Run(int tenths, Func<bool> done = null)
	{
		for (int i = 0; i < tenths && (done == null || !done()); i++)
		{
			Thread.Sleep(100);
			Phone.Do("wait 0.05");
		}
	}

	/// Runs until the screen shows the text (since from), 5 s at most.
	static void Until(string text, int from = 0)
	{
		Run(50, () => Phone.Screen.Substring(from).Contains(text));
		Assert.Contains(text, Phone.Screen.Substring(from));
	}

	/// A new HS_MEMBER user (English, Google Play) with a character, in the Character scene.
	Character SignUp()
	{
		string id = "chat" + (++next) + "_" + DateTime.Now.Ticks % 1000000 + "@mail.example";
		// as a fresh start of the game has them (a test before may have left them set)
		ShopScene.isOpenBuyRubyListWindow = ShopScene.isOpenGoldBuyCategory = ShopScene.isOpenAPBuyCategory = ShopScene.isOpenLuckyBoxCategory = false;
		Phone.Start("HSMemberIntro");
		Phone.Do("click btn_signup", "type " + id, "type secret1", "type secret1", "click btn_check", "click btn_signup_ok",
			"wait 0.1", "click btn_skip", "wait 1.5", "type Chat" + DateTime.Now.Ticks % 1000000, "click btn_accept", "wait 1.5",
			"click btn_close_reg_code");
		Assert.Equal("Character", Engine.SceneName);
		return server.Accounts[id].characters[0];
	}

	void Give(Character c, int itemUID, int count, int enchant = 0)
	{
		c.items.Add(new Owned { uID = 800000 + (++next), remainCount = count, enchantLevel = enchant, item = server.Items.Find(i => i.UniqueID == itemUID) });
	}

	class Fixed : System.Random
	{
		public override int Next(int max) { return Math.Min(4, max - 1); }
	}

	// ---- chat (issue 10) ----

	[Fact]
	public void ChatLinesComeBackWithTheNamesAndBadLinesAreRefused()
	{
		CharacterScene.currentCharacterName = "Knight7";	// as the Character scene leaves it
		Version.LANGUAGE_ID = (int)Version.eLanguage.KOREA;
		Phone.Start("testChat");
		Phone.Do("wait 0.1", "type hello all", "click send");
		Until(": Knight7 : hello all");	// sent before the other phone's line

		// Another player's phone, through the game's chat client.
		ChattingNetworkClient other = new ChattingNetworkClient();
		other.SettingServerInfo("127.0.0.1", server.ChatPort);
		other.Begin();
		other.SendPacket(new CS_Request_Send_Chat { chatData = "Rival : hi Knight7" });
		Until(": Rival : hi Knight7");
		other.Release();
		lock (server) for (int i = 0; i < 10; i++) server.ChatLines.Add("Rival : " + i);	// as the server adds them
		Until(": Rival : 9");
		string seen = Phone.Do("drag 320 600 320 400 0.5");	// a held swipe down a fifth of the screen: one line back
		Assert.Contains("GT_ChatList0: Rival : hi Knight7", seen);
		Assert.DoesNotContain("hello all", seen);

		int lines = server.ChatLines.Count;
		Assert.Contains("GT_Notice: " + Localization.MSG_INVALID_CHAT(), Phone.Do("type " + new string(' ', 2), "click send"));
		Phone.Do("type " + new string('가', 51), "click send");	// "Knight7 : " and 153 bytes
		Version.LANGUAGE_ID = (int)Version.eLanguage.ENGLISH;
		Assert.Contains("GT_Notice: Please use only English", Phone.Do("type 안녕", "click send"));
		Thread.Sleep(1500);
		Assert.Equal(lines, server.ChatLines.Count);

		Phone.Do("key escape");
		Assert.Equal("Character", Engine.SceneName);
		Assert.Null(Singleton<ChattingNetworkClient>.GetInstance()._thread);	// released
		Phone.Start("testChat");
		Phone.Do("wait 0.1", "click btn_top_icon_back");
		Assert.Equal("Character", Engine.SceneName);
		Assert.Null(Singleton<ChattingNetworkClient>.GetInstance()._thread);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChatBarShowsTheShopNoticesForThreeSecondsUnlessChatIsOff()
	{
		Character c = SignUp();
		Give(c, 101, 1, 3);	// a rare sword +3
		Give(c, 1300, 1);	// an upgrade stone
		Give(c, 1260, 2);	// lucky coupons
		server.Random = new Fixed();	// the upgrade succeeds; the lucky box gives the rare sword
		Phone.Do("click btn_top_icon_shop", "wait 2.5", "click btn_left_menu_upgrade", "click btn_item_enchant0", "click btn_upgrade_stone");
		Until("GT_Chat: " + Localization.WRD_CHAT_NOTICE() + c.name);
		Assert.DoesNotContain("GT_Chat: " + Environment.NewLine, Phone.Do("wait 2.9"));
		Assert.Contains("GT_Chat: " + Environment.NewLine, Phone.Do("wait 0.2"));

		string rare = "GT_Chat: " + Localization.WRD_CHAT_NOTICE() + " " + c.name + " " + Localization.MSG_GET_RARE_LUCKYBOX();
		Phone.Do("click btn_left_menu_luckybox", "click btn_item_luckybox0", "click btn_get_luckybox_item");
		Until(rare);

		Phone.Do("click btn_menu", "click btn_menu_option", "click btn_check_chat", "click btn_confirm_option");
		Assert.Equal(0, PlayerPrefs.GetInt("chatEnable"));
		int mark = Phone.Screen.Length;
		Phone.Do("click btn_lbr_confirm", "click btn_item_luckybox0", "click btn_get_luckybox_item");
		Run(50, () => server.ChatLines.FindAll(l => l.Contains(c.name)).Count == 3);
		Run(15);
		Assert.Equal(3, server.ChatLines.FindAll(l => l.Contains(c.name)).Count);
		Assert.DoesNotContain("GT_Chat:", Phone.Screen.Substring(mark));
		Assert.Empty(Engine.Errors);
	}

	// ---- billing (issue 10) ----

	[Fact]
	public void EnglishGoogleRubyIsConfirmedByTheBillingServerOnlyWhenThePurchaseIsPaid()
	{
		Character c = SignUp();
		c.exp = 1000;	// level 5: English rubies are sold from there
		Phone.Do("click btn_top_icon_shop", "wait 2.5", "click btn_shop_plus_ruby", "click btn_buy_1");
		Until("GT_Notice: IAP Failed:USER_CANCELED");	// the billing server's payload went to Google, unpaid
		Assert.Contains("Google Play: purchase of ruby150_eng: not paid", Phone.Screen);

		// Google answers paid: the billing server confirms only what the store reported paid.
		foreach (bool reported in new[] { false, true })
		{
			JavaSide.MarkNextPurchasePaid();
			int mark = Phone.Screen.Length;
			Phone.Do("click btn_buy_1");
			Until("GT_Debug: OnRecivePacket(GC_RESULT_BILLING_TRANSACTIONID)", mark);
			string shown = Phone.Screen.Substring(mark);
			string payload = shown.Substring(shown.IndexOf("TRANSACTIONID)") + 14).Split('\n')[0].Trim();
			if (reported)
			{
				server.MarkPaid(payload);
				Until("GT_Cash: 150", mark);
			}
			else
				Run(15);
			Assert.Equal(reported ? 150 : 0, c.cash);
		}
		Assert.Contains("GT_Notice: " + Localization.MSG_BILLING_SUCCESS(), Phone.Screen);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GoogleTstoreAndMobagePurchasesLeaveTheRubyUnlessThePurchaseIsMarkedPaid()
	{
		Character c = SignUp();
		// The Japanese Google Play build.
		Version.LANGUAGE_ID = (int)Version.eLanguage.JAPAN;
		Phone.Do("click btn_top_icon_shop", "wait 2.5", "click btn_shop_plus_ruby");
		string seen = Phone.Do("click btn_buy_1", "wait 0.1");
		Assert.Contains("Google Play: purchase of ruby1_jp: not paid", seen);
		Assert.Contains("GT_Notice: IAP Failed:USER_CANCELED", seen);
		// Paid: the store reports the next transaction paid, and the game server credits it.
		server.MarkPaid("google" + (int.Parse(TstoreTransaction.transactionID.Substring(6)) + 1));
		JavaSide.MarkNextPurchasePaid();
		Assert.Contains("GT_Cash: 10", Phone.Do("click btn_buy_1", "wait 0.1", "click btn_shop_plus_ruby"));

		// The Korean Google Play and T store builds.
		Version.LANGUAGE_ID = (int)Version.eLanguage.KOREA;
		Assert.Contains("Google Play: purchase of rubi40: not paid", Phone.Do("click btn_buy_2", "wait 0.1"));
		Version.MARKET = (int)Version.eMarket.TSTORE;
		Assert.Contains("T store: purchase of 0900626495: cancelled", Phone.Do("click btn_buy_2", "click btn_buy_confirm_ruby", "wait 0.1"));

		// The Mobage build: not paid, then paid.
		Version.PLATFORM = "MOBAGE";
		Assert.Contains("Mobage: debit dialog for mobage_ruby10: cancelled, not paid", Phone.Do("click btn_shop_plus_ruby", "click btn_buy_1", "wait 0.1"));
		Assert.Equal(10, c.cash);
		MobageBankDebit.MarkNextDebitPaid();
		Phone.Do("click btn_buy_1");
		server.MarkPaid(Engine.FindAll<ShopScene>().First().lastTrans.id);	// the bank reports it before the debit closes
		seen = Phone.Do("wait 0.1");
		Assert.Contains("GT_Notice: " + Localization.MSG_BUYRUBY_SUCCESSFULL(), seen);
		Assert.Contains("GT_Cash: 20", seen);
		Assert.Equal(20, c.cash);
		Assert.Empty(Engine.Errors);
	}

	// ---- the client's states ----

	[Fact]
	public void TheClientIsConnectFailedWhenTheServerIsDownAndUnstableOnAReplyItCannotParse()
	{
		TcpListener fake = new TcpListener(IPAddress.Loopback, 0);
		fake.Start();
		int port = ((IPEndPoint)fake.LocalEndpoint).Port;
		byte[] good = Frame(20, 5, 20), reply = good;	// an SC_Chatting of no lines
		int split = 0;	// a reply written in two parts, the second this many ms later
		Thread serve = new Thread(delegate ()
		{
			try
			{
				while (true)
					using (TcpClient peer = fake.AcceptTcpClient())
					{
						peer.GetStream().Read(new byte[18432], 0, 18432);
						peer.GetStream().Write(reply, 0, split > 0 ? 6 : reply.Length);
						Thread.Sleep(split);
						if (split > 0) peer.GetStream().Write(reply, 6, reply.Length - 6);
					}
			}
			catch (Exception) { }
		});
		serve.IsBackground = true;
		serve.Start();

		ChattingNetworkClient chat = new ChattingNetworkClient();
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		chat.SettingServerInfo("127.0.0.1", ((IPEndPoint)closed.LocalEndpoint).Port);
		closed.Stop();
		chat.Begin();
		State(chat, NetworkClient.eNetworkState.connectfailed);
		chat.Release();

		// sizes below the header, above the buffer, above what arrived; each time then a good reply
		chat.SettingServerInfo("127.0.0.1", port);
		chat.Begin();
		foreach (byte[] bad in new[] { Frame(4, 5, 8), Frame(20000, 5, 8), Frame(100, 5, 12) })
		{
			reply = bad;
			State(chat, NetworkClient.eNetworkState.unstable);
			reply = good;
			State(chat, NetworkClient.eNetworkState.stable);
		}
		// a reply that comes in two reads, a read timing out between them, is one packet
		reply = Frame(4, 5, 8);
		State(chat, NetworkClient.eNetworkState.unstable);
		chat.SetNetworkReciveTimeOut(200);
		split = 500;
		reply = good;
		State(chat, NetworkClient.eNetworkState.stable);
		split = 0;
		chat.Release();

		// a billing reply whose cash is not a number
		reply = Frame(13, 17, 13);
		BitConverter.GetBytes(1).CopyTo(reply, 8);
		reply[12] = (byte)'x';
		ConnectToGameserverClient billing = new ConnectToGameserverClient();
		billing.SettingServerInfo("127.0.0.1", port);
		billing.Begin();
		billing.SendPacket(new CG_ASK_CONFIRM_BILLING { portalAccount = "a", loginKey = "k", payload = "p", itemID = "ruby150_eng" });
		State(billing, NetworkClient.eNetworkState.unstable);
		Assert.True(billing.SendPacket(new PacketBase { packetType = (uint)ePacket.CG_GET_CHARACTER }));	// no payload
		billing.Release();
		fake.Stop();
	}

	static byte[] Frame(uint size, uint type, int length)
	{
		byte[] bytes = new byte[length];
		BitConverter.GetBytes(size).CopyTo(bytes, 0);
		BitConverter.GetBytes(type).CopyTo(bytes, 4);
		return bytes;
	}

	static void State(NetworkClient client, NetworkClient.eNetworkState state)
	{
		for (int i = 0; i < 60 && client.GetNetworkState() != state; i++)
			Thread.Sleep(50);
		Assert.Equal(state, client.GetNetworkState());
	}
}
