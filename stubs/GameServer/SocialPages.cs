// Stand-in for the game's servers: the pages of rankings, friends, mail and the auction house.
// Lists come 8 rows a page, pages counted from 1.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	void Page<T>(Request r, List<T> list, Action<T, int> row)
	{
		int first = (Math.Max(r.I("page"), 1) - 1) * 8;
		for (int i = first; i < list.Count && i < first + 8; i++)
			row(list[i], i + 1);
	}

	// Whole ranking by exp (the hire list by times hired), near the asking character's level.
	void LoadRanking(Request r)
	{
		Auth(r);
		int classID = r.I("classID"), range = r.I("levelRange");
		bool hireList = r.I("hireList") == 1;
		Character me;
		Characters.TryGetValue(r.I("charUID"), out me);
		List<Character> list = new List<Character>();
		foreach (Character c in Characters.Values)
		{
			if ((classID == -1 || c.classID == classID) && (me == null || Math.Abs(Level(c) - Level(me)) <= range))
				list.Add(c);
		}
		list.Sort(delegate(Character a, Character b) { return hireList ? b.hireCount - a.hireCount : b.exp - a.exp; });
		Page(r, list, delegate(Character c, int rank) { CharacterRow(r, c, rank); });
	}

	void LoadRankingWeek(Request r)
	{
		Auth(r);
		List<Character> list = new List<Character>(Characters.Values);
		list.Sort(delegate(Character a, Character b) { return b.weekExp - a.weekExp; });
		Page(r, list, delegate(Character c, int rank) { CharacterRow(r, c, rank); });
	}

	// listType 0: requests sent, 1: requests received, 2: friends, 3: others to ask
	void LoadFriendList(Request r)
	{
		Character me = Char(r);
		int listType = r.I("listType");
		List<Character> list = new List<Character>();
		foreach (Character c in Characters.Values)
		{
			bool add = listType == 0 ? me.requested.Contains(c.uID)
				: listType == 1 ? c.requested.Contains(me.uID)
				: listType == 2 ? me.friends.Contains(c.uID)
				: c != me && !me.friends.Contains(c.uID) && !me.requested.Contains(c.uID);
			if (add)
				list.Add(c);
		}
		Page(r, list, delegate(Character c, int rank) { CharacterRow(r, c, rank); });
	}

	Character Other(Character me, string name)
	{
		Character c = ByName(name);
		if (c == null || c == me)
			throw new Exception("No such character");
		return c;
	}

	void SetFriend(Request r)
	{
		Character me = Char(r), c = Other(me, r.S("name"));
		me.friends.Add(c.uID);
		c.friends.Add(me.uID);
	}

	void RequestFriend(Request r)
	{
		Character me = Char(r), c = Other(me, r.S("name"));
		if (me.friends.Contains(c.uID))
			throw new Exception("Already a friend");
		if (me.requested.Contains(c.uID))
			throw new Exception("Already requested");
		me.requested.Add(c.uID);
	}

	void AllowFriend(Request r)
	{
		Character me = Char(r), c = Other(me, r.S("name"));
		if (!c.requested.Remove(me.uID))
			throw new Exception("No request from this character");
		me.requested.Remove(c.uID);
		me.friends.Add(c.uID);
		c.friends.Add(me.uID);
	}

	// Cancels a request sent, refuses one received, or ends a friendship.
	void DelFriend(Request r)
	{
		Character me = Char(r), c = Other(me, r.S("name"));
		bool removed = me.requested.Remove(c.uID);
		removed |= c.requested.Remove(me.uID);
		removed |= me.friends.Remove(c.uID);
		c.friends.Remove(me.uID);
		if (!removed)
			throw new Exception("Not a friend");
	}

	//------------------------------------------------------------------------------------------

	void LoadMailBox(Request r)
	{
		Character me = Char(r);
		List<Mail> list = Mails.FindAll(delegate(Mail m) { return m.to == me; });
		list.Reverse();
		Page(r, list, delegate(Mail m, int i)
		{
			r.Row("mail", "uID", m.uID, "title", m.title, "message", m.message, "sendDate", m.sendDate, "fromName", m.fromName,
				"mailType", m.mailType, "itemUID", m.item != null ? m.item.item.UniqueID : 0,
				"itemEnchant", m.item != null ? m.item.enchantLevel : 0, "gold", m.gold);
		});
	}

	// One attachment at most: gold taken from the sender, or an owned item (not worn) moved out.
	void SendMail(Request r)
	{
		Character me = Char(r);
		Character to = ByName(r.S("toName"));
		if (to == null)
			throw new Exception("No such character");
		int gold = r.I("gold"), ownedUID = r.I("ownedUID");
		Mail m = new Mail();
		if (gold < 0 || gold > me.gold)
			throw new Exception("Not enough gold");
		if (ownedUID != 0)
		{
			m.item = OwnedOf(me, ownedUID);
			if (m.item.equiped || m.item.item.UniqueID != r.I("itemUID"))
				throw new Exception("This item cannot be sent");
			me.items.Remove(m.item);
			m.item.equiped = false;
			SyncPotions(me);
		}
		else
			m.gold = gold;
		me.gold -= m.gold;
		m.uID = nextUID++;
		m.to = to;
		m.fromName = me.name;
		m.title = r.S("title");
		m.message = r.S("message");
		m.mailType = r.I("mailType");
		m.sendDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
		Mails.Add(m);
	}

	Mail MailOf(Request r, Character me)
	{
		Mail m = Mails.Find(delegate(Mail x) { return x.uID == r.I("mailUID") && x.to == me; });
		if (m == null)
			throw new Exception("No such mail");
		return m;
	}

	void DelMail(Request r)
	{
		Character me = Char(r);
		Mails.Remove(MailOf(r, me));
	}

	void GetMailAttached(Request r)
	{
		Character me = Char(r);
		Mail m = MailOf(r, me);
		if (m.item == null && m.gold == 0)
			throw new Exception("Nothing is attached");
		if (m.item != null)
			Receive(me, m.item);
		me.gold = Math.Min(me.gold + m.gold, 99999999);
		m.item = null;
		m.gold = 0;
	}

	// An owned item moved into a character's inventory (a stack joins its own).
	void Receive(Character c, Owned o)
	{
		if (o.item.itemType == 0 || o.item.itemType == 3)
		{
			if (c.items.Count >= c.inven)
				throw new Exception("The inventory is full");
			c.items.Add(o);
		}
		else
			Give(c, o.item, o.remainCount);
		SyncPotions(c);
	}

	//------------------------------------------------------------------------------------------

	void LoadAuction(Request r)
	{
		Auth(r);
		int language = r.I("language");
		string itemName = r.S("itemName").ToLower(), seller = r.S("seller").ToLower();
		List<Auction> list = Auctions.FindAll(delegate(Auction a)
		{
			return ItemName(a.item.item, language).ToLower().Contains(itemName) && a.seller.name.ToLower().Contains(seller);
		});
		Page(r, list, delegate(Auction a, int i)
		{
			r.Row("auction", "uID", a.uID, "regChar", a.seller.name, "itemName", ItemName(a.item.item, language),
				"whichParts", a.item.item.partsType, "buyPrice", a.price, "maxPrice", a.price, "itemUID", a.item.item.UniqueID,
				"itemEnchant", a.item.enchantLevel, "dday", (int)Math.Ceiling((a.end - DateTime.Now).TotalDays));
		});
	}

	Auction AuctionOf(Request r)
	{
		Auction a = Auctions.Find(delegate(Auction x) { return x.uID == r.I("auctionUID"); });
		if (a == null)
			throw new Exception("This item is no longer on sale");
		return a;
	}

	void RegAuctionItem(Request r)
	{
		Character me = Char(r);
		Owned o = OwnedOf(me, r.I("ownedUID"));
		int price = r.I("price"), days = r.I("days");
		if (o.equiped)
			throw new Exception("Take the item off first");
		if (price <= 0)
			throw new Exception("Enter a price");
		if (days != 1 && days != 10 && days != 20 && days != 30)
			throw new Exception("Wrong period");
		me.items.Remove(o);
		SyncPotions(me);
		Auction a = new Auction();
		a.uID = nextUID++;
		a.seller = me;
		a.item = o;
		a.price = price;
		a.end = DateTime.Now.AddDays(days);
		Auctions.Add(a);
	}

	// The buyer's gold goes to the seller.
	void PurchaseAuctionItem(Request r)
	{
		Character me = Char(r);
		Auction a = AuctionOf(r);
		if (a.seller == me)
			throw new Exception("This is your own item");
		if (me.gold < a.price)
			throw new Exception("Not enough gold");
		Receive(me, a.item);
		me.gold -= a.price;
		a.seller.gold = Math.Min(a.seller.gold + a.price, 99999999);
		Auctions.Remove(a);
		r.Set("gold", me.gold);
	}

	void CancelAuction(Request r)
	{
		Character me = Char(r);
		Auction a = AuctionOf(r);
		if (a.seller != me)
			throw new Exception("This is not your item");
		Receive(me, a.item);
		Auctions.Remove(a);
	}
}
