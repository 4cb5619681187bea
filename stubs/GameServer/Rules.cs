// Stand-in for the game's server: the game rules of each request, applied to the account.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>Energy comes back one point per this many seconds of real time, up to maxEnergy.</summary>
		public const int EnergyPeriod = 300;
		/// <summary>Energy one watched ad gives (1005).</summary>
		public const int AdEnergy = 10;
		/// <summary>Gear slot -> Table_Equip.Type, as the client's Logic_HongDian.PlayerEquip (two ring slots).</summary>
		public static readonly int[] SlotType = { 1, 2, 3, 4, 5, 6, 7, 8, 8 };
		/// <summary>Sell price factor per Color, as the client's Ctrl_EquipTip (price = (int)((LV + enchant EqLv) * factor)).</summary>
		static readonly float[] PriceFactor = { 2f, 2f, 2.5f, 2.8f, 3f, 3.3f, 3.6f };
		/// <summary>The main stat of each Table_Equip.Type (1 helmet .. 8 ring).</summary>
		static readonly string[] MainStat = { "HP", "HP", "ADScale", "DEF", "DEF", "HP", "APScale", "Speed", "Crit" };

		static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>
		/// Adds the energy regenerated since Account.energyStamp and sets etime (seconds to the next point, 0 when
		/// full); on a new day of the server's date the energy purchases come back to energyBuyCountMax.
		/// </summary>
		void Regen()
		{
			User u = Account.user;
			long now = Now();
			string today = DateTime.Now.ToString("yyyy-MM-dd");
			if (Account.energyBuyDay != today)
			{
				u.energyBuyCount = u.energyBuyCountMax;
				Account.energyBuyDay = today;
			}
			if (u.energy < u.maxEnergy)
			{
				long n = (now - Account.energyStamp) / EnergyPeriod;
				u.energy = (int)Math.Min(u.maxEnergy, u.energy + n);
				Account.energyStamp += n * EnergyPeriod;
			}
			if (u.energy >= u.maxEnergy)
			{
				Account.energyStamp = now;
				u.etime = 0;
			}
			else u.etime = (int)(EnergyPeriod - (now - Account.energyStamp));
		}

		JsonArray Arr<T>(IEnumerable<T> list)
		{
			JsonArray a = new JsonArray();
			foreach (T o in list) a.Add(Node(o));
			return a;
		}

		int All(JsonObject d)
		{
			d["user"] = Node(Account.user);
			d["playerlist"] = Arr(Account.playerlist);
			d["equiplist"] = Arr(Account.equiplist);
			d["maplist"] = Arr(Account.maplist);
			d["employlist"] = Arr(Account.employlist);
			d["powerlist"] = Arr(Account.powerlist);
			return 0;
		}

		int EnergyReply(JsonObject d)
		{
			d["List1"] = new JsonArray(Account.user.energy, Account.user.etime);
			return 0;
		}

		int BuyEnergy(Dictionary<string, string> f, JsonObject d)
		{
			User u = Account.user;
			if (F(f, "sign") != MD5(F(f, "guid") + "|" + "YOUR_SIGN_SECRET")) return 1;
			if (u.energyBuyCount <= 0 || u.energy >= u.maxEnergy) return 1;
			u.energy += AdEnergy;
			u.energyBuyCount--;
			Regen();
			return EnergyReply(d);
		}

		int EnterMap(Dictionary<string, string> f, Session s, JsonObject d)
		{
			MapRec map = Account.maplist.Find(m => m.UID == FI(f, "mapid"));
			Player p = Account.GetPlayer(FI(f, "playerid"));
			if (map == null || p == null) return 1;
			int tili = Tables.Get(Tables.Map, map.TID)?.I("MapTili") ?? 0;
			if (Account.user.energy < tili) return 1;
			Account.user.energy -= tili;
			Account.user.mapInCount++;
			Regen();
			s.mapid = map.UID;
			s.playerid = p.UID;
			s.kills = 0;
			s.gold = 0;
			s.inRun = true;
			s.RandomStr = RandomHex(8);
			d["RandomStr"] = s.RandomStr;
			return 0;
		}

		/// <summary>
		/// 1101, a boss (Table_MonsterFactory row mfid with MLv above 0) killed. It drops MLv items and 5 * MLv gold
		/// piles, plus what its Rewards roll gives the server (see Roll). An item is a random Table_Equip row with LV
		/// at most Table_Map Lv + AddEquipLv of the run's map; a gold pile is worth Table_Item 101001 V1. Items join
		/// the account now, the gold at 1103.
		/// </summary>
		int KillBoss(Dictionary<string, string> f, Session s, JsonObject d)
		{
			string sign = MD5(s.RandomStr + "|" + F(f, "mapid") + "|" + F(f, "playerid") + "|" + F(f, "mfid") + "|" + F(f, "guid") + "|SIGN_SALT_PLACEHOLDER");
			if (!s.inRun || FI(f, "mapid") != s.mapid || F(f, "sign") != sign) return 1;
			Row mf = Tables.Get(Tables.MonsterFactory, FI(f, "mfid"));
			if (mf == null || mf.I("MLv") <= 0) return 1;
			s.kills++;
			int items = mf.I("MLv"), piles = 5 * mf.I("MLv");
			int drop = Roll(mf.S("Rewards"));
			if (drop == 101002) items++;
			if (drop == 101001) piles++;
			Row mt = Tables.Get(Tables.Map, Account.maplist.Find(m => m.UID == s.mapid).TID);
			List<Row> rows = Tables.List(Tables.Equip).Where(r => r.I("LV") <= mt.I("Lv") + mt.I("AddEquipLv")).ToList();
			JsonArray equips = new JsonArray(), golds = new JsonArray();
			for (int i = 0; i < items && rows.Count > 0; i++)
			{
				Equip e = NewEquip(rows[rnd.Next(rows.Count)]);
				Account.equiplist.Add(e);
				equips.Add(Node(e));
			}
			int pile = Tables.Get(Tables.Item, 101001)?.I("V1") ?? 0, gold = 0;
			for (int i = 0; i < piles && pile > 0; i++)
			{
				golds.Add(pile);
				gold += pile;
			}
			s.gold += gold;
			d["AddEquip"] = equips;
			d["GoldCount"] = golds;
			d["AddGold"] = gold;
			return 0;
		}

		/// <summary>
		/// A Rewards string (one Table_RewardConfig id) rolled as the client's Formula.getReward: random 0..99 walks
		/// P1..P9 as cumulative percents; the RewardN reached, or 0 past their sum. The server acts on 101001 (gold)
		/// and 101002 (equipment); other items are the client's own drops.
		/// </summary>
		int Roll(string rewards)
		{
			int id;
			Row r = int.TryParse(rewards, out id) ? Tables.Get(Tables.RewardConfig, id) : null;
			if (r == null) return 0;
			int roll = rnd.Next(100), sum = 0;
			for (int k = 1; k <= 9; k++)
			{
				sum += r.I("P" + k);
				if (roll < sum) return r.I("Reward" + k);
			}
			return 0;
		}

		/// <summary>
		/// A new item of a Table_Equip row: Lv = the row's LV; Color 1..4 at 50/30/15/5 percent; one main stat by
		/// Type worth LV * Color (x5 for HP).
		/// </summary>
		public Equip NewEquip(Row table)
		{
			int roll = rnd.Next(100);
			int color = roll < 50 ? 1 : roll < 80 ? 2 : roll < 95 ? 3 : 4;
			Equip e = new Equip { UID = Account.NewUID(), TID = table.ID, Color = color, Lv = table.I("LV") };
			int type = table.I("Type");
			string stat = MainStat[type >= 0 && type < MainStat.Length ? type : 0];
			int value = Math.Max(1, e.Lv) * color * (stat == "HP" ? 5 : 1);
			typeof(Equip).GetField(stat).SetValue(e, value);
			return e;
		}

		/// <summary>
		/// 1103, end of the run started by 1102. Every run: the hero of 1102 gains mastery JCSLD + MJSYGBOSS per boss
		/// killed (1101 calls), the gold of the 1101 drops joins the account, and energy comes back as the client
		/// shows it (+3 with no boss killed, +2 with one). iswin=1 with all BossCount bosses killed: the map's count
		/// goes up and the maps whose OpenId is this map open (NewMaps). Jobs: the first 1 + (maps cleared at least
		/// once) Table_Employ rows are open; rows that became open now are NewEmploys.
		/// </summary>
		int Settle(Dictionary<string, string> f, Session s, JsonObject d)
		{
			string sign = MD5(s.RandomStr + "|" + F(f, "mapid") + "|" + F(f, "guid") + "|" + "YOUR_SIGN_SALT");
			if (!s.inRun || FI(f, "mapid") != s.mapid || F(f, "sign") != sign) return 1;
			s.inRun = false;
			s.cleared = 0;
			MapRec map = Account.maplist.Find(m => m.UID == s.mapid);
			Row mt = Tables.Get(Tables.Map, map.TID);
			int gain = mt.I("JCSLD") + mt.I("MJSYGBOSS") * s.kills;
			Player p = Account.GetPlayer(s.playerid);
			JsonArray sld = new JsonArray();
			if (p != null)
			{
				p.sld += gain;
				sld.Add(p.UID);
				sld.Add(gain);
			}
			Account.user.gold += s.gold;
			if (s.kills == 0) Account.user.energy += 3;
			else if (s.kills == 1) Account.user.energy += 2;
			Regen();
			List<MapRec> newMaps = new List<MapRec>();
			if (FI(f, "iswin") == 1 && s.kills >= mt.I("BossCount"))
			{
				map.count++;
				s.cleared = map.TID;
				foreach (Row r in Tables.List(Tables.Map))
				{
					if (r.I("OpenId") != map.TID || Account.maplist.Exists(m => m.TID == r.ID)) continue;
					MapRec m = new MapRec { UID = Account.NewUID(), TID = r.ID };
					Account.maplist.Add(m);
					newMaps.Add(m);
				}
			}
			List<Employ> newEmploys = new List<Employ>();
			List<Row> jobs = Tables.List(Tables.Employ);
			int open = 1 + Account.maplist.Count(m => m.count > 0);
			for (int i = 0; i < open && i < jobs.Count; i++)
			{
				if (Account.employlist.Exists(e => e.TID == jobs[i].ID)) continue;
				Employ e = new Employ { UID = Account.NewUID(), TID = jobs[i].ID };
				Account.employlist.Add(e);
				newEmploys.Add(e);
			}
			d["Gold"] = Account.user.gold;
			d["SLD"] = sld;
			d["playerlist"] = Arr(Account.playerlist);
			d["equiplist"] = Arr(Account.equiplist);
			d["maplist"] = Arr(Account.maplist);
			d["employlist"] = Arr(Account.employlist);
			d["NewMaps"] = Arr(newMaps);
			d["NewEmploys"] = Arr(newEmploys);
			return 0;
		}

		/// <summary>1301: puts item equipid on the hero at slot position (from 1, as the client's Ctrl_EquipNode.pos; taking it off whoever wore it), or empties the slot when equipid is 0.</summary>
		int Wear(Dictionary<string, string> f)
		{
			Player p = Account.GetPlayer(FI(f, "playerid"));
			int pos = FI(f, "position") - 1;
			if (p == null || pos < 0 || pos >= SlotType.Length) return 1;
			while (p.equiplist.Count < SlotType.Length) p.equiplist.Add(0);
			int uid = FI(f, "equipid");
			if (uid == 0)
			{
				p.equiplist[pos] = 0;
				return 0;
			}
			Equip e = Account.GetEquip(uid);
			Row t = e == null ? null : Tables.Get(Tables.Equip, e.TID);
			if (t == null || t.I("Type") != SlotType[pos]) return 1;
			foreach (Player o in Account.playerlist)
				for (int i = 0; i < o.equiplist.Count; i++)
					if (o.equiplist[i] == uid) o.equiplist[i] = 0;
			p.equiplist[pos] = uid;
			return 0;
		}

		int Price(Equip e)
		{
			int lv = Tables.Get(Tables.Equip, e.TID)?.I("LV") ?? e.Lv;
			foreach (int fm in new[] { e.FmId1, e.FmId2, e.FmId3, e.FmId4, e.FmId5 })
				if (fm > 0) lv += Tables.Get(Tables.Effect, fm)?.I("EqLv") ?? 0;
			return (int)(lv * PriceFactor[e.Color >= 1 && e.Color <= 6 ? e.Color : 0]);
		}

		int Sell(Dictionary<string, string> f, JsonObject d)
		{
			Equip e = Account.GetEquip(FI(f, "id"));
			if (e == null || Account.Wearer(e.UID) != null) return 1;
			Account.equiplist.Remove(e);
			Account.user.gold += Price(e);
			d["Gold"] = Account.user.gold;
			return 0;
		}

		int LockEquip(Dictionary<string, string> f, JsonObject d)
		{
			Equip e = Account.GetEquip(FI(f, "id"));
			if (e == null) return 1;
			e.Lock = e.Lock > 0 ? 0 : 1;
			d["IsLock"] = e.Lock;
			return 0;
		}

		/// <summary>1305: sells every item of the given Colors ("1|3") that is neither locked nor worn.</summary>
		int SellColors(Dictionary<string, string> f, JsonObject d)
		{
			List<string> colors = F(f, "colors").Split('|').ToList();
			JsonArray sold = new JsonArray();
			foreach (Equip e in Account.equiplist.ToList())
			{
				if (!colors.Contains(e.Color.ToString()) || e.Lock > 0 || Account.Wearer(e.UID) != null) continue;
				Account.equiplist.Remove(e);
				Account.user.gold += Price(e);
				sold.Add(e.UID);
			}
			d["List"] = sold;
			d["Gold"] = Account.user.gold;
			return 0;
		}

		/// <summary>
		/// 1402: event N with values "a|b": every undone Table_NewPlayerReward row of Type N whose Param ("" = any,
		/// else ids "a|b") starts the values gains 1, or for Type 2 (a gear level) takes the last value if higher;
		/// it is done when progress reaches Jindu. event 0 or none only answers. The clearing events (3 a map
		/// "map|time", 5 any map, 7 a map with a hero "hero|map|time") count only for the map that the session's last
		/// settled run cleared (Session.cleared).
		/// </summary>
		int Tasks(Dictionary<string, string> f, Session s, JsonObject d)
		{
			int ev = FI(f, "event");
			string[] values = F(f, "values").Split('|', StringSplitOptions.RemoveEmptyEntries);
			string map = ev == 3 ? values.ElementAtOrDefault(0) : ev == 7 ? values.ElementAtOrDefault(1) : s.cleared.ToString();
			if ((ev == 3 || ev == 5 || ev == 7) && (s.cleared == 0 || map != s.cleared.ToString())) ev = 0;
			foreach (TaskRec k in Account.tasks)
			{
				Row r = Tables.Get(Tables.NewPlayerReward, k.ID);
				if (r == null || ev <= 0 || k.done > 0 || r.I("Type") != ev) continue;
				string[] param = r.S("Param").Split('|', StringSplitOptions.RemoveEmptyEntries);
				if (param.Length > values.Length || param.Where((p, i) => p != values[i]).Any()) continue;
				if (ev != 2) k.progress++;
				else if (values.Length > 0) k.progress = Math.Max(k.progress, int.Parse(values[values.Length - 1]));
				if (k.progress >= r.I("Jindu")) k.done = 1;
			}
			d["NpTasks"] = Arr(Account.tasks);
			d["NpTasks2"] = Arr(Account.tasks.Where(k => k.done == 0).Select(k => k.ID));
			return 0;
		}

		int StartJob(Dictionary<string, string> f)
		{
			Employ e = Account.employlist.Find(x => x.UID == FI(f, "employid"));
			Player p = Account.GetPlayer(FI(f, "playerid"));
			if (e == null || p == null || e.working > 0 || p.working > 0) return 1;
			if (Account.GearLevel(p) < (Tables.Get(Tables.Employ, e.TID)?.I("EquipNeed") ?? 0)) return 1;
			e.working = 1;
			e.PlayerID = p.UID;
			p.working = 1;
			return 0;
		}

		/// <summary>1502: ends the job and pays Table_Employ.Gold; cjjs=1 (ended after a watched ad) pays twice the wage.</summary>
		int EndJob(Dictionary<string, string> f, JsonObject d)
		{
			Employ e = Account.employlist.Find(x => x.UID == FI(f, "employid"));
			if (e == null || e.working == 0) return 1;
			int wage = Tables.Get(Tables.Employ, e.TID)?.I("Gold") ?? 0;
			if (FI(f, "cjjs") == 1) wage *= 2;
			Player p = Account.GetPlayer(e.PlayerID);
			if (p != null) p.working = 0;
			e.working = 0;
			e.PlayerID = 0;
			Account.user.gold += wage;
			d["Gold"] = Account.user.gold;
			d["AddGold"] = wage;
			return 0;
		}

		int UnlockHero(Dictionary<string, string> f, JsonObject d)
		{
			// Row 0 of Table_Player is the template hero, never listed by Ctrl_Job.
			Row t = Tables.Get(Tables.Player, FI(f, "id"));
			if (t == null || t == Tables.List(Tables.Player)[0] || Account.playerlist.Exists(p => p.TID == t.ID) || Account.user.gold < t.I("OpenkPrice")) return 1;
			Account.user.gold -= t.I("OpenkPrice");
			Player np = new Player { UID = Account.NewUID(), TID = t.ID, equiplist = new List<int>(new int[SlotType.Length]) };
			Account.playerlist.Add(np);
			d["AddPlayer"] = new JsonArray(Node(np));
			d["Gold"] = Account.user.gold;
			return 0;
		}

		int Evolve(Dictionary<string, string> f, JsonObject d)
		{
			Row t = Tables.Get(Tables.Evolution, FI(f, "id"));
			Player p = t == null ? null : Account.playerlist.Find(x => x.TID == t.I("ZY"));
			if (p == null || p.evolutionlist.Contains(t.ID)) return 1;
			if (Account.user.gold < t.I("SJJB") || Tables.MasteryLevel(p.sld) < t.I("YQSLDDJ")) return 1;
			Account.user.gold -= t.I("SJJB");
			p.evolutionlist.Add(t.ID);
			d["Gold"] = Account.user.gold;
			return 0;
		}
	}
}
