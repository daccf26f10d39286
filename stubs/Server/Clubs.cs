// The server stand-in's club safe: each account's club points, which its donations raise.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Server
{
	public sealed partial class WebServer
	{
		/// <summary>The club points in each account's club safe.</summary>
		readonly Dictionary<int, int> m_ClubMoney = new Dictionary<int, int>();

		/// <summary>
		/// A donation of bats (index 1), social points (4) or gold (5) puts its club points in the
		/// account's safe, as the donation popup tells them (2 a bat, 2 for each 5 social points, 2 for
		/// each 1000 gold); for a reply from the replies file the safe's points are the donation's
		/// club_money and the money of the account's own club (club_info column 11).
		/// </summary>
		string Clubs(string path, Dictionary<string, string> sent, int nAccount, string fields, bool bFile)
		{
			if (path != "club/donate" && path != "club/info")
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
				else if (reply["club_info"] is JsonArray club && club.Count > 11)
				{
					club[11] = nMoney;
				}
				return Inner(reply.ToJsonString(s_Plain));
			}
		}
	}
}
