/*
 * Holds one club's info and a fixed-size member array; setClubUserNumber must run before
 * setClubUser or getClubUser, since both index that array.
 */
using UnityEngine;

public class ClubData {

	ClubInfo cInfo;
	ClubUserInfo[] uInfo;

	public void setClubInfo(ClubInfo info)
	{
		cInfo = info;
	}

	public ClubInfo getClubInfo()
	{
		// The first read with nothing set creates an empty ClubInfo and keeps it.
		if(cInfo == null)
		{
			cInfo = new ClubInfo();
		}

		return cInfo;
	}

	public void setClubUserNumber(int userCount)
	{
		uInfo = new ClubUserInfo[userCount];
	}

	public void setClubUser(int number, ClubUserInfo info)
	{
		uInfo[number] = info;
	}

	public ClubUserInfo getClubUser(int number)
	{
		return uInfo[number];
	}
}
