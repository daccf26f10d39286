/*
 * Plain record of one club member's profile, attendance, last connection time and rank.
 */
using UnityEngine;

public class ClubUserInfo
{
	public string kakaoPicUrl;
	public string name;
	public string nickName;
	public string kakaoID;
	public string hometown;

	public int userIndex = 0;

	public bool attendance = false;
	public long lastConnectTime = 0;

	public int gradeIndClub = 0;//멤버 계급
};
