// The server stand-in's friend state between its accounts: the requests not yet answered, the friends, and the social friends each account invited.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Server
{
	public sealed partial class WebServer
	{
		static readonly JsonSerializerOptions s_Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>The friend requests not yet answered: request index, the account that asked, the one asked.</summary>
		readonly List<int[]> m_FriendRequests = new List<int[]>();
		/// <summary>The friends, two accounts each.</summary>
		readonly List<int[]> m_Friends = new List<int[]>();
		int m_nLastRequest;
		/// <summary>The invites sent: the account that invited, the social friend's key (sns_idx), the day.</summary>
		readonly List<(int, string, DateTime)> m_Invites = new List<(int, string, DateTime)>();
		/// <summary>Whether an account (by its index) is on the battle server now, in the chat where invites reach it; null: no one is.</summary>
		public Func<long, bool> Online;

		/// <summary>A new account starts with the server's own account (the rival the replies name) as a friend and a request from it.</summary>
		void NewFriends(int nAccount)
		{
			lock (m_Friends)
			{
				m_Friends.Add(new[] { nAccount, RivalAccount });
				m_FriendRequests.Add(new[] { ++m_nLastRequest, RivalAccount, nAccount });
			}
		}

		/// <summary>
		/// Keeps the friend state a request changes (a request sent, answered, all turned down, a friend
		/// deleted, a social friend invited) and, for a reply from the replies file, lists it: the account's
		/// friends and the requests it received, each the file's row with "~" that account, the answered
		/// request's friend, the player a search names, and the social friends it invited (invited_list)
		/// with the counts of its invites, all and today's; the invite's reward (reward_list) comes for a
		/// friend not invited before.
		/// </summary>
		string Friends(string path, Dictionary<string, string> sent, int nAccount, string fields, bool bFile)
		{
			lock (m_Friends)
			{
				int nFriend = Int(sent, "friend_account_idx");
				int[] request = m_FriendRequests.Find(r => r[0] == Int(sent, "buddy_request_idx") && r[2] == nAccount);
				string invited = Text(sent, "friend_sns_idx");
				bool bNewInvite = false;
				switch (path)
				{
					case "friend/request":
						if (nFriend != nAccount && !IsFriend(nAccount, nFriend) && !m_FriendRequests.Exists(r => r[1] == nAccount && r[2] == nFriend))
						{
							m_FriendRequests.Add(new[] { ++m_nLastRequest, nAccount, nFriend });
						}
						break;
					case "friend/requestresult":
						if (request != null)
						{
							m_FriendRequests.Remove(request);
							if (Int(sent, "is_accept") == 1 && !IsFriend(nAccount, request[1]))
							{
								m_Friends.Add(new[] { nAccount, request[1] });
							}
						}
						break;
					case "friend/buddyrequestclear":
						m_FriendRequests.RemoveAll(r => r[2] == nAccount);
						break;
					case "friend/gamedelete":
						m_Friends.RemoveAll(f => f[0] == nAccount && f[1] == nFriend || f[0] == nFriend && f[1] == nAccount);
						break;
					case "game/friendinvitereward2":
						bNewInvite = invited != string.Empty && !m_Invites.Exists(i => i.Item1 == nAccount && i.Item2 == invited);
						if (bNewInvite)
						{
							m_Invites.Add((nAccount, invited, DateTime.Today));
						}
						break;
				}
				if (!bFile || fields.Trim().Length == 0)
				{
					return fields;
				}

				JsonObject reply = JsonNode.Parse("{" + fields + "}").AsObject();
				JsonArray list = new JsonArray();
				if (path == "friend/maguuserlist" && reply["friend_list"] is JsonArray friends && friends.Count > 0)
				{
					foreach (int[] f in m_Friends)
					{
						if (f[0] == nAccount || f[1] == nAccount)
						{
							list.Add(FriendRow(friends[0], nAccount, f[0] == nAccount ? f[1] : f[0]));
						}
					}
					reply["friend_list"] = list;
				}
				else if (path == "friend/requestandrecommendlist" && reply["request_list"] is JsonArray requests && requests.Count > 0)
				{
					foreach (int[] r in m_FriendRequests.FindAll(r => r[2] == nAccount))
					{
						JsonNode row = Row(requests[0], nAccount, r[1]);
						row[0] = r[0];
						list.Add(row);
					}
					reply["request_list"] = list;
				}
				else if (path == "friend/requestresult" && request != null && reply["friend"] != null)
				{
					reply["friend"] = FriendRow(reply["friend"], nAccount, request[1]);
				}
				else if (path == "friend/gamesearch")
				{
					string nickname = Text(sent, "nickname");
					lock (m_Accounts)
					{
						foreach (int nOther in m_Accounts.Values)
						{
							if (string.Equals(JsonSerializer.Deserialize<string>(Fill("game/teamcreate:nickname", string.Empty, nOther)), nickname, StringComparison.OrdinalIgnoreCase))
							{
								reply["account_idx"] = nOther;
								reply["nickname"] = JsonNode.Parse(Fill("game/teamcreate:nickname", string.Empty, nOther));
							}
						}
					}
				}
				else if (path == "friend/kakao_invite_info" || path == "friend/invitelistrefresh" || path == "game/friendinvitereward" || path == "game/friendinvitereward2")
				{
					List<(int, string, DateTime)> invites = m_Invites.FindAll(i => i.Item1 == nAccount);
					if (reply["invited_list"] != null)
					{
						foreach ((int, string, DateTime) i in invites)
						{
							list.Add(i.Item2);
						}
						reply["invited_list"] = list;
					}
					if (reply["invite_total_count"] != null)
					{
						reply["invite_total_count"] = invites.Count;
					}
					if (reply["invite_day_count"] != null)
					{
						reply["invite_day_count"] = invites.FindAll(i => i.Item3 == DateTime.Today).Count;
					}
					if (path == "game/friendinvitereward2" && !bNewInvite)
					{
						reply["reward_list"] = new JsonArray();
					}
				}
				else
				{
					return fields;
				}
				return Inner(reply.ToJsonString(s_Plain));
			}
		}

		bool IsFriend(int nAccount, int nOther)
		{
			return m_Friends.Exists(f => f[0] == nAccount && f[1] == nOther || f[0] == nOther && f[1] == nAccount);
		}

		/// <summary>A friend row (Row's): its tenth column tells whether the friend is on the battle server now.</summary>
		JsonNode FriendRow(JsonNode template, int nAccount, int nFriend)
		{
			JsonNode row = Row(template, nAccount, nFriend);
			row[9] = Online != null && Online(nFriend) ? 1 : 0;
			return row;
		}

		/// <summary>The replies file's row with its "~" placeholders filled from the given account, the others from this one.</summary>
		JsonNode Row(JsonNode template, int nAccount, int nOther)
		{
			return JsonNode.Parse(s_Placeholder.Replace(template.ToJsonString(s_Plain), m => Fill(m.Groups[1].Value, m.Groups[2].Value, nAccount, nOther)));
		}

		static int Int(Dictionary<string, string> sent, string field)
		{
			string value;
			int n;
			return sent.TryGetValue(field, out value) && int.TryParse(value.Trim('"'), out n) ? n : 0;
		}

		/// <summary>The text the client sent in the field, empty when it sent none.</summary>
		static string Text(Dictionary<string, string> sent, string field)
		{
			string value;
			return sent.TryGetValue(field, out value) ? JsonSerializer.Deserialize<string>(value) ?? string.Empty : string.Empty;
		}
	}
}
