// The server stand-in's per-account state of what play changes: the cards bought and enchanted, the items bought and used, the gear drawn, the formulas bought, the missions and achievement saved and claimed, the new user's mission, the level-ups, the mail taken, the challenge's stars, the derby's uniforms, the slots bought, today's player bought, the season's goal re-draws, the week of the last reward check, the tutorial steps done and a withdrawal.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Server
{
	public sealed partial class WebServer
	{
		/// <summary>The cards a pack holds, in turn: the batter cards the game ships (c_dbfile/batter_card), the book's season first.</summary>
		static readonly int[] s_PackCards = { 200018, 200019, 200020, 200001, 200002, 200003, 200004, 200005, 200006, 200007, 200008, 200009, 200010, 200011, 200013, 200014, 200015, 200016, 200017 };
		/// <summary>The new and returning users' missions the game ships (c_dbfile/new_mission_data), by user type.</summary>
		static readonly Dictionary<int, int[]> s_NewUserMissions = new Dictionary<int, int[]> { { 1, new[] { 0, 1 } }, { 2, new[] { 10, 11 } }, { 3, new[] { 20 } } };
		/// <summary>The card each mix formula the game ships makes (c_dbfile/mix_item), by formula.</summary>
		static readonly Dictionary<int, int> s_FormulaCards = new Dictionary<int, int> { { 1, 200003 }, { 2, 100002 } };
		/// <summary>The slot each expansion item the client sends (item_idx) enlarges, as its place in the login's game_account_info, by how much (its popups' tiers: cards 50 to 300, social 500 to 1000, gear 50 to 200), and its field in the expansion's reply.</summary>
		static readonly Dictionary<int, (int, int, string)> s_SlotItems = new Dictionary<int, (int, int, string)> { { 19, (3, 50, "slot") }, { 99, (5, 250, "social_slot") }, { 100, (6, 50, "equip_slot") } };
		/// <summary>What a level-up reads of a card's grade, as the game ships them (c_dbfile/cardGrade_baseScore, levelUp_scoreProb): a material's worth, the exp each level asks (level n, n times it) and the top level.</summary>
		static readonly Dictionary<int, (int, int, int)> s_GradeLevels = new Dictionary<int, (int, int, int)> { { 1, (100, 150, 10) }, { 2, (200, 300, 12) }, { 3, (300, 450, 14) } };
		/// <summary>The first serial of the cards an account buys, past the ones the replies name.</summary>
		const int FirstBoughtSerial = 5001;

		/// <summary>What an account's play changed, first taken from the replies file's account.</summary>
		sealed class Progress
		{
			/// <summary>The cards bought, as the login lists the owned ones.</summary>
			public readonly JsonArray Cards = new JsonArray();
			public int Bought;
			/// <summary>The missions as the client saves them: [type, slot, mission, progress, state (2 claimed)].</summary>
			public JsonArray Missions = new JsonArray();
			public int AchieveLevel, AchieveValue;
			/// <summary>[user type, mission (255 none), progress].</summary>
			public int[] NewUser = { 0, 255, 0 };
			/// <summary>The card battle skill owned of each type (its code) and the type worn.</summary>
			public readonly SortedDictionary<int, int> Skills = new SortedDictionary<int, int>();
			public int SkillWorn = -1;
			/// <summary>The derby batter's trained levels.</summary>
			public int[] BatterLevels = new int[0];
			public readonly HashSet<int> MailTaken = new HashSet<int>();
			/// <summary>The challenge's best stars of each stage played, by world and stage, and the star reward to take next.</summary>
			public readonly Dictionary<(int, int), int> Stars = new Dictionary<(int, int), int>();
			public int NextStarReward = -1;
			/// <summary>The derby's uniforms, one row a slot of the shop's list: [uniform (-1 none), type, worn].</summary>
			public JsonArray Uniforms = new JsonArray();
			/// <summary>The login's game_account_info: the slot sizes expansions raise.</summary>
			public JsonArray Account = new JsonArray();
			/// <summary>The server week of the account's last reward check (raven/verifyrm); 0 none.</summary>
			public int LastWeek;
			/// <summary>The cards an enchant used up, and the enchanted cards' level and exp, by serial.</summary>
			public readonly HashSet<int> CardsUsed = new HashSet<int>();
			public readonly Dictionary<int, (int, long)> CardLevels = new Dictionary<int, (int, long)>();
			/// <summary>The day today's player was last bought, and how many times this season's goals were drawn again.</summary>
			public DateTime TodayScouted;
			public int GoalRedraws;
			/// <summary>The tutorial steps done, '1' for each, as the tutorial's save sends them; empty before the first.</summary>
			public string Tutorial = string.Empty;
			/// <summary>The login's item_info: the items owned, the use items bought added.</summary>
			public JsonArray Items = new JsonArray();
			/// <summary>The team gear owned, as item/accountgearinfo lists it ([serial, gear, level]), the gear drawn added; null before the account's first request.</summary>
			public JsonArray Gear;
			/// <summary>The mix formulas bought and not composed: [card, serial].</summary>
			public readonly JsonArray Formulas = new JsonArray();
			/// <summary>The last item serial given, to a use item's new row or a formula bought.</summary>
			public int LastSerial;
			/// <summary>The line-up the team page changed (null: the replies file's login's, Progress.Cards.cs), the cards' locks as last sent, and the grades, potentials' masks and leaderships on the upgrade popups gave, by serial.</summary>
			public JsonArray LineUp;
			public readonly Dictionary<int, int> Locks = new Dictionary<int, int>();
			public readonly Dictionary<int, int> Grades = new Dictionary<int, int>();
			public readonly Dictionary<int, int> Potentials = new Dictionary<int, int>();
			public readonly Dictionary<int, int[]> Leaderships = new Dictionary<int, int[]>();
		}

		/// <summary>The server week: the weeks (Monday to Sunday) counted to today's date.</summary>
		static int ServerWeek
		{
			get { return (DateTime.Today - DateTime.MinValue).Days / 7; }
		}

		readonly Dictionary<int, Progress> m_Progress = new Dictionary<int, Progress>();
		/// <summary>The sign-in keys of the accounts withdrawn and not called back.</summary>
		readonly HashSet<string> m_Leaving = new HashSet<string>();

		Progress ProgressOf(int nAccount)
		{
			Progress p;
			if (m_Progress.TryGetValue(nAccount, out p))
			{
				return p;
			}
			p = new Progress();
			JsonObject login = FileReply("login");
			if (login?["editedGameMissionInfo"] is JsonArray missions)
			{
				foreach (JsonNode row in missions)
				{
					p.Missions.Add(new JsonArray((int)row[3], (int)row[0], (int)row[1], (int)row[2], (int)row[4]));
				}
			}
			if (login?["game_account_info"] is JsonArray account)
			{
				p.Account = account.DeepClone().AsArray();
			}
			if (login?["item_info"] is JsonArray items)
			{
				p.Items = items.DeepClone().AsArray();
			}
			if (login?["achieve_info"] is JsonArray achieve)
			{
				p.AchieveLevel = (int)achieve[0];
				p.AchieveValue = (int)achieve[1];
			}
			if (login?["newComebackMissionInfo"] is JsonArray newUser)
			{
				p.NewUser = newUser.Select(n => (int)n).ToArray();
			}
			// (the shipped skill table holds two levels of each type: codes 2 * type and the one after)
			if (FileReply("game/battle_basicinfo")?["skill_info"] is JsonArray skills)
			{
				foreach (JsonNode row in skills)
				{
					p.Skills[(int)row[0] / 2] = (int)row[0];
					if ((int)row[1] == 1)
					{
						p.SkillWorn = (int)row[0] / 2;
					}
				}
			}
			if (FileReply("game/homerun_gameinfo")?["batter_level"] is JsonArray levels)
			{
				p.BatterLevels = levels.Select(n => (int)n).ToArray();
			}
			if (FileReply("game/homerun_gameinfo")?["equipment_info"] is JsonArray uniforms)
			{
				p.Uniforms = uniforms.DeepClone().AsArray();
			}
			if (FileReply("game/challenge_challengemodebasicinfo")?["next_star_reward_idx"] is JsonNode next)
			{
				p.NextStarReward = (int)next;
			}
			m_Progress[nAccount] = p;
			return p;
		}

		JsonObject FileReply(string path)
		{
			string fields;
			return m_FileReplies.TryGetValue(path, out fields) ? JsonNode.Parse("{" + fields + "}").AsObject() : null;
		}

		/// <summary>
		/// Keeps what a request changes of the account's state and, for a reply from the replies file,
		/// answers from it: a card pack holds as many cards as the pack bought (the shop's own goods list
		/// says how many), the login lists the cards bought, the missions and achievement saved or claimed
		/// and the new user's mission; a claim marks its missions claimed and moves the achievement or the
		/// new user's mission on; a level-up raises the skill or the derby stat asked for; the mail taken
		/// leaves the list; a challenge stage's stars (its best) count in the challenge's info and a star
		/// reward taken moves to the next; a derby uniform bought or worn stays; a mix formula bought is
		/// its card; a use item bought adds its bundle's count (the shop's item list says how many) to the
		/// account's row of it, which the login lists; an item used, a gear drawn and a formula's serial are
		/// kept as Progress.Items.cs tells; a slot expansion enlarges the slot its item names by
		/// a step, and the login gives the sizes; an enchant uses up its materials and levels the card by the exp they give, as the login
		/// then lists them; today's player bought is told by the day's lists; the season's goal re-draws
		/// are counted; a withdrawal stays until called back; the login gives the server week and the week of
		/// the account's last reward check (none before the first); the tutorial steps saved (all of them
		/// once skipped) are the login's.
		/// </summary>
		string Keep(string path, Dictionary<string, string> sent, int nAccount, string fields, bool bFile)
		{
			Progress p = ProgressOf(nAccount);
			JsonObject body = null;
			try
			{
				body = JsonNode.Parse("{" + string.Join(",", sent.Select(s => "\"" + s.Key + "\":" + s.Value)) + "}").AsObject();
			}
			catch (Exception)
			{
				body = new JsonObject();
			}
			JsonObject reply = bFile && fields.Trim().Length > 0 ? JsonNode.Parse("{" + fields + "}").AsObject() : new JsonObject();
			KeepItems(path, sent, p, reply);
			switch (path)
			{
				case "login":
					if (reply["have_player_info"] is JsonArray owned)
					{
						foreach (JsonNode card in p.Cards)
						{
							owned.Add(card.DeepClone());
						}
						foreach (JsonNode card in owned.Where(c => p.CardsUsed.Contains((int)c[0])).ToList())
						{
							owned.Remove(card);
						}
						foreach (JsonNode card in owned.Where(c => p.CardLevels.ContainsKey((int)c[0])))
						{
							card[4] = p.CardLevels[(int)card[0]].Item1;
						}
					}
					if (reply["achieve_info"] != null)
					{
						reply["achieve_info"] = new JsonArray(p.AchieveLevel, p.AchieveValue);
					}
					if (reply["editedGameMissionInfo"] != null)
					{
						reply["editedGameMissionInfo"] = new JsonArray(p.Missions.Select(m => (JsonNode)new JsonArray((int)m[1], (int)m[2], (int)m[3], (int)m[0], (int)m[4])).ToArray());
					}
					if (reply["newComebackMissionInfo"] != null)
					{
						reply["newComebackMissionInfo"] = new JsonArray(p.NewUser.Select(n => (JsonNode)n).ToArray());
					}
					if (reply["socialAccountInfo"] is JsonArray social)
					{
						social[1] = ServerWeek;
						social[9] = p.LastWeek;
					}
					if (reply["tutorial"] != null)
					{
						reply["tutorial"] = p.Tutorial;
					}
					if (reply["item_info"] != null)
					{
						reply["item_info"] = p.Items.DeepClone();
					}
					if (reply["game_account_info"] is JsonArray account && account.Count == p.Account.Count)
					{
						foreach (int nPlace in s_SlotItems.Values.Select(v => v.Item1))
						{
							account[nPlace] = (int)p.Account[nPlace];
						}
					}
					break;
				case "item/expandslot":
					(int, int, string) slot;
					if (s_SlotItems.TryGetValue(Int(sent, "item_idx"), out slot) && slot.Item1 < p.Account.Count)
					{
						p.Account[slot.Item1] = (int)p.Account[slot.Item1] + slot.Item2;
					}
					foreach ((int, int, string) item in s_SlotItems.Values)
					{
						if (reply[item.Item3] != null && item.Item1 < p.Account.Count)
						{
							reply[item.Item3] = (int)p.Account[item.Item1];
						}
					}
					break;
				case "item/cardbuy":
					if (reply["card_list"] is JsonArray cards && cards.Count > 0)
					{
						JsonNode template = cards[0];
						cards.Clear();
						for (int i = BundleCount("game/playerlist", new[] { "goods_player_list", "goods_event_player_list" }, 10, Int(sent, "shop_index"), Int(sent, "bundle")); i > 0; i--)
						{
							JsonArray card = template.DeepClone().AsArray();
							card[0] = FirstBoughtSerial + p.Bought;
							card[1] = s_PackCards[p.Bought % s_PackCards.Length];
							p.Bought++;
							cards.Add(card);
							JsonArray have = card.DeepClone().AsArray();
							have.Add(0);
							p.Cards.Add(have);
						}
					}
					break;
				case "game/cardenchant":
					// (as the level tab's preview adds them: each material's worth and exp go to the card, whose level is the first
					// one whose exp its own falls short of, at most its grade's top; the materials are used up, but for the
					// line-up's, which the account's line-up still names, and the reply's used list names only the used up)
					int nEnchanted = Int(sent, "account_player_idx");
					(int, long) kept;
					long lExp = p.CardLevels.TryGetValue(nEnchanted, out kept) ? kept.Item2 : 0;
					foreach (int nMaterial in Materials(sent))
					{
						lExp += s_GradeLevels[CardGrade(p, nMaterial)].Item1 + (p.CardLevels.TryGetValue(nMaterial, out kept) ? kept.Item2 : 0);
					}
					JsonArray used = UseMaterials(p, sent);
					int nGrade = CardGrade(p, nEnchanted);
					int nWas = p.CardLevels.TryGetValue(nEnchanted, out kept) ? kept.Item1 : (int)(Owned(p, nEnchanted)?[4] ?? 1);
					p.CardLevels[nEnchanted] = (Math.Max(nWas, (int)Math.Min(s_GradeLevels[nGrade].Item3, lExp / s_GradeLevels[nGrade].Item2 + 1)), lExp);
					if (reply["level"] != null)
					{
						reply["level"] = p.CardLevels[nEnchanted].Item1;
						reply["exp"] = lExp;
						reply["grade"] = nGrade;
					}
					if (reply["delete_list"] != null)
					{
						reply["delete_list"] = used;
					}
					break;
				case "game/scouttodayplayer":
					p.TodayScouted = DateTime.Today;
					break;
				case "game/playerlist":
				case "game/todayplayerinfo":
					if (reply["today_scout"] != null)
					{
						reply["today_scout"] = p.TodayScouted == DateTime.Today ? 1 : 0;
					}
					break;
				case "game/single_pennantracecreate":
					p.GoalRedraws = 0;
					break;
				case "game/single_middlepurposereselect":
					p.GoalRedraws++;
					if (reply["retry_count"] != null)
					{
						reply["retry_count"] = p.GoalRedraws;
					}
					break;
				case "item/useitembuy":
					// (the bundle's count, as the shop's item list gives it, goes to the use item's row; none owned, a new row with the next serial)
					int nItem = Int(sent, "shop_index");
					JsonNode bought = p.Items.FirstOrDefault(i => (int)i[0] == 1 && (int)i[2] == nItem);
					if (bought == null)
					{
						bought = new JsonArray(1, NextSerial(p), nItem, 0, 0);
						p.Items.Add(bought);
					}
					bought[3] = (int)bought[3] + BundleCount("item/itemlist", new[] { "use_item_list" }, 7, nItem, Int(sent, "bundle"));
					if (reply["inventory_list"] != null)
					{
						reply["inventory_list"] = new JsonArray(new JsonArray(1, (int)bought[1], nItem, (int)bought[3]));
					}
					break;
				case "game/missionandachievesave":
					p.AchieveLevel = Int(sent, "achieve_level");
					p.AchieveValue = Int(sent, "achieve_value");
					if (body["mission_list"] is JsonArray saved && saved.Count > 0)
					{
						// (the client saves a claimed mission as done: the claim the server paid stays)
						JsonArray missions = saved.DeepClone().AsArray();
						foreach (JsonNode mission in missions)
						{
							if (p.Missions.Any(m => (int)m[0] == (int)mission[0] && (int)m[2] == (int)mission[2] && (int)m[4] == 2))
							{
								mission[4] = 2;
							}
						}
						p.Missions = missions;
					}
					break;
				case "game/missionandachievereward":
					foreach (JsonNode mission in p.Missions)
					{
						string list = (int)mission[0] == 2 ? "weekly_idx_list" : (int)mission[0] == 3 ? "monthly_idx_list" : "mission_idx_list";
						if ((int)mission[0] == Int(sent, "mission_type") && Int(sent, "achieve") == 0 && body[list] is JsonArray ids && ids.Any(id => (int)id == (int)mission[2]))
						{
							mission[4] = 2;
						}
					}
					if (Int(sent, "achieve") == 1)
					{
						p.AchieveLevel++;
						p.AchieveValue = 0;
					}
					break;
				case "game/achievereward":
				case "game/achievementcomplete":
					p.AchieveLevel = Int(sent, "achieve_level") + 1;
					p.AchieveValue = 0;
					break;
				case "login/newcomebackmissionsave":
					p.NewUser[1] = Int(sent, "mission_idx");
					p.NewUser[2] = Int(sent, "progress");
					break;
				case "login/newcomebackmissionreward":
					int[] newUserMissions;
					int nNext = s_NewUserMissions.TryGetValue(p.NewUser[0], out newUserMissions) ? Array.IndexOf(newUserMissions, Int(sent, "mission_idx")) + 1 : 0;
					p.NewUser[1] = nNext > 0 && nNext < newUserMissions.Length ? newUserMissions[nNext] : 255;
					p.NewUser[2] = 0;
					if (reply["mission_idx"] != null)
					{
						reply["mission_idx"] = p.NewUser[1];
						reply["progress"] = 0;
					}
					break;
				case "game/battle_skillbuy":
					p.Skills[Int(sent, "skill_type")] = Int(sent, "skill_idx");
					break;
				case "game/battle_skillequip":
					p.SkillWorn = Int(sent, "skill_type");
					break;
				case "game/battle_skilllevelup":
					int nType = Int(sent, "skill_type"), nSkill;
					bool bRaised = p.Skills.TryGetValue(nType, out nSkill) && nSkill == nType * 2;
					if (bRaised)
					{
						p.Skills[nType] = nSkill + 1;
					}
					if (reply["result"] != null)
					{
						reply["result"] = bRaised ? 1 : 0;
						reply["skill_idx"] = p.Skills.TryGetValue(nType, out nSkill) ? nSkill : -1;
					}
					break;
				case "game/battle_basicinfo":
					if (reply["skill_info"] != null)
					{
						reply["skill_info"] = new JsonArray(p.Skills.Select(s => (JsonNode)new JsonArray(s.Value, s.Key == p.SkillWorn ? 1 : 0)).ToArray());
					}
					break;
				case "game/homerun_levelenchant":
					int nStat = Int(sent, "level_type") - 1;
					bool bTrained = nStat >= 0 && nStat < p.BatterLevels.Length;
					if (bTrained)
					{
						p.BatterLevels[nStat]++;
					}
					if (reply["success"] != null)
					{
						reply["success"] = bTrained ? 1 : 0;
						reply["fail_count"] = 0;
					}
					break;
				case "game/challenge_challengemodeend":
				case "game/challenge_challengeworldmodeend":
					(int, int) stage = (Int(sent, "world_idx"), Int(sent, "clear_stage"));
					int nStars = Int(sent, "first_star_flag") + Int(sent, "second_star_flag") + Int(sent, "last_star_flag"), nBest;
					p.Stars[stage] = Math.Max(nStars, p.Stars.TryGetValue(stage, out nBest) ? nBest : 0);
					if (reply["star_count"] != null)
					{
						reply["star_count"] = p.Stars[stage];
						reply["total_star"] = p.Stars.Values.Sum();
					}
					break;
				case "game/challenge_challengemodebasicinfo":
					if (reply["world_info"] is JsonArray worlds)
					{
						foreach (JsonNode world in worlds)
						{
							world[4] = p.Stars.Where(st => st.Key.Item1 == (int)world[0]).Sum(st => st.Value);
						}
						reply["total_star"] = p.Stars.Values.Sum();
						reply["next_star_reward_idx"] = p.NextStarReward;
					}
					break;
				case "game/challenge_challengemodedetailinfo":
					if (reply["stage_info"] is JsonArray stages)
					{
						foreach (JsonNode row in stages)
						{
							int nKept;
							row[1] = p.Stars.TryGetValue((Int(sent, "world_idx"), (int)row[0]), out nKept) ? nKept : 0;
						}
					}
					break;
				case "challenge/star_reward":
					// (the next of the basic info's star rewards, none past the last)
					JsonArray rewards = FileReply("game/challenge_challengemodebasicinfo")?["star_reward_info"] as JsonArray ?? new JsonArray();
					int nTaken = rewards.Select(r => (int)r[0]).ToList().IndexOf(Int(sent, "reward_idx"));
					p.NextStarReward = nTaken >= 0 && nTaken + 1 < rewards.Count ? (int)rewards[nTaken + 1][0] : -1;
					if (reply["next_star_reward_idx"] != null)
					{
						reply["next_star_reward_idx"] = p.NextStarReward;
					}
					break;
				case "game/homerun_equipmentbuy":
				case "game/homerun_equip":
					// (a uniform's slot is its place in the shop's list; one bought is worn, one worn taken off)
					int nUniform = Int(sent, "equipment_idx");
					int nSlot = (FileReply("game/homerun_productinfo")?["uniform_info"] as JsonArray ?? new JsonArray()).Select(u => (int)u[0]).ToList().IndexOf(nUniform);
					if (nSlot >= 0 && nSlot < p.Uniforms.Count)
					{
						bool bWear = path == "game/homerun_equipmentbuy" || (int)p.Uniforms[nSlot][2] == 0;
						foreach (JsonNode uniform in p.Uniforms)
						{
							uniform[2] = 0;
						}
						if (path == "game/homerun_equipmentbuy")
						{
							p.Uniforms[nSlot] = new JsonArray(nUniform, 3, 1);
						}
						p.Uniforms[nSlot][2] = bWear ? 1 : 0;
					}
					break;
				case "game/homerun_gameinfo":
					if (reply["equipment_info"] != null)
					{
						reply["equipment_info"] = p.Uniforms.DeepClone();
					}
					break;
				case "item/compose_formula_buy":
					int nCard;
					if (reply["player_idx"] != null && s_FormulaCards.TryGetValue(Int(sent, "formula_idx"), out nCard))
					{
						reply["player_idx"] = nCard;
					}
					break;
				case "game/leave":
				case "game/leavecancel":
				case "login/checkver":
					// (a withdrawal is the sign-in key's, kept until it is called back; the version check tells it)
					string key;
					key = sent.TryGetValue("sns_idx", out key) ? key.Trim('"') : string.Empty;
					if (path == "game/leave")
					{
						m_Leaving.Add(key);
					}
					else if (path == "game/leavecancel")
					{
						m_Leaving.Remove(key);
					}
					else if (reply["leave_state"] != null)
					{
						reply["leave_state"] = m_Leaving.Contains(key) ? 1 : 0;
					}
					break;
				case "game/tutorialsave":
					p.Tutorial = (string)body["tutorial"];
					break;
				case "game/tutorialskip":
					p.Tutorial = new string('1', (int)EnumList.eTUTORIAL.MAX);
					break;
				case "raven/verifyrm":
					p.LastWeek = ServerWeek;
					break;
				case "message/receive":
					if (body["gift_idx_list"] is JsonArray taken)
					{
						foreach (JsonNode gift in taken)
						{
							p.MailTaken.Add((int)gift);
						}
					}
					break;
			}
			if (!bFile || fields.Trim().Length == 0)
			{
				return fields;
			}
			if (path.StartsWith("game/homerun_") && reply["batter_level"] != null)
			{
				reply["batter_level"] = new JsonArray(p.BatterLevels.Select(n => (JsonNode)n).ToArray());
			}
			if (path.StartsWith("game/") && path.Contains("achieve") && reply["achieve_level"] != null)
			{
				reply["achieve_level"] = p.AchieveLevel;
				reply["achieve_value"] = p.AchieveValue;
				if (reply["mission_list"] != null)
				{
					reply["mission_list"] = p.Missions.DeepClone();
				}
			}
			if (path == "message/list" && reply["gift_list"] is JsonArray mail)
			{
				foreach (JsonNode gift in mail.Where(g => p.MailTaken.Contains((int)g[0])).ToList())
				{
					mail.Remove(gift);
				}
				reply["new_mail"] = mail.Count > 0 ? 1 : 0;
			}
			return Inner(reply.ToJsonString(s_Plain));
		}

		/// <summary>The account's card of that serial, as the login lists it: [serial, card, type, state, level, lock]; null for none.</summary>
		JsonNode Owned(Progress p, int nSerial)
		{
			return (FileReply("login")?["have_player_info"] as JsonArray ?? new JsonArray()).Concat(p.Cards).FirstOrDefault(c => (int)c[0] == nSerial);
		}

		/// <summary>The grade of the account's card of that serial: the one its grade-ups gave, else the shipped card tables' beside the program (c_dbfile/*_card: the card, then its grade third).</summary>
		int CardGrade(Progress p, int nSerial)
		{
			int nGrade;
			if (p.Grades.TryGetValue(nSerial, out nGrade))
			{
				return nGrade;
			}
			string card = Owned(p, nSerial)?[1]?.ToString();
			foreach (string table in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Assets"), "*_card.bytes", SearchOption.AllDirectories))
			{
				string[] row = File.ReadLines(table).Select(l => l.Split('\t')).FirstOrDefault(r => r[0] == card);
				if (row != null)
				{
					return int.Parse(row[2]);
				}
			}
			return 1;
		}

		/// <summary>
		/// How many a bundle (1 based) of the goods holds, as the shop's list (the reply a test set over the
		/// file's, else the file's) gives it in the goods' row of one of its lists, in the column of counts; 1
		/// when it names none: the card shop's packs (game/playerlist) and the item tab's use items (item/itemlist).
		/// </summary>
		int BundleCount(string path, string[] lists, int nColumn, int nGoods, int nBundle)
		{
			string fields;
			lock (m_Replies)
			{
				if (!m_Replies.TryGetValue(path, out fields) && !m_FileReplies.TryGetValue(path, out fields))
				{
					return 1;
				}
			}
			JsonObject goods = JsonNode.Parse("{" + fields + "}").AsObject();
			foreach (string list in lists)
			{
				if (goods[list] is JsonArray rows)
				{
					foreach (JsonNode row in rows)
					{
						if ((int)row[0] == nGoods && row[nColumn] is JsonArray counts && nBundle >= 1 && nBundle <= counts.Count)
						{
							return (int)counts[nBundle - 1];
						}
					}
				}
			}
			return 1;
		}
	}
}
