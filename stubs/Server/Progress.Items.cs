// The server stand-in's per-account keeping of the items used, the gear drawn and the mix formulas bought (the rest of Progress.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
	public sealed partial class WebServer
	{
		/// <summary>The requests that use up one of the use item whose serial the client sends (inventory_item_idx; -1 or 0 when it names none, the price paid instead), or the count a sale sends (item/sell's item_count).</summary>
		static readonly string[] s_ItemUses = { "item/staminarefresh", "game/mercenaryinit", "game/mercenaryemploy", "game/potentialenable", "game/potentialinit", "game/leadershipenable", "item/geargambleuse", "item/customgeargambleuse", "item/cardboosteruse", "item/useitemcard", "item/sell" };

		/// <summary>
		/// Keeps what a use of an item, a gear draw and a mix formula bought change of the account, and
		/// answers them in the reply: the item used or sold is the account's row of the serial sent, one
		/// (or the count sold) less (the row gone at none, as the login then lists the items), answered as its serial and the count left
		/// (no item answered when none of that serial is held); a gear box used draws a gear of the shipped
		/// equipment table (a custom box, of the team its popup picked, and of the part when it picked one;
		/// a plain box, a gear of no team), which the account's gear (item/accountgearinfo, asked after the
		/// login) holds from then on with the next gear serial; a formula bought takes the account's next
		/// item serial and is held, as the formula page's info lists it, until it is composed.
		/// </summary>
		void KeepItems(string path, Dictionary<string, string> sent, Progress p, JsonObject reply)
		{
			if (p.Gear == null)
			{
				p.Gear = FileReply("item/accountgearinfo")?["equip_list"]?.DeepClone().AsArray() ?? new JsonArray();
			}
			JsonNode used = s_ItemUses.Contains(path) ? UseItem(p, Int(sent, "inventory_item_idx"), path == "item/sell" ? Int(sent, "item_count") : 1, reply) : null;
			switch (path)
			{
				case "item/geargambleuse":
				case "item/customgeargambleuse":
					JsonArray drawn = new JsonArray();
					int[] gear = used == null ? new int[0] : path == "item/geargambleuse" ? BoxGear(-1, -1) : BoxGear(Int(sent, "team"), Int(sent, "parts"));
					if (gear.Length > 0)
					{
						JsonArray row = new JsonArray(p.Gear.Select(g => (int)g[0]).DefaultIfEmpty(0).Max() + 1, gear[Random.Shared.Next(gear.Length)], 1);
						p.Gear.Add(row);
						drawn.Add(row.DeepClone());
					}
					if (reply["equip_list"] != null)
					{
						reply["equip_list"] = drawn;
					}
					break;
				case "item/accountgearinfo":
					if (reply["equip_list"] != null)
					{
						reply["equip_list"] = p.Gear.DeepClone();
					}
					break;
				case "item/compose_formula_buy":
					int nCard;
					int nSerial = NextSerial(p);
					p.Formulas.Add(new JsonArray(s_FormulaCards.TryGetValue(Int(sent, "formula_idx"), out nCard) ? nCard : (int)(reply["player_idx"] ?? 0), nSerial));
					if (reply["inventory_item_idx"] != null)
					{
						reply["inventory_item_idx"] = nSerial;
					}
					break;
				case "game/composeformulaitmeuse":
					foreach (JsonNode formula in p.Formulas.Where(f => (int)f[1] == Int(sent, "inventory_item_idx")).ToList())
					{
						p.Formulas.Remove(formula);
					}
					goto case "item/compose_formula_info";
				case "item/compose_formula_info":
					if (reply["formula_buy_info"] != null)
					{
						reply["formula_buy_info"] = p.Formulas.DeepClone();
					}
					break;
			}
		}

		/// <summary>
		/// The account's use item of that serial used up by the count (its row dropped at none) and answered:
		/// item_serial and item_count, item_count alone, or the item's inventory_list row [kind, serial, item,
		/// count]; the reply names no item (a count of none) when none of that serial is held. Returns the row used, null for none.
		/// </summary>
		JsonNode UseItem(Progress p, int nSerial, int nCount, JsonObject reply)
		{
			JsonNode used = p.Items.FirstOrDefault(i => (int)i[1] == nSerial && (int)i[3] > 0);
			if (used != null)
			{
				used[3] = Math.Max(0, (int)used[3] - nCount);
				if ((int)used[3] == 0)
				{
					p.Items.Remove(used);
				}
			}
			if (reply["item_serial"] != null)
			{
				reply.Remove("item_serial");
				reply.Remove("item_count");
				if (used != null)
				{
					reply["item_serial"] = nSerial;
					reply["item_count"] = (int)used[3];
				}
			}
			else if (reply["item_count"] != null)
			{
				reply["item_count"] = used == null ? 0 : (int)used[3];
			}
			if (reply["inventory_list"] != null)
			{
				reply["inventory_list"] = used == null ? new JsonArray() : new JsonArray(new JsonArray((int)used[0], nSerial, (int)used[2], (int)used[3]));
			}
			return used;
		}

		/// <summary>The serial the account's next item takes: past every item it holds and every serial given before (a formula's, though composed since).</summary>
		static int NextSerial(Progress p)
		{
			p.LastSerial = Math.Max(p.LastSerial, p.Items.Select(i => (int)i[1]).DefaultIfEmpty(0).Max()) + 1;
			return p.LastSerial;
		}

		/// <summary>
		/// The gear a box may give, from the shipped tables beside the program: for a team (its database
		/// index, one of c_dbfile/custom_equip's), the gear of c_dbfile/equip naming that team (its place in
		/// the team table, c_dbfile/teamInfo_*, as the client counts it) and of the part (any part for -1);
		/// for none (-1), the gear naming no team.
		/// </summary>
		static int[] BoxGear(int nTeam, int nPart)
		{
			int nPlace = -1;
			if (nTeam != -1)
			{
				if (!Table("custom_equip.bytes").Any(r => r[0] == nTeam.ToString()))
				{
					return new int[0];
				}
				// (the team table: a count, then each team's database index, five texts each after its length, and two numbers; all lengths and numbers 2 bytes)
				byte[] teams = File.ReadAllBytes(Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets"), "teamInfo_*.bytes", SearchOption.AllDirectories)[0]);
				int o = 2;
				for (int i = 0; i < BitConverter.ToInt16(teams, 0); i++)
				{
					if (BitConverter.ToInt16(teams, o) == nTeam)
					{
						nPlace = i;
						break;
					}
					o += 2;
					for (int s = 0; s < 5; s++)
					{
						o += 2 + BitConverter.ToInt16(teams, o);
					}
					o += 4;
				}
				if (nPlace < 0)
				{
					return new int[0];
				}
			}
			return Table("equip.bytes").Where(r => r.Length > 12 && (nPart == -1 || r[7] == nPart.ToString())
				&& (nPlace < 0 ? r.Skip(9).Take(4).All(t => t == "-1") : r.Skip(9).Take(4).Contains(nPlace.ToString()))).Select(r => int.Parse(r[0])).ToArray();
		}

		/// <summary>The rows of a shipped text table beside the program (c_dbfile), split at tabs, without its comment lines.</summary>
		static IEnumerable<string[]> Table(string name)
		{
			return File.ReadLines(Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets"), name, SearchOption.AllDirectories)[0]).Where(l => !l.StartsWith("#") && l.Trim().Length > 0).Select(l => l.Split('\t'));
		}
	}
}
