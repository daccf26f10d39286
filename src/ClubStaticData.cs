/*
 * Grade and payment settings for creating a club.
 */
using UnityEngine;

public class ClubStaticData
{
	public int makeClubUserGrade = 0;
	public int makeClubMoneyType = 0;
	public int makeClubMoneyAmount = 0;
};
