using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The team info popup's grade titles, read by grade from the text table.</summary>
	public class GradeTextTests
	{
		[Fact]
		public void TheTeamInfoTitlesTheTopGradesWithTheirOwnTexts()
		{
			// (the last grades the text runs hold: grade 19 of the user and of the honour)
			WebServer server = Player.EnterLobby(json => {
				json["login"]["account_info"][4] = 19;
				json["login"]["game_account_info"][8] = 19;
			});
			try
			{
				Player.NoExceptions(() => {
					Player.Tap("Frame_Top/btnTeamInfo");
					StartupScene.Frames(3);
				});
				TeamInfoPopup popup = Object.FindObjectOfType<TeamInfoPopup>();
				Assert.Equal("EQUIP_BUY_LIMIT_19", popup.m_UserInfo[0].text);
				Assert.Equal("usergrade_text20", popup.m_HonorInfo[0].text);
			}
			finally
			{
				Player.LeaveLobby(server);
			}
		}
	}
}
