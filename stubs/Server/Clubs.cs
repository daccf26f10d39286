// The server stand-in's club safe: each account's club points, which its donations raise, and its donations of each kind.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
	public sealed partial class WebServer
	{
		/// <summary>The club points in each account's club safe.</summary>
		readonly Dictionary<int, int> m_ClubMoney = new Dictionary<int, int>();

		/// <summary>
		/// The donation kinds by donate_idx (1 bats, 2 equipment cards, 3 player cards, 4 social points, 5 gold):
		/// the row's type and item type as the club's popups look them up, and the day's limit (the most one
		/// donation gives: 20 bats, 10 cards, 100 social points, 10000 gold).
		/// </summary>
		static readonly int[][] s_DonationKinds = { new[] { 1, 2, 5, 20 }, new[] { 2, 1, 0, 10 }, new[] { 3, 0, 0, 10 }, new[] { 4, 2, 4, 100 }, new[] { 5, 2, 0, 10000 } };

		/// <summary>What each account gave of each kind (by account and donate_idx): the day it last gave, that day's amount, the amount of all days.</summary>
		readonly Dictionary<(int, int), (DateTime, int, int)> m_Donations = new Dictionary<(int, int), (DateTime, int, int)>();

		/// <summary>
		/// A donation of bats (index 1), social points (4) or gold (5) puts its club points in the
		/// account's safe, as the donation popup tells them (2 a bat, 2 for each 5 social points, 2 for
		/// each 1000 gold); for a reply from the replies file the safe's points are the donation's
		/// club_money and the money of the account's own club (club_info column 11). Each donation's amount
		/// (item_count) is counted into the day's and all the account's donations of its kind, which the club's
		/// info, its making and the donation answer in a donation_list the file gives: a row for each kind,
		/// [donate_idx, type, item_type, today's amount, the day's limit, the amount of all days, the seconds to
		/// the day's end].
		/// </summary>
		string Clubs(string path, Dictionary<string, string> sent, int nAccount, string fields, bool bFile)
		{
			if (path != "club/donate" && path != "club/info" && path != "club/create")
			{
				return fields;
			}
			lock (m_ClubMoney)
			{
				int nMoney;
				m_ClubMoney.TryGetValue(nAccount, out nMoney);
				if (path == "club/donate")
				{
					int nCount = Int(sent, "item_count");
					switch (Int(sent, "donate_idx"))
					{
						case 1: nMoney += 2 * nCount; break;
						case 4: nMoney += 2 * (nCount / 5); break;
						case 5: nMoney += 2 * (nCount / 1000); break;
					}
					m_ClubMoney[nAccount] = nMoney;
					(DateTime day, int nToday, int nTotal) given;
					m_Donations.TryGetValue((nAccount, Int(sent, "donate_idx")), out given);
					m_Donations[(nAccount, Int(sent, "donate_idx"))] = (DateTime.Today, (given.day == DateTime.Today ? given.nToday : 0) + nCount, given.nTotal + nCount);
				}
				if (!bFile || fields.Trim().Length == 0)
				{
					return fields;
				}
				JsonObject reply = JsonNode.Parse("{" + fields + "}").AsObject();
				if (path == "club/donate")
				{
					reply["club_money"] = nMoney;
				}
				else if (path == "club/info" && reply["club_info"] is JsonArray club && club.Count > 11)
				{
					club[11] = nMoney;
				}
				if (reply["donation_list"] is JsonArray)
				{
					JsonArray rows = new JsonArray();
					foreach (int[] kind in s_DonationKinds)
					{
						(DateTime day, int nToday, int nTotal) given;
						m_Donations.TryGetValue((nAccount, kind[0]), out given);
						rows.Add(new JsonArray(kind[0], kind[1], kind[2], given.day == DateTime.Today ? given.nToday : 0, kind[3], given.nTotal, (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds));
					}
					reply["donation_list"] = rows;
				}
				return Inner(reply.ToJsonString(s_Plain));
			}
		}
	}
}
