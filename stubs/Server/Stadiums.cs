// The server stand-in's stadiums: each account's stadium level, and the friends' stadiums each account explored and whose reward it took.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
	public sealed partial class WebServer
	{
		/// <summary>Account and friend of each stadium explored, and of each whose visit reward was taken.</summary>
		readonly HashSet<(int, int)> m_StadiumVisits = new HashSet<(int, int)>();
		readonly HashSet<(int, int)> m_StadiumRewards = new HashSet<(int, int)>();
		/// <summary>Each account's stadium level, raised by its level-ups; the replies file's before the first.</summary>
		readonly Dictionary<int, int> m_StadiumLevels = new Dictionary<int, int>();

		/// <summary>
		/// Keeps the visits and rewards and the level, one higher at each level-up answered a success; for the
		/// stadium infos from the replies file, the level kept, a friend's stadium explored leaves the list to
		/// explore, one whose reward was taken leaves the friends' stadiums.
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
					case "game/stadiumlevelup":
						if (fields.Trim().Length > 0 && (int?)JsonNode.Parse("{" + fields + "}")["is_success"] == 1)
						{
							m_StadiumLevels[nAccount] = StadiumLevel(nAccount) + 1;
						}
						return fields;
					case "game/stadiumbasicinfo":
					case "game/stadiumlevelinfo":
						break;
					default:
						return fields;
				}
				if (!bFile || fields.Trim().Length == 0)
				{
					return fields;
				}
				JsonObject reply = JsonNode.Parse("{" + fields + "}").AsObject();
				if (reply["stadium_level"] != null)
				{
					reply["stadium_level"] = StadiumLevel(nAccount);
				}
				Leave(reply, "friend_stadium_list", m_StadiumRewards, nAccount);
				Leave(reply, "explore_list", m_StadiumVisits, nAccount);
				return Inner(reply.ToJsonString(s_Plain));
			}
		}

		int StadiumLevel(int nAccount)
		{
			int nLevel;
			return m_StadiumLevels.TryGetValue(nAccount, out nLevel) ? nLevel : (int?)FileReply("game/stadiumbasicinfo")?["stadium_level"] ?? 1;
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
