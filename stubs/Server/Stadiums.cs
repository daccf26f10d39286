// The server stand-in's stadium visits: the friends' stadiums each account explored and whose reward it took.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
	public sealed partial class WebServer
	{
		/// <summary>Account and friend of each stadium explored, and of each whose visit reward was taken.</summary>
		readonly HashSet<(int, int)> m_StadiumVisits = new HashSet<(int, int)>();
		readonly HashSet<(int, int)> m_StadiumRewards = new HashSet<(int, int)>();

		/// <summary>
		/// Keeps the visits and rewards; for the stadium info from the replies file, a friend's stadium
		/// explored leaves the list to explore, one whose reward was taken leaves the friends' stadiums.
		/// </summary>
		string Stadiums(string path, Dictionary<string, string> sent, int nAccount, string fields, bool bFile)
		{
			lock (m_StadiumVisits)
			{
				switch (path)
				{
					case "game/stadiumvisit":
						m_StadiumVisits.Add((nAccount, Int(sent, "friend_account_idx")));
						return fields;
					case "game/stadiumvisitreward":
						m_StadiumRewards.Add((nAccount, Int(sent, "friend_account_idx")));
						return fields;
					case "game/stadiumbasicinfo":
						break;
					default:
						return fields;
				}
				if (!bFile || fields.Trim().Length == 0)
				{
					return fields;
				}
				JsonObject reply = JsonNode.Parse("{" + fields + "}").AsObject();
				Leave(reply, "friend_stadium_list", m_StadiumRewards, nAccount);
				Leave(reply, "explore_list", m_StadiumVisits, nAccount);
				return Inner(reply.ToJsonString(s_Plain));
			}
		}

		// The list under the key, its accounts filled, without the friends the set holds for the account.
		void Leave(JsonObject reply, string key, HashSet<(int, int)> set, int nAccount)
		{
			if (!(reply[key] is JsonArray list))
			{
				return;
			}
			JsonArray kept = new JsonArray();
			foreach (JsonNode entry in list)
			{
				JsonNode filled = JsonNode.Parse(s_Placeholder.Replace(entry.ToJsonString(s_Plain), m => Fill(m.Groups[1].Value, m.Groups[2].Value, nAccount)));
				int nFriend;
				if (!int.TryParse(filled.ToString().Trim('"'), out nFriend) || !set.Contains((nAccount, nFriend)))
				{
					kept.Add(filled);
				}
			}
			reply[key] = kept;
		}
	}
}
