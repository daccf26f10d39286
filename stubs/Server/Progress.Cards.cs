// The server stand-in's per-account state of the team's cards: the line-up the team page changes, the cards locked, and the grades, potentials and leaderships the upgrade popups give.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
	public sealed partial class WebServer
	{
		/// <summary>The account's line-up, as the login lists it ([type, slot, serial, position] for a batter, [type, slot, serial] for the rest): the replies file's login's, until the team page changes it.</summary>
		JsonArray LineUpOf(Progress p)
		{
			if (p.LineUp == null)
			{
				p.LineUp = (FileReply("login")?["lineup_info"] as JsonArray ?? new JsonArray()).DeepClone().AsArray();
			}
			return p.LineUp;
		}

		/// <summary>The account's line-up as another player gets it: [type, slot, card, level, position] for a batter, [type, slot, card, level] for the rest.</summary>
		JsonArray OthersLineUp(Progress p)
		{
			JsonArray rows = new JsonArray();
			foreach (JsonNode row in LineUpOf(p))
			{
				JsonNode card = Owned(p, (int)row[2]);
				(int, long) kept;
				if (card == null)
				{
					continue;
				}
				JsonArray other = new JsonArray((int)row[0], (int)row[1], (int)card[1], p.CardLevels.TryGetValue((int)row[2], out kept) ? kept.Item1 : (int)card[4]);
				if ((int)row[0] == 0)
				{
					other.Add((int)row[3]);
				}
				rows.Add(other);
			}
			return rows;
		}

		/// <summary>The serials of the materials an upgrade sent (material_list, '|'-separated).</summary>
		static IEnumerable<int> Materials(Dictionary<string, string> sent)
		{
			string materials;
			return (sent.TryGetValue("material_list", out materials) ? materials.Trim('"') : "").Split('|', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse);
		}

		/// <summary>An upgrade's materials (an enchant's, a grade-up's) used up, but for the line-up's, which the account's line-up still names: the ones used up, as the reply's used list names them.</summary>
		JsonArray UseMaterials(Progress p, Dictionary<string, string> sent)
		{
			JsonArray used = new JsonArray();
			foreach (int nMaterial in Materials(sent).Where(n => !LineUpOf(p).Any(r => (int)r[2] == n)))
			{
				p.CardsUsed.Add(nMaterial);
				used.Add(nMaterial);
			}
			return used;
		}

		/// <summary>
		/// Keeps what the team page and the upgrade popups change of the account's cards and answers from it:
		/// a line-up change (game/lineupchange: two records of a card's serial, the slot it goes to, -1 out of
		/// the line-up, and its field position) moves the cards in the kept line-up; a lock (game/lockcard) is
		/// kept as sent; a grade-up or evolution (game/cardgradeup) raises the card's grade by one from its kept
		/// grade (else the shipped card table's), starts it again at level 1 with no exp and uses up its materials
		/// as an enchant does (but for the line-up's, which its reply's used list leaves out, so the client keeps
		/// them); a potential enabled (game/potentialenable) turns on the first of the card's three potentials not
		/// yet on (the mask's bits 1, 2, 4), game/potentialinit turns them
		/// all off; a leadership enabled (game/leadershipenable) turns on the staff card's first leadership not
		/// yet on. For a reply from the replies file the login and the account's team info give the kept line-up,
		/// and the login's owned cards their lock and, past the six columns, the grade kept (0: the card's own),
		/// the potentials' mask and the leaderships on ([0|1, 0|1, 0|1]); each request's reply gives the card's
		/// kept grade, potentials or leaderships.
		/// </summary>
		string Cards(string path, Dictionary<string, string> sent, int nAccount, string fields, bool bFile)
		{
			Progress p = ProgressOf(nAccount);
			int nSerial = Int(sent, "account_player_idx"), nKept;
			JsonArray used = null;
			switch (path)
			{
				case "game/lineupchange":
					int nType = Int(sent, "line_up_type");
					JsonArray lineUp = LineUpOf(p);
					// (the cards that leave the line-up first, then each record's card in its slot, at its position for a batter)
					foreach (string n in new[] { "1", "2" }.Where(n => Int(sent, "line_up_slot" + n) < 0))
					{
						foreach (JsonNode row in lineUp.Where(r => (int)r[0] == nType && (int)r[2] == Int(sent, "account_player_idx" + n)).ToList())
						{
							lineUp.Remove(row);
						}
					}
					foreach (string n in new[] { "1", "2" }.Where(n => Int(sent, "line_up_slot" + n) >= 0 && Int(sent, "account_player_idx" + n) > 0))
					{
						int nSlot = Int(sent, "line_up_slot" + n);
						JsonNode row = lineUp.FirstOrDefault(r => (int)r[0] == nType && (int)r[1] == nSlot);
						if (row == null)
						{
							row = nType == 0 ? new JsonArray(nType, nSlot, 0, 0) : new JsonArray(nType, nSlot, 0);
							lineUp.Add(row);
						}
						row[2] = Int(sent, "account_player_idx" + n);
						if (nType == 0)
						{
							row[3] = Int(sent, "position" + n);
						}
					}
					break;
				case "game/lockcard":
					p.Locks[nSerial] = Int(sent, "lock");
					break;
				case "game/cardgradeup":
					p.Grades[nSerial] = CardGrade(p, nSerial) + 1;
					p.CardLevels[nSerial] = (1, 0);
					used = UseMaterials(p, sent);
					break;
				case "game/potentialenable":
					nKept = p.Potentials.TryGetValue(nSerial, out nKept) ? nKept : 0;
					p.Potentials[nSerial] = nKept | new[] { 1, 2, 4 }.FirstOrDefault(bit => (nKept & bit) == 0);
					break;
				case "game/potentialinit":
					p.Potentials[nSerial] = 0;
					break;
				case "game/leadershipenable":
					int[] leaderships;
					if (!p.Leaderships.TryGetValue(nSerial, out leaderships))
					{
						p.Leaderships[nSerial] = leaderships = new int[3];
					}
					int nNext = Array.IndexOf(leaderships, 0);
					if (nNext >= 0)
					{
						leaderships[nNext] = 1;
					}
					break;
				case "login":
				case "login/accountteaminfo":
					break;
				case "login/otheraccountinfo":
					// (a match's rival, asked by his account index: his kept line-up)
					if (!IsAccount(Int(sent, "friend_account_idx")))
					{
						return fields;
					}
					p = ProgressOf(Int(sent, "friend_account_idx"));
					break;
				default:
					return fields;
			}
			if (!bFile || fields.Trim().Length == 0)
			{
				return fields;
			}
			JsonObject reply = JsonNode.Parse("{" + fields + "}").AsObject();
			if (reply["lineup_info"] != null)
			{
				reply["lineup_info"] = path == "login/otheraccountinfo" ? OthersLineUp(p) : LineUpOf(p).DeepClone();
			}
			if (path == "login" && reply["have_player_info"] is JsonArray owned)
			{
				foreach (JsonArray card in owned.Cast<JsonArray>())
				{
					int nCard = (int)card[0];
					if (p.Locks.TryGetValue(nCard, out nKept))
					{
						card[5] = nKept;
					}
					card.Add(p.Grades.TryGetValue(nCard, out nKept) ? nKept : 0);
					card.Add(p.Potentials.TryGetValue(nCard, out nKept) ? nKept : 0);
					int[] leaderships;
					card.Add(new JsonArray((p.Leaderships.TryGetValue(nCard, out leaderships) ? leaderships : new int[3]).Select(n => (JsonNode)n).ToArray()));
				}
			}
			if (path == "game/cardgradeup" && reply["grade"] != null)
			{
				reply["grade"] = p.Grades[nSerial];
			}
			if (path == "game/cardgradeup" && reply["delete_list"] != null)
			{
				reply["delete_list"] = used;
			}
			if (path.StartsWith("game/potential") && reply["potential_select"] != null)
			{
				reply["potential_select"] = p.Potentials[nSerial];
			}
			if (path == "game/leadershipenable" && reply["leadership_enable"] != null)
			{
				reply["leadership_enable"] = new JsonArray(p.Leaderships[nSerial].Select(n => (JsonNode)n).ToArray());
			}
			return Inner(reply.ToJsonString(s_Plain));
		}
	}
}
