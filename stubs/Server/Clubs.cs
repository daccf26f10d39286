// The server stand-in's clubs: each account's club safe (its club points, which its donations raise), its donations of each kind, the clubs accounts make with their members and facility levels, and the sign-ups to them.
using System;
using System.Collections.Generic;
using System.Linq;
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

		/// <summary>The clubs accounts made (club/create), by club index: each its club row, its master's account in column 4, its facilities' levels in columns 16 to 18.</summary>
		readonly Dictionary<int, JsonNode> m_Clubs = new Dictionary<int, JsonNode>();
		/// <summary>The made club each account is in, its master or a member accepted, by account.</summary>
		readonly Dictionary<int, int> m_ClubOf = new Dictionary<int, int>();
		/// <summary>The sign-ups not yet answered: the account that asked, the made club it asked to join, when.</summary>
		readonly List<(int nAccount, int nClub, DateTime time)> m_SignUps = new List<(int, int, DateTime)>();
		/// <summary>The positions given to members of made clubs (club/changeinfo 7 and 8), by account; a member has none (0) until given one.</summary>
		readonly Dictionary<int, int> m_Positions = new Dictionary<int, int>();
		/// <summary>Each member's memo (club/commentchange), by account: the least position that reads it and its text.</summary>
		readonly Dictionary<int, (int nGrade, string text)> m_Memos = new Dictionary<int, (int, string)>();
		/// <summary>The last club index given: the replies file's own club is 501, each club made the next one.</summary>
		int m_nLastClub = 501;

		/// <summary>
		/// A donation of bats (index 1), social points (4) or gold (5) puts its club points in the
		/// account's safe, as the donation popup tells them (2 a bat, 2 for each 5 social points, 2 for
		/// each 1000 gold); for a reply from the replies file the safe's points are the donation's
		/// club_money and the money of the account's own club (club_info column 11). Each donation's amount
		/// (item_count) is counted into the day's and all the account's donations of its kind, which the club's
		/// info, its making and the donation answer in a donation_list the file gives: a row for each kind,
		/// [donate_idx, type, item_type, today's amount, the day's limit, the amount of all days, the seconds to
		/// the day's end].
		/// A club made (club/create) is kept with the file's club row, filled from its master, under the
		/// next club index; it is the account's club, and its master's. A sign-up to a made club
		/// (club/signup) is kept until it is cancelled (club/signupcancel) or the club's master answers it
		/// (club/signupresult, type 1 accepted: the player is a member, its other sign-ups go); a member
		/// leaves by club/signout or the master's sending off (club/changeinfo type 5), and the master's
		/// closing (type 6) ends the club. The master's other changes are kept: the club's name (type 1),
		/// emblem (2), notice (3) and auto-join (4, turned over) in its row, and a member's position (7 and
		/// 8, the comment_level sent); each member's memo (club/commentchange) is kept with the least
		/// position that reads it; a member who joins or makes a club starts with neither. The master's
		/// facility level-up (club/facilitylevelup, facility_type 1 club house, 2 stadium, 3 shop) raises that
		/// facility's level in the club's row (columns 16 to 18) by one, and its reply gives the new level
		/// and the safe's points (club_money), which it leaves as they were. For a reply from
		/// the replies file, an account in a made club has it as its club (club/info: is_join 1, its row,
		/// my_position 2 for its master, else its position), its members (club/memberlist, each the file's
		/// first row filled from that member, its position, 2 the master's, and its memo) and its sign-ups (club/mastersignuplist, each [account, nickname, team, picture, the
		/// seconds left of a day from the sign-up]); the clubs made are the club lists (club/list, those
		/// whose name holds the one searched for; the file's rows while none is made, and club/info's
		/// recommended club_list), a made club's info (club/otherinfo), and the clubs an account signed up
		/// to its join_list (club/info, club/signup, club/signupcancel); each row tells the club's member
		/// count (column 6).
		/// </summary>
		string Clubs(string path, Dictionary<string, string> sent, int nAccount, string fields, bool bFile)
		{
			if (!path.StartsWith("club/"))
			{
				return fields;
			}
			lock (m_ClubMoney)
			{
				int nMoney;
				m_ClubMoney.TryGetValue(nAccount, out nMoney);
				int nClub;
				bool bIn = m_ClubOf.TryGetValue(nAccount, out nClub);
				bool bMaster = bIn && (int)m_Clubs[nClub][4] == nAccount;
				int nTarget = Int(sent, path == "club/signupresult" ? "target_account_idx" : "member_account_idx");
				switch (path + (path == "club/changeinfo" ? Int(sent, "type").ToString() : ""))
				{
					case "club/signup":
						if (!bIn && m_Clubs.ContainsKey(Int(sent, "club_idx")) && !m_SignUps.Exists(s => s.nAccount == nAccount && s.nClub == Int(sent, "club_idx")))
						{
							m_SignUps.Add((nAccount, Int(sent, "club_idx"), DateTime.Now));
						}
						break;
					case "club/signupcancel":
						m_SignUps.RemoveAll(s => s.nAccount == nAccount && s.nClub == Int(sent, "club_idx"));
						break;
					case "club/signupresult":
						if (bMaster && m_SignUps.RemoveAll(s => s.nAccount == nTarget && s.nClub == nClub) > 0 && Int(sent, "type") == 1)
						{
							m_SignUps.RemoveAll(s => s.nAccount == nTarget);
							m_ClubOf[nTarget] = nClub;
							m_Positions.Remove(nTarget);
							m_Memos.Remove(nTarget);
						}
						break;
					case "club/signout":
						m_ClubOf.Remove(nAccount);
						break;
					case "club/changeinfo5":
						if (bMaster && m_ClubOf.TryGetValue(nTarget, out int nOf) && nOf == nClub && nTarget != nAccount)
						{
							m_ClubOf.Remove(nTarget);
						}
						break;
					case "club/changeinfo1":
					case "club/changeinfo2":
					case "club/changeinfo3":
					case "club/changeinfo4":
						if (bMaster)
						{
							JsonNode row = m_Clubs[nClub];
							switch (Int(sent, "type"))
							{
								case 1: row[1] = Text(sent, "club_name"); break;
								case 2: row[2] = Int(sent, "emblem_idx"); break;
								case 3: row[12] = Text(sent, "notice"); break;
								default: row[13] = 1 - (int)row[13]; break;
							}
						}
						break;
					case "club/changeinfo7":
					case "club/changeinfo8":
						if (bMaster && m_ClubOf.TryGetValue(nTarget, out int nIn) && nIn == nClub && nTarget != nAccount)
						{
							m_Positions[nTarget] = Int(sent, "comment_level");
						}
						break;
					case "club/commentchange":
						if (bIn)
						{
							m_Memos[nAccount] = (Int(sent, "comment_level"), Text(sent, "comment"));
						}
						break;
					case "club/facilitylevelup":
						if (bMaster)
						{
							m_Clubs[nClub][15 + Int(sent, "facility_type")] = (int)m_Clubs[nClub][15 + Int(sent, "facility_type")] + 1;
						}
						break;
					case "club/changeinfo6":
						if (bMaster)
						{
							m_Clubs.Remove(nClub);
							m_SignUps.RemoveAll(s => s.nClub == nClub);
							foreach (int nMember in m_ClubOf.Where(m => m.Value == nClub).Select(m => m.Key).ToList())
							{
								m_ClubOf.Remove(nMember);
							}
						}
						break;
				}
				bIn = m_ClubOf.TryGetValue(nAccount, out nClub);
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
				if (path == "club/create" && reply["club_info"] is JsonArray made)
				{
					m_Clubs[++m_nLastClub] = Row(made, nAccount, 0);
					m_Clubs[m_nLastClub][0] = m_nLastClub;
					m_ClubOf[nAccount] = m_nLastClub;
					m_Positions.Remove(nAccount);
					m_Memos.Remove(nAccount);
					m_SignUps.RemoveAll(s => s.nAccount == nAccount);
					reply["club_info"] = ClubRow(m_nLastClub);
				}
				else if (path == "club/info" && bIn)
				{
					reply["is_join"] = 1;
					reply["club_info"] = ClubRow(nClub);
					reply["my_position"] = Position(nAccount, nClub);
				}
				else if ((path == "club/list" && m_Clubs.Count > 0 || path == "club/info") && reply["club_list"] != null)
				{
					string name = Int(sent, "type") == 3 ? Text(sent, "club_name") : string.Empty;
					reply["club_list"] = new JsonArray(m_Clubs.Keys.Where(c => ((string)m_Clubs[c][1]).Contains(name, StringComparison.OrdinalIgnoreCase)).Select(c => ClubRow(c)).ToArray());
				}
				else if (path == "club/otherinfo" && m_Clubs.ContainsKey(Int(sent, "club_idx")))
				{
					reply["club_info"] = ClubRow(Int(sent, "club_idx"));
				}
				else if (path == "club/memberlist" && bIn && reply["member_list"] is JsonArray members && members.Count > 0)
				{
					reply["member_list"] = new JsonArray(m_ClubOf.Where(m => m.Value == nClub).Select(m => {
						JsonNode row = Row(members[0], m.Key, 0);
						row[3] = Position(m.Key, nClub);
						if (m_Memos.TryGetValue(m.Key, out (int nGrade, string text) memo))
						{
							row[7] = memo.nGrade;
							row[10] = memo.text;
						}
						return row;
					}).ToArray());
				}
				else if (path == "club/mastersignuplist" && bMaster)
				{
					reply["signup_list"] = new JsonArray(m_SignUps.Where(s => s.nClub == nClub).Select(s => (JsonNode)new JsonArray(s.nAccount, JsonNode.Parse(Fill("game/teamcreate:nickname", string.Empty, s.nAccount)),
						JsonNode.Parse(Fill("game/teamcreate:team_idx", "-1", s.nAccount)), "", (int)(s.time.AddDays(1) - DateTime.Now).TotalSeconds)).ToArray());
				}
				else if (path == "club/facilitylevelup" && bMaster)
				{
					reply["facility_level"] = (int)m_Clubs[nClub][15 + Int(sent, "facility_type")];
				}
				else if (path == "club/signupresult" && bIn)
				{
					reply["join_count"] = m_ClubOf.Count(m => m.Value == nClub);
				}
				if (!bIn && reply["join_list"] != null)
				{
					reply["join_list"] = new JsonArray(m_SignUps.Where(s => s.nAccount == nAccount).Select(s => ClubRow(s.nClub)).ToArray());
				}
				if (path == "club/donate" || path == "club/facilitylevelup")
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

		/// <summary>A made club's row as the replies give it: its kept row with its member count (column 6).</summary>
		JsonNode ClubRow(int nClub)
		{
			JsonNode row = m_Clubs[nClub].DeepClone();
			row[6] = m_ClubOf.Count(m => m.Value == nClub);
			return row;
		}

		/// <summary>A member's position in its made club: 2 its master's, else the one given it (0 none).</summary>
		int Position(int nMember, int nClub)
		{
			int nPosition;
			return (int)m_Clubs[nClub][4] == nMember ? 2 : m_Positions.TryGetValue(nMember, out nPosition) ? nPosition : 0;
		}
	}
}
