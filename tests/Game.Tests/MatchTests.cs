using System;
using System.Collections.Generic;
using Data_Base;
using Director;
using GameManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The in-game match's rules (GameManager.MatchManager) on the frame loop. The match scene is
	/// loaded as the program holds it and its players held still; a field ticks MatchManager as
	/// baseBallManager does and plays each pitch as the catcher's trigger hands it over.
	/// </summary>
	public class MatchTests
	{
		// What reaches the catcher: a swing and miss, a ball wide of the zone, or a foul the ball hands over.
		enum Pitch { SWING_MISS, BALL, FOUL }

		/// <summary>
		/// The match scene with a frame driver that ticks MatchManager as baseBallManager.Update and
		/// LateUpdate do. A queued pitch (TOOTA) is thrown and reaches the catcher
		/// as CatcherTrigger hands it over; the scoreboard between halves (camera paths, art) is passed
		/// at once; the queued result ends the play (its screen is art).
		/// </summary>
		sealed class Field : MatchScene
		{
			readonly Driver m_Driver;

			public Field(int nInning, bool bMyTeamHome) : base(nInning, bMyTeamHome)
			{
				// baseBallManager.Awake's part for the match: the manager, the game set, the scene's start.
				MatchManager mm = MatchManager.GetInstance();
				mm.Init();
				mm.GameSet(EnumList.MATCH_TYPE.EXERCISE_GAME, EnumList.MATCH_SUBTYPE.AUTO);
				mm.m_bPvp_Live_Play = false;
				mm.BasicInit();
				mm.ui_ScBaseInfo = m_Board;
				mm.StartState();
				m_Driver = Make("Driver", true).AddComponent<Driver>();
			}

			/// <summary>Every pitch from now on is chosen so, until the match queues its result, which is awaited.</summary>
			public void PlayToTheEnd(Func<Pitch> script)
			{
				m_Driver.m_Script = script;
				Assert.True(Player.RunUntil(Result, 600f));
			}

			/// <summary>The pitches are thrown one after another; the play stops when the next is due or the match ends.</summary>
			public void Play(params Pitch[] pitches)
			{
				foreach (Pitch pitch in pitches)
					m_Driver.m_Pitches.Enqueue(pitch);
				Assert.True(Player.RunUntil(() => m_Driver.Holding() || Result(), 600f));
			}

			public static bool Result()
			{
				MatchManager mm = MatchManager.GetInstance();
				return mm.m_bChangeState && mm.m_nNextState == EnumList.MATCH_STATE.RESULT;
			}
		}

		sealed class Driver : MonoBehaviour
		{
			public readonly Queue<Pitch> m_Pitches = new Queue<Pitch>();
			public Func<Pitch> m_Script;

			// The next pitch is due and none is given: the scene waits (as the pitcher waits for a touch).
			public bool Holding()
			{
				MatchManager mm = MatchManager.GetInstance();
				return mm.m_bChangeState && mm.m_nNextState == EnumList.MATCH_STATE.TOOTA && m_Pitches.Count == 0 && m_Script == null;
			}

			void Update()
			{
				if (!Holding())
					MatchManager.GetInstance().update();
			}

			void LateUpdate()
			{
				MatchManager mm = MatchManager.GetInstance();
				if (Holding() || Field.Result())
					return;
				if (mm.m_bChangeState && mm.m_nNextState == EnumList.MATCH_STATE.TOOTA)
				{
					Throw(mm, m_Pitches.Count > 0 ? m_Pitches.Dequeue() : m_Script());
					return;
				}
				if (mm.m_bChangeState && mm.m_nNextState == EnumList.MATCH_STATE.SCOREBOARD)
					mm.Change_State(EnumList.MATCH_STATE.BATTER_INFO);
				mm.lateupdate();
			}

			// The pitch (the pitcher's first kind) reaches the catcher (CatcherTrigger) or, fouled, is
			// handed over as the ball does (BallCtrl: a foul's judgement, then the play's end).
			void Throw(MatchManager mm, Pitch pitch)
			{
				baseBallManager.CPITCHER().m_pitchingBall.index = 0;
				baseBallManager.CBATTER().m_bSwing = pitch == Pitch.SWING_MISS;
				baseBallManager.CBALL().distance = pitch == Pitch.BALL ? new Vector3(1f, 1f, 0f) : Vector3.zero;
				if (pitch == Pitch.FOUL)
				{
					mm.Match_judgment_set(EnumList.JUDGMENT_TYPE.FOUL);
					mm.Change_State(EnumList.MATCH_STATE.JUDGEMENT_EVENT);
					mm.lateupdate();
				}
				else
				{
					mm.Change_State(EnumList.MATCH_STATE.CATCH, 0, true);
				}
			}
		}

		sealed class Scene : MatchScene
		{
			public Scene() : base(9, false, false)
			{
			}
		}

		sealed class HomeScene : MatchScene
		{
			public HomeScene() : base(1, true, false)
			{
			}
		}

		sealed class CardBattle : MatchScene
		{
			public CardBattle() : base(9, false, false, "Game_CardBattle")
			{
			}
		}

		// The bundles the download leaves loaded from the server's patch list, which the program's
		// match loads its art and tables from (the other tests' scenes load through the editor
		// path); disposing drops them.
		sealed class Bundles : IDisposable
		{
			public Bundles(Server.WebServer server)
			{
				BpAssetBundlePatchList list = new BpAssetBundlePatchList(server.PutBundles());
				list.MakeURLData(BpCDNConfig.GetInstance().CDNURL.TrimEnd('/') + "/" + server.Revision);
				BpAssetBundleLoader loader = new GameObject("BpResourceDownloader").AddComponent<BpAssetBundleLoader>();
				loader.SetPatchList(list);
				AssetBundleManager manager = AssetBundleManager.GetInstance();
				manager.Init(loader);
				bool bLoaded = false;
				manager.LoadAssetBundleType(ASSETTYPE.COMMON, a => manager.LoadAssetBundleType(ASSETTYPE.MENU, b => manager.LoadAssetBundleType(ASSETTYPE.GAME, c => bLoaded = true)));
				Assert.True(Player.RunUntil(() => bLoaded, 60f));
			}

			public void Dispose()
			{
				UnityEngine.Object.DestroyImmediate(AssetBundleManager.GetInstance().gameObject);
			}
		}

		[Fact]
		public void TheCardBattleSceneStartsItsSimulationOnTheCardTableAndPlaysTheGameToItsResult()
		{
			// On the downloaded bundles, as the program plays it; the game's end sends the players'
			// records, their reply shows the result.
			using (Server.WebServer server = Web.Start(true))
			using (new Bundles(server))
			using (new CardBattle())
			{
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => CB_Manager.GetInstance().Get_CurrentSimulState() == SIMUL_SCENE_TYPE.GAME_RESULT_VIEW, 1200f));
					Assert.Contains(server.Requests, r => r.Key == "game/battle_playerrecord");
				});
				// The simulation's constants (the parameter table) let the batters hit: hits are made (runs most games,
				// but a game without a run is one the dice may give), and the score sent is the board's.
				Assert.True(MM.matchInfo.teamInfo[0].Get_RecordHIT(1) + MM.matchInfo.teamInfo[1].Get_RecordHIT(1) > 0);
				LitJson.JsonData sent = LitJson.JsonMapper.ToObject(server.Requests.Find(r => r.Key == "game/battle_playerrecord").Value);
				Assert.Equal(MM.Match_Get_Score(0, MatchManager.INNING_SLOT) + MM.Match_Get_Score(1, MatchManager.INNING_SLOT), (int)sent["my_team_score"] + (int)sent["enemy_team_score"]);
			}
		}

		[Fact]
		public void ASwingTimedToThePitchMakesContactAndTheFieldersPlayTheBall()
		{
			// The batter aims his hit zone at the pitch and holds the swing from the frame the ball
			// is as many frames short of the batting window's front part (FAST) as the swing takes
			// to reach its contact point (a held touch swings after 0.1 s, the clip reaches the
			// form's contact point later); a swing that misses tells him how many that is.
			using (new Scene())
			{
				Player.NoExceptions(() => {
					BatterCtrl batter = baseBallManager.CBATTER();
					Transform zone = MM.s_strikezone.m_BallZone.transform;
					float frames = 9f;
					for (int swing = 0; MM.GetState() != EnumList.MATCH_STATE.HIT; swing++)
					{
						Assert.True(swing < 3);
						Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.PITCHING && baseBallManager.CPITCHER().m_bThrowing && baseBallManager.CBALL().m_nState == BALL_TYPE.PITCHING, 30f));
						zone.localPosition = new Vector3(baseBallManager.CBALL().distance.x, baseBallManager.CBALL().distance.y, zone.localPosition.z);
						float z = baseBallManager.CBALL().transform.position.z, step = 0f;
						Assert.True(Player.RunUntil(() => {
							float now = baseBallManager.CBALL().transform.position.z, at = now - frames * (z - now);
							step = z - now;
							z = now;
							return at > batter.batting_timing_middle && at <= batter.batting_timing_fast;
						}));
						float pressed = z, judged = z;
						UnityPlayer.Commands.Run("send GUIManager SwingBtnPress");
						bool swung = false;
						Assert.True(Player.RunUntil(() => {
							swung |= batter.m_bBattingEvent;
							judged = baseBallManager.CBALL().transform.position.z;
							return swung && !batter.m_bBattingEvent;
						}));
						frames = (pressed - judged) / step;
						Assert.True(Player.RunUntil(() => MM.GetState() != EnumList.MATCH_STATE.PITCHING));
					}
					Assert.Equal(EnumList.TIMING_TYPE.FAST, batter.m_nTimingType);

					// The fielders play the ball to its end (a catch, a throw or the ball's stop), judged.
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT, 60f));
					Assert.NotEqual(EnumList.JUDGMENT_TYPE.NONE, MM.matchInfo.judgment);
				});
			}
		}

		[Fact]
		public void APitchAndASwingSentAsTheTouchUiSendsThemReachTheControllersAndTheMatchJudgesTheSwing()
		{
			// My team (0) bats first: the scene's pitcher throws on his own, the swing is tapped as the
			// ball leaves his hand and goes through it.
			using (new Scene())
			{
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => baseBallManager.CPITCHER().m_bThrowing, 30f));
					UnityPlayer.Commands.Run("send GUIManager SwingBtnPress");
					Runner.RunFrames(1);
					UnityPlayer.Commands.Run("send GUIManager SwingBtnRelease");
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.JUDGEMENT_EVENT));
					Assert.True(baseBallManager.CBATTER().m_bSwing);
					Assert.Equal(EnumList.JUDGMENT_TYPE.STRIKE, MM.matchInfo.judgment);
					Assert.Equal(1, MM.GetStrike());

					// The next pitch comes.
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.PITCHING));
				});
			}
		}

		static Pitch[] Times(int count, Pitch pitch)
		{
			Pitch[] pitches = new Pitch[count];
			for (int i = 0; i < count; i++)
				pitches[i] = pitch;
			return pitches;
		}

		static MatchManager MM { get { return MatchManager.GetInstance(); } }

		static int Score(int team) { return MM.Match_Get_Score(team, MatchManager.INNING_SLOT); }

		static int Inning() { return Util.Utility.G_GetInt(MM.matchInfo.stInfo.inning); }

		[Fact]
		public void AWholeMatchIsPlayedToItsEndAndTheTeamWithMoreRunsWins()
		{
			// Two innings, my team (0) away. The away side walks in a run in the first; every other pitch
			// is swung at and missed.
			using (Field field = new Field(2, false))
			{
				Player.NoExceptions(() => {
					field.PlayToTheEnd(() => MM.Match_Get_AttTeamType() == 0 && Inning() == 0 && Score(0) == 0 ? Pitch.BALL : Pitch.SWING_MISS);
				});
				Assert.True(Field.Result());
				Assert.Equal(0, MM.matchInfo.winTeam);
				Assert.Equal(1, Score(0));
				Assert.Equal(0, Score(1));
				Assert.Equal(1, MM.Match_Get_Score(0, 0));
				// The home side batted in the last inning too: the match ended on its third out.
				Assert.Equal(1, Inning());
				Assert.True(MM.matchInfo.stInfo.bhalf);
				Assert.Equal(3, MM.GetOutCount());
			}
		}

		[Fact]
		public void FourBallsWalkTheBatterAndForceOnlyTheRunnersBehindHimABasesLoadedWalkScores()
		{
			using (Field field = new Field(9, false))
			{
				Player.NoExceptions(() => {
					// A runner stands on second (a double in the scene) before the first at-bat.
					BatterInfo leadoff = MM.Match_Get_Batter(0, 0);
					baseBallManager.CRUNNER(2).Runner_Set(8, EnumList.RUNNER_STATE.WAIT_LEAD, -1, 0, 8, -1);

					field.Play(Times(3, Pitch.BALL));
					Assert.Equal(3, MM.GetBall());
					Assert.Equal(-1, baseBallManager.CRUNNER(1).m_data.m_idx);

					// Ball four: the batter takes first; the runner on second, with first open, stays.
					field.Play(Pitch.BALL);
					Assert.Equal(0, baseBallManager.CRUNNER(1).m_data.m_idx);
					Assert.Equal(1, baseBallManager.CRUNNER(1).m_data.m_base);
					Assert.Equal(8, baseBallManager.CRUNNER(2).m_data.m_idx);
					Assert.Equal(-1, baseBallManager.CRUNNER(3).m_data.m_idx);
					Assert.Equal(0, MM.GetBall());
					Assert.Equal(1, MM.Match_Get_AttOrder().BatterStartingRotation);
					Assert.Equal(1, leadoff.Get_Record(EnumList.BAT_RECORD.BB, 1));
					Assert.Equal(1, MM.Match_Get_Pitcher(1, 0).Get_Record(EnumList.PIT_RECORD.BB, 1));

					// The next walk forces both: bases loaded, nobody scores.
					field.Play(Times(4, Pitch.BALL));
					Assert.Equal(new[] { 1, 0, 8 }, new[] { baseBallManager.CRUNNER(1).m_data.m_idx, baseBallManager.CRUNNER(2).m_data.m_idx, baseBallManager.CRUNNER(3).m_data.m_idx });
					Assert.Equal(0, Score(0));

					// With the bases loaded a walk pushes the runner on third home.
					field.Play(Times(4, Pitch.BALL));
					Assert.Equal(1, Score(0));
					Assert.Equal(1, MM.Match_Get_Score(0, 0));
					Assert.Equal(1, MM.Match_Get_Pitcher(1, 0).Get_Record(EnumList.PIT_RECORD.R, 1));
					Assert.Equal(new[] { 2, 1, 0 }, new[] { baseBallManager.CRUNNER(1).m_data.m_idx, baseBallManager.CRUNNER(2).m_data.m_idx, baseBallManager.CRUNNER(3).m_data.m_idx });
					Assert.Equal(0, MM.GetOutCount());
					Assert.False(MM.matchInfo.stInfo.bhalf);
				});
			}
		}

		[Fact]
		public void ARunnerForcedOutWhileTheBatterReachesFirstIsAnAtBatWithoutAHit()
		{
			using (Field field = new Field(9, false))
			{
				Player.NoExceptions(() => {
					// The leadoff batter's ground ball: the runner on first is forced at second, the batter is safe at first.
					BatterInfo leadoff = MM.Match_Get_Batter(0, 0);
					field.Play();
					baseBallManager.CRUNNER(1).Runner_Set(8, EnumList.RUNNER_STATE.WAIT_LEAD, -1, 0, 8, -1);
					baseBallManager.CRUNNER(1).Set_Obj(1, -1, false);
					MM.Match_jugment_NetSetting(EnumList.NET_JUDGMENT_TYPE.OUT, 1, EnumList.COUNT_TYPE.OUT_RUNNER, (int)EnumList.BASE_TYPE.BASE_2);
					baseBallManager.CRUNNER(0).m_data.m_base = 1;
					MM.Change_State(EnumList.MATCH_STATE.JUDGEMENT_EVENT);
					MM.lateupdate();
					field.Play();
					Assert.Equal(0, baseBallManager.CRUNNER(1).m_data.m_idx);
					Assert.Equal(EnumList.AB_RESULT.OUT, (EnumList.AB_RESULT)leadoff.AB_RESULT[0]);
					Assert.Equal(1, leadoff.Get_Record(EnumList.BAT_RECORD.AB, 1));
					Assert.Equal(0, leadoff.Get_RecordHIT(1));
					Assert.Equal(0, MM.Match_Get_Pitcher(1, 0).Get_Record(EnumList.PIT_RECORD.H, 1));
				});
			}
		}

		[Fact]
		public void ThreeStrikesMakeAnOutAFoulIsAStrikeOnlyBelowTwoAndThreeOutsChangeSides()
		{
			using (Field field = new Field(9, false))
			{
				Player.NoExceptions(() => {
					BatterInfo leadoff = MM.Match_Get_Batter(0, 0);
					field.Play(Pitch.FOUL, Pitch.FOUL);
					Assert.Equal(2, MM.GetStrike());
					field.Play(Pitch.FOUL, Pitch.FOUL, Pitch.BALL);
					Assert.Equal(2, MM.GetStrike());
					Assert.Equal(1, MM.GetBall());
					Assert.Equal(0, MM.GetOutCount());

					field.Play(Pitch.SWING_MISS);
					Assert.Equal(1, MM.GetOutCount());
					Assert.Equal(0, MM.GetStrike());
					Assert.Equal(0, MM.GetBall());
					Assert.Equal(1, MM.Match_Get_AttOrder().BatterStartingRotation);
					Assert.Equal(1, leadoff.Get_Record(EnumList.BAT_RECORD.K, 1));
					Assert.Equal(1, MM.Match_Get_Pitcher(1, 0).Get_Record(EnumList.PIT_RECORD.K, 1));
					Assert.Equal(1, MM.Match_Get_Pitcher(1, 0).Get_Record(EnumList.PIT_RECORD.O, 1));

					// A walk puts a runner on first; two more strike-outs end the half.
					field.Play(Times(4, Pitch.BALL));
					Assert.Equal(1, baseBallManager.CRUNNER(1).m_data.m_idx);
					field.Play(Times(5, Pitch.SWING_MISS));
					Assert.Equal(2, MM.GetOutCount());
					Assert.False(MM.matchInfo.stInfo.bhalf);
					field.Play(Pitch.SWING_MISS);
					Assert.True(MM.matchInfo.stInfo.bhalf);
					Assert.Equal(0, Inning());
					Assert.Equal(1, MM.Match_Get_AttTeamType());
					Assert.Equal(0, MM.GetOutCount());
					Assert.Equal(0, MM.GetStrike());
					for (int i = 1; i < 4; i++)
						Assert.Equal(-1, baseBallManager.CRUNNER(i).m_data.m_idx);
					Assert.Equal(0, MM.Match_Get_AttOrder().BatterStartingRotation);
					// The away side's next inning starts after the batter who made the last out.
					Assert.Equal(4, MM.Match_Get_Order(0).BatterStartingRotation);

					// The home half's three outs bring the second inning, the away side batting.
					field.Play(Times(9, Pitch.SWING_MISS));
					Assert.Equal(1, Inning());
					Assert.False(MM.matchInfo.stInfo.bhalf);
					Assert.Equal(0, MM.Match_Get_AttTeamType());
					Assert.Equal(4, MM.Match_Get_AttOrder().BatterStartingRotation);
				});
			}
		}

		[Fact]
		public void TheHomeSideEndsTheMatchAtOnceWithAWalkOffAndDoesNotBatWhenAheadAfterTheLastTop()
		{
			// One inning, my team (0) at home: the away side strikes out, the home side walks; the fourth
			// walk forces in the winning run and nothing more is pitched.
			using (Field field = new Field(1, true))
			{
				Player.NoExceptions(() => {
					field.PlayToTheEnd(() => MM.Match_Get_AttTeamType() == 1 ? Pitch.SWING_MISS : Pitch.BALL);
				});
				Assert.Equal(0, MM.matchInfo.winTeam);
				Assert.Equal(1, Score(0));
				Assert.Equal(0, Score(1));
				Assert.Equal(0, MM.GetOutCount());
				Assert.True(MM.matchInfo.stInfo.bhalf);
				Assert.Equal(3, baseBallManager.CRUNNER(1).m_data.m_idx);
			}

			// Two innings: the home side scores in the first; after the top of the second it leads and
			// the bottom half is not played.
			using (Field field = new Field(2, true))
			{
				Player.NoExceptions(() => {
					field.PlayToTheEnd(() => MM.Match_Get_AttTeamType() == 0 && Score(0) == 0 ? Pitch.BALL : Pitch.SWING_MISS);
				});
				Assert.Equal(0, MM.matchInfo.winTeam);
				Assert.Equal(1, Inning());
				Assert.False(MM.matchInfo.stInfo.bhalf);
				Assert.Equal(3, MM.GetOutCount());
			}
		}

		[Fact]
		public void ATiredPitchersNoticeComesAtHisPitchAndGoes()
		{
			// My team (0) at home pitches first with a tired starter: the notice shows, slides by and goes.
			using (new HomeScene())
			{
				Player.NoExceptions(() => {
					PitcherInfo pit = MM.Match_Get_Pitcher(0, 0);
					pit.Set_Pitcher_stamina(EnumList.STACHANGE_TYPE.CUSTOM, pit.Get_TotalStamina(-1) * 0.2f, 0);
					Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<NoticePopup>() != null, 30f));
					Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<NoticePopup>() == null));
				});
			}
		}

		// A season of the two teams the match scene holds, three days, the player's team (0) playing
		// team 1 each day, at its first game.
		/// <summary>The season's schedule as it was before the test, put back when disposed (a later test's season is the account's own).</summary>
		sealed class KeptSeason : IDisposable
		{
			readonly stSCHEDULE m_Saved = PennantData.GetInstance().m_stSchedule;

			public void Dispose()
			{
				PennantData.GetInstance().m_stSchedule = m_Saved;
			}
		}

		static void TwoTeamSeason()
		{
			stSCHEDULE s = PennantData.GetInstance().m_stSchedule;
			s.difficulty = 0;
			s.m_nMaxTeam = 2;
			s.m_nMaxWeeks = new int[] { 3, 3, 3 };
			s.m_nMaxGoldendGloveWeeks = new int[] { 3, 3, 3 };
			s.m_listScheduleTableHard = new int[] { 0, 1, 0, 1, 0, 1 };
			s.schedule = new int[1, 1, 2];
			s.BeforeSeasonRanking = new int[] { 0, 1 };
			s.SeasonRanking = new int[] { 1, 2 };
			s.scheduleScore = new int[,] { { -1, -1, -1 }, { -1, -1, -1 } };
			s.gameResult = new int[2, 3];
			s.scheduleLoseScore = new int[2];
			s.game = new stDATAINT();
			Util.Utility.G_SetInt(s.game, 1);
			PennantData.GetInstance().m_stSchedule = s;
			PlayerData.GetInstance().m_LeagueTeam = new TeamInfo[] { PlayerData.GetInstance().m_LeagueTeam[0], PlayerData.GetInstance().m_SingleTeam[0] };
			Network_Web.Net_Data.GetInstance().m_nCurrentGameCount = 0;
			// The player's team with its bench, as an account's line-up holds every slot (the season's goal counts them all).
			TeamInfo mine = PlayerData.GetInstance().m_LeagueTeam[0];
			for (int i = 9; i < mine.m_tblBI.Length; i++)
				mine.SetBatter(i, PlayerData.GetInstance().GetBatterByIndex(200001));
			for (int i = 2; i < mine.m_tblPI.Length; i++)
				mine.SetPitcher(i, PlayerData.GetInstance().GetPitcherByIndex(100002));
		}

		[Fact]
		public void TheSchedulesQuickGameIsTheSeasonsGameAndItsEndSavesTheScore()
		{
			// The quick game (ScheduleItem) is the season's game played auto; my team (0) at home wins
			// on a walk-off walk, and the result state sends the score to be kept.
			using (new KeptSeason())
			using (WebServer server = Web.Start(true))
			{
				using (Field field = new Field(1, true))
				{
					// The match is set up as baseBallManager sets up a single game outside the league.
					TwoTeamSeason();
					Network_Web.Net_Data.GetInstance().m_bQuickGame = true;
					MM.GameSet(EnumList.MATCH_TYPE.EXERCISE_GAME, EnumList.MATCH_SUBTYPE.NONE);
					Player.NoExceptions(() => {
						field.PlayToTheEnd(() => MM.Match_Get_AttTeamType() == 1 ? Pitch.SWING_MISS : Pitch.BALL);
						MM.lateupdate();
						Assert.True(Player.RunUntil(() => server.Requests.Exists(r => r.Key == "game/single_pennantraceresultsave") && Network_Web.Net_Data.GetInstance().m_RecvMsg != string.Empty));
					});
					Assert.Equal(EnumList.MATCH_TYPE.TEAMLEAGUE, MM.matchInfo.type);
					LitJson.JsonData sent = LitJson.JsonMapper.ToObject(server.Requests.Find(r => r.Key == "game/single_pennantraceresultsave").Value);
					Assert.Equal(1, (int)sent["my_team_score"]);
					Assert.Equal(0, (int)sent["enemy_team_score"]);
				}
			}
		}

		[Fact]
		public void ASeasonGamesSaveRecordsItsDayAndTheNextQuickGameIsTheSeasonsNextGame()
		{
			// Two teams, three days, the player's team (0) plays team 1 each day. The first game is won
			// 1:0 on a walk-off walk; its save reply records the day, the result screen counts one game
			// played of three, and the schedule's quick game starts the second day.
			stSCHEDULE season;
			using (new KeptSeason())
			using (WebServer server = Web.Start(true))
			{
				using (Field field = new Field(1, true))
				{
					TwoTeamSeason();
					Network_Web.Net_Data.GetInstance().m_bQuickGame = true;
					MM.GameSet(EnumList.MATCH_TYPE.EXERCISE_GAME, EnumList.MATCH_SUBTYPE.NONE);
					Player.NoExceptions(() => {
						field.PlayToTheEnd(() => MM.Match_Get_AttTeamType() == 1 ? Pitch.SWING_MISS : Pitch.BALL);
						MM.lateupdate();
						Assert.True(Player.RunUntil(() => server.Requests.Exists(r => r.Key == "game/single_pennantraceresultsave") && Network_Web.Net_Data.GetInstance().m_RecvMsg != string.Empty));
						SingleResult.GetInstance().Show_ResultReward();
					});
					Assert.Equal(1, (int)LitJson.JsonMapper.ToObject(server.Requests.Find(r => r.Key == "game/single_pennantraceresultsave").Value)["game_count"]);
					Assert.Equal("1/3", SingleResult.GetInstance().m_GameCount.text);
					Assert.Equal(1, PennantData.GetInstance().m_stSchedule.scheduleScore[0, 0]);
					Assert.Equal(0, PennantData.GetInstance().m_stSchedule.scheduleScore[1, 0]);
					season = PennantData.GetInstance().m_stSchedule;
				}
				using (new StartupScene("Menu_Main", "Panel"))
				{
					// The season as the game left it (the match scene's end loads the tables again).
					PennantData.GetInstance().m_stSchedule = season;
					UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 0;
					MaguBallData.GetInstance().m_stMaguBat.nCount = 3;
					server.Requests.Clear();
					try
					{
						Player.NoExceptions(() => {
							UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.SINGLE);
							UnityPlayer.Commands.Run("send btn_QuickGame OnClick");
							Assert.True(Player.RunUntil(() => server.Requests.Exists(r => r.Key == "game/single_start")));
						});
					}
					finally
					{
						// (the quick game's flag is for the match scene this test does not play: no later match plays auto)
						Network_Web.Net_Data.GetInstance().m_bQuickGame = false;
					}
					Assert.Equal(1, (int)LitJson.JsonMapper.ToObject(server.Requests.Find(r => r.Key == "game/single_start").Value)["game_count"]);
					Assert.Equal(2, Util.Utility.G_GetInt(PennantData.GetInstance().m_stSchedule.game));
				}
			}
		}

		[Fact]
		public void TheResultNamesThePitchersOfTheDecidingRunsAndTheRelieverWhoHeldTheLead()
		{
			// Two innings, my team (0) away. It goes ahead off the home starter in the first; its reliever
			// then walks in the tying and the go-ahead runs; a home reliever holds the lead in the second.
			using (Field field = new Field(2, false))
			{
				Player.NoExceptions(() => {
					field.Play(Times(16, Pitch.BALL));
					field.Play(Times(9, Pitch.SWING_MISS));
					// Changes between batters, as the bench menu makes them.
					MM.Match_Change_Pitcher(0, 0);
					field.Play(Times(20, Pitch.BALL));
					Assert.Equal(2, Score(1));
					field.Play(Times(9, Pitch.SWING_MISS));
					MM.Match_Change_Pitcher(1, 0);
					field.PlayToTheEnd(() => Pitch.SWING_MISS);
					Assert.Equal(1, MM.matchInfo.winTeam);

					// What the result state records first.
					MM.Match_check_savePitcher(MM.matchInfo.winTeam, true);
					MM.Match_check_PitcherRecord();
				});
				PitcherInfo awayStarter = MM.Match_Get_Pitcher(0, 0);
				PitcherInfo awayReliever = MM.Match_Get_Pitcher(0, 1);
				PitcherInfo homeStarter = MM.Match_Get_Pitcher(1, 0);
				PitcherInfo homeReliever = MM.Match_Get_Pitcher(1, 1);
				Assert.Equal(0, MM.matchInfo.winPitcher);
				Assert.Equal(1, MM.matchInfo.losePitcher);
				Assert.Equal(1, homeStarter.Get_Record(EnumList.PIT_RECORD.W, 1));
				Assert.Equal(1, awayReliever.Get_Record(EnumList.PIT_RECORD.L, 1));
				Assert.Equal(1, homeReliever.Get_Record(EnumList.PIT_RECORD.SV, 1));
				Assert.Equal(0, awayStarter.Get_Record(EnumList.PIT_RECORD.W, 1));
				Assert.Equal(0, homeStarter.Get_Record(EnumList.PIT_RECORD.L, 1));
				Assert.Equal(0, homeStarter.Get_Record(EnumList.PIT_RECORD.SV, 1));
				foreach (PitcherInfo pit in new[] { awayStarter, awayReliever, homeStarter, homeReliever })
				{
					Assert.Equal(1, pit.Get_Record(EnumList.PIT_RECORD.GAME, 1));
					Assert.Equal(0, pit.Get_Record(EnumList.PIT_RECORD.CG, 1));
				}
			}
		}

		[Fact]
		public void AFielderHoldingTheBallKeepsHisOwnSpeedFromOneMoveToTheNext()
		{
			using (new Scene())
			{
				Player.NoExceptions(() => {
					Assert.True(Player.RunUntil(() => MM.GetState() == EnumList.MATCH_STATE.TOOTA, 30f));
					// The shortstop holding the ball runs to second, then on to third: each run is a tenth
					// faster than his speed, which stays his own for the next.
					DefenderCtrl ss = baseBallManager.CDEFENDER(EnumList.DEF_TYPE.SS);
					float speed = ss.m_Speed;
					baseBallManager.CBALL().m_Ball.haveplayer = (int)EnumList.DEF_TYPE.SS;
					ss.Set_ActionDirect(EnumList.DEF_ACTION.B2, Vector3.zero, EnumList.MOVE_TYPE.STOP_BREAK);
					ss.Set_ActionDirect(EnumList.DEF_ACTION.B3, Vector3.zero, EnumList.MOVE_TYPE.STOP_BREAK);
					Assert.Equal(speed, ss.m_Speed);
				});
			}
		}
	}
}
