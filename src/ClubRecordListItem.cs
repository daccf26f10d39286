/*
 * Fills one club history row from a ClubRecordListData: the grade sprite, nickname, member grade
 * letter, elapsed time and an event line built from format strings.
 */
using UnityEngine;

public class ClubRecordListItem : NGUIUsage.UIReuseScrollViewItem
{
	public	UISprite	sprUserGrade;
	public	UITexture	texUserPic;
	public	UILabel		lbUserName;
	public	UILabel		lbClubGrade;
	public	UILabel		lbLastEventTime;
	public	UILabel		lbEventMessage;

	/// <summary>
	/// Entry 0 formats the grade line. The other entries are picked by recordType and filled with
	/// recordData1 and recordData2; a text with fewer placeholders ignores the extra argument.
	/// </summary>
	private	string[] translateText = 
	{
		"클럽회원등급 : {0}",
		"{0} 를 {1}개 클럽에 기부했습니다.",
		"[00f0ff]{0}[-]님이 [8aff00]{1}[-] 회원으로 변경 되었습니다.",
		"[00f0ff]{0}[-]님이 클럽장으로 취임했습니다.",
		"[00f0ff]{0}[-]님이 경기장이 시설 확장을 요청했습니다.",
		"[00f0ff]{0}[-]이 시설이 레벨 [8aff00]{1}[-]로 확장 되었습니다.",
		"클럽 [00f0ff]{0}[-]가 되었습니다.",
		"[00f0ff]{0}[-] 회원 등급이 [8aff00]{1}[-] 등급이 되었습니다.",
		"[00f0ff]{0}[-]님이 새롭게 [fff600]클럽회원[-]이 되었습니다.",
		"[00f0ff]{0}[-]님이 클럽에서 [c20101]강퇴[-] 되었습니다.",
		"[00f0ff]{0}[-]님이 클럽을 [c20101]탈퇴[-] 했습니다.",
		"공지 사항이 입력되었습니다.",
		"[00f0ff]{0}[-] 님이 새로운 남긴말을 입력하였습니다.",
		"클럽명[00f0ff]{0}[-]로 [8aff00]변경[-]되었습니다.",
		"클럽의 [00f0ff]엠블럼[-]이 [8aff00]변경[-]되었습니다.",
		"클럽대항전에서 패배하였습니다.",
	};

	private	string[] timeText = 
	{
		"{0}일 {1}시간 전",
		"{0}일 1시간 전",
		"{0}시간 전",
		"1시간 전",
	};
	private	string[] gradeSpriteName =
	{
		"common_club_list_normal",
		"common_club_list_elite",
		"common_club_list_master",
	};
	private string[] userGradeText =
	{
		"E", "D", "C", "B", "A", "S"
	};

	public override void UpdateData(NGUIUsage.IReuseItemData itemData)
	{
		// Any other item type makes data null, and the next line then throws.
		ClubRecordListData data = itemData as ClubRecordListData;

		ClubManager.CLUB_RECORD_INFO info = data.recordInfo;

		// inClubGrade must be 0 to 2 and userGrade 0 to 5, or these lookups throw
		// IndexOutOfRangeException.
		sprUserGrade.spriteName = gradeSpriteName[info.inClubGrade];
		lbUserName.text = info.userNickName;
		lbClubGrade.text = string.Format(translateText[0],userGradeText[info.userGrade]);
		SetLastConnectTime(info.eventTime);
		lbEventMessage.text = string.Format(translateText[info.recordType],info.recordData1,info.recordData2);
	}

	private void	SetLastConnectTime(int timeValue)
	{
		// Minutes are dropped: 90000 seconds gives 1 day and 1 hour, which picks entry 0, while
		// 3000 seconds gives 0 and 0, which picks entry 3.
		int nDay = timeValue / (3600*24);
		int nHour = (timeValue % (3600*24)) / 3600;
		
		if(nDay > 0)
		{
			if(nHour > 0)
			{
				lbLastEventTime.text = string.Format(timeText[0], nDay, nHour);
			}
			else
			{
				lbLastEventTime.text = string.Format(timeText[1], nDay);
			}
		}
		else
		{
			if(nHour > 0)
			{
				lbLastEventTime.text = string.Format(timeText[2], nHour);
			}
			else
			{
				lbLastEventTime.text = timeText[3];
			}
		}
	}
}
