/*
 * Plain record of one club's state, plus a refresh delegate that SetDelegate_Reflash stores for
 * callers to invoke.
 */
using UnityEngine;

public class ClubInfo {

	public bool bJoin = false;
	public bool bBoss = false;
    public bool bAutoJoin = false;

    public int bossUserIndex = 0;

	public int index = 0;
	public int emblemIndex = 0;
    public int ClubLevel = 0;
	public int winCount = 0;
	public int loseCount = 0;
	public int rank = 0;
	public int point = 0;
	public int exp = 0;
	public int money = 0; //금고머니
    public int joinCount = 0;
    public int maxJoinCount = 0;
    public int clubHouseLv = 0;
    public int stadiumLv = 0;
    public int shopLv = 0;
    public int JoinSecond = 0; // 가입 대기 시간

    // 클럽 가입 거절 여부
    public bool bReject = false;

	public string name;
	public string bossName;
    public string bossStadiumName;
	public string hometownName;
	public string notice;

    public delegate void Reflash_Method();
    /// <summary>
    /// Null until set; each SetDelegate_Reflash call replaces the stored method rather than adding
    /// to it.
    /// </summary>
    public Reflash_Method m_Reflash_;
    public void SetDelegate_Reflash(Reflash_Method Method) {
        m_Reflash_ = Method;
    }
};
