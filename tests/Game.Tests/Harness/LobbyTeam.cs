using System;
using System.Collections.Generic;
using Data_Base;
using Director;

namespace Game.Tests
{
	/// <summary>
	/// The account's team as the made-up lobbies hold it: team 0 with a batter and a pitcher in both decks, the team
	/// table's one team (whose uniform the players wear), every tutorial done, and the deck just set (the team images on
	/// the stadium's players, 3D art, are not redrawn). Disposing puts back what it replaced.
	/// </summary>
	sealed class LobbyTeam : IDisposable
	{
		readonly List<SingleTeamData.stTeam> m_SavedTeamTable = SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo;
		readonly TeamInfo[] m_SavedTeams = PlayerData.GetInstance().m_LeagueTeam;
		readonly int m_nSavedTeamIdx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		readonly bool[] m_SavedTutorial = (bool[])Database.GetInstance().m_stTutorial.bTutorialData.Clone();
		readonly bool m_bSavedSetDeck = MenuDirector.GetInstance().m_bSetDeck;

		public LobbyTeam()
		{
			UserInfo.GetInstance().m_stUserInfo.nTeamIdx = 0;
			TeamInfo team = new TeamInfo();
			team.m_tblBI[3] = new BatterInfo();
			team.m_tblBI[3].player = new Data_Base.PlayerInfo();
			team.m_tblPI[0] = new PitcherInfo();
			team.m_tblPI[0].player = new Data_Base.PlayerInfo();
			team.m_setDeck[0].team = new int[] { 0 };
			team.m_setDeck[1].team = new int[] { 0 };
			PlayerData.GetInstance().m_LeagueTeam = new TeamInfo[] { team };
			SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo = new List<SingleTeamData.stTeam> { new SingleTeamData.stTeam() };
			for (int i = 0; i < Database.GetInstance().m_stTutorial.bTutorialData.Length; i++)
				Database.GetInstance().m_stTutorial.bTutorialData[i] = true;
			MenuDirector.GetInstance().m_bSetDeck = true;
		}

		public void Dispose()
		{
			SingleTeamData.GetInstance().m_stTeamInfo.m_listTeamInfo = m_SavedTeamTable;
			PlayerData.GetInstance().m_LeagueTeam = m_SavedTeams;
			UserInfo.GetInstance().m_stUserInfo.nTeamIdx = m_nSavedTeamIdx;
			m_SavedTutorial.CopyTo(Database.GetInstance().m_stTutorial.bTutorialData, 0);
			MenuDirector.GetInstance().m_bSetDeck = m_bSavedSetDeck;
		}
	}
}
