using UnityEngine;

/// <summary>
/// 로비의 등급 알림: 유저 등급(nType 0) 또는 명예 등급(nType 1)과 다음 등급 보상을 보여 준다.
/// 누르면 로비가 nType 에 맞는 등급 보상 창을 연다.
/// </summary>
public class UserGradeNotice : MonoBehaviour
{
	public UILabel m_GradeLabel;		// 지금 등급
	public UILabel m_RewardLabel;		// 다음 등급 보상 수
	public int nType = 0;

	public void Set_User()
	{
		nType = 0;
		int grade = Data_Base.UserInfo.GetInstance().m_stUserInfo.nLevel;
		Draw(grade, Data_Base.PlayerData.GetInstance().GetLevelUpPresent(grade + 1));
	}

	public void Set_Honor()
	{
		nType = 1;
		int grade = Data_Base.UserInfo.GetInstance().m_stUserInfo.nHonorLevel;
		Draw(grade, Data_Base.PlayerData.GetInstance().GetHonorLevelUpPresent(grade + 1));
	}

	private void Draw(int _grade, Data_Base.PlayerData.stLEVEL_UP_PRESENT _next)
	{
		if (m_GradeLabel != null)
			m_GradeLabel.text = _grade.ToString();
		if (m_RewardLabel != null)
			m_RewardLabel.text = _next._count > 0 ? string.Format("x{0}", _next._count) : string.Empty;
	}
}
