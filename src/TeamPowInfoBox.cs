/*
 * Fills a team info popup when it starts. It sets localized titles and stat names, then sums
 * rating components of the player's league team and writes the totals to the m_State labels.
 * Batter slots 0-14 and pitcher slots 0-9 each add the six values from get_TotalRating. Value 0 is
 * divided first: by 5 for batters and by 2 plus balltype_count for pitchers. Players whose
 * position test fails add half. Labels 0-3 and 5-7 are written; label 4 is not touched.
 */
using UnityEngine;

public class TeamPowInfoBox : MonoBehaviour
{    
	public UILabel m_TitleName;
	public UILabel[] m_StateType;
	public UILabel[] m_StateName;
	public UILabel[] m_State;
	
    void Start()
	{
		m_TitleName.text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_TeamInfo_label3");	//팀 정보
		
		// Every stat name gets a grey tag here. Index 4 is then overwritten without the tag, so
		// m_StateName needs at least five entries.
		for(int i=0; i<m_StateName.Length; i++)
		{
			m_StateName[i].text = string.Format("[cccccc]{0}", BpTextResourceManager.GetInstance().GetStringIndexWithKey("TeamPowInfoBox_Text_00", i));	
		}
		m_StateName[4].text = string.Empty;
		m_StateName[4].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TeamPowInfoBox_Text_00", 4);	//수비 A
		
		m_StateType[0].text	= BpTextResourceManager.GetInstance().GetStringWithKey("Popup_CardInfo_label2"); //타선 지수
		m_StateType[1].text	= BpTextResourceManager.GetInstance().GetStringWithKey("Popup_Help_text7");	 //마운드 지수
		m_StateType[2].text	= BpTextResourceManager.GetInstance().GetStringWithKey("Frame_Top_text01");	 //팀 파워
		
		Data_Base.TeamInfo teamInfo = Data_Base.PlayerData.GetInstance().GetMyLeagueTeam();
		// arrPowMax is the overall total. _b sums scaled value 0, _c, _m, _d and _p sum values
		// 1-4, _t sums batters' value 5 and _n sums pitchers' value 5.
		int arrPowMax = 0;
		int arrPowMax_b = 0;	//타선지수용 - 타수지수
		int arrPowMax_d = 0;
		int arrPowMax_m = 0;
		int arrPowMax_p = 0;
		int arrPowMax_c = 0;
		float arrPowMax_t = 0.0f;
		float arrPowMax_n = 0.0f;
		
		// Multiplier applied to every component of a player who fails the position test.
		float fRateKissSteal = 0.50f;

		for(int i=0; i<15; i++)//타선(포지션 타지수)
		{
			// Only the first nine batter slots are position-checked. Slots 9-14 always count in
			// full.
			if(i<9)
			{ 
											/// 현재 포지션 타지수가 아닐 경우 50%
				if(teamInfo.m_tblBI[i].currentPosition != 1 && teamInfo.m_tblBI[i].currentPosition != teamInfo.m_tblBI[i].position1){
					// Half weight applies when currentPosition is neither 1 nor the player's
					// position1.
					float[] tempNum = teamInfo.m_tblBI[i].get_TotalRating();
					// The total truncates the summed float once, while each part truncates its own
					// value. Values 52 and 10.5 add 20 to the total at half weight, but only 5
					// (from 5.2) and 5 (from 5.25) to the parts.
					arrPowMax	+= (int)((tempNum[0]/5.0f + tempNum[1] + tempNum[2] + tempNum[3] + tempNum[4] + tempNum[5]) * fRateKissSteal);
					arrPowMax_b += (int)(tempNum[0]/5.0f * fRateKissSteal);
					arrPowMax_c	+= (int)(tempNum[1] * fRateKissSteal);
					arrPowMax_m += (int)(tempNum[2] * fRateKissSteal);
					arrPowMax_d	+= (int)(tempNum[3] * fRateKissSteal);
					arrPowMax_p	+= (int)(tempNum[4] * fRateKissSteal);
					// arrPowMax_t is a float but only receives int-cast values, so it always holds
					// a whole number.
					arrPowMax_t += (int)(tempNum[5] * fRateKissSteal);
				}else{
					float[] tempNum = teamInfo.m_tblBI[i].get_TotalRating();
					arrPowMax	+= (int)(tempNum[0]/5.0f + tempNum[1] + tempNum[2] + tempNum[3] + tempNum[4] + tempNum[5]);
					arrPowMax_b += (int)(tempNum[0]/5.0f);
					arrPowMax_c	+= (int)tempNum[1];
					arrPowMax_m += (int)tempNum[2];
					arrPowMax_d	+= (int)tempNum[3];
					arrPowMax_p	+= (int)tempNum[4];
					arrPowMax_t += (int)tempNum[5];
				}
				
			}
			else{
				float[] tempNum = teamInfo.m_tblBI[i].get_TotalRating();
				arrPowMax	+= (int)(tempNum[0]/5.0f + tempNum[1] + tempNum[2] + tempNum[3] + tempNum[4] + tempNum[5]);
				arrPowMax_b += (int)(tempNum[0]/5.0f);
				arrPowMax_c	+= (int)tempNum[1];
				arrPowMax_m += (int)tempNum[2];
				arrPowMax_d	+= (int)tempNum[3];
				arrPowMax_p	+= (int)tempNum[4];
				arrPowMax_t += (int)tempNum[5];
			}
		}
		
		for(int i=0; i<10; i++)//마운드
		{
			// Pitcher slots 0-4 count in full when position1 is 10, slot 9 when it is 12, and
			// slots 5-8 when it is 11. Any other position gives half.
			if(i<5){
				if(teamInfo.m_tblPI[i].position1 == 10){
					float[] tempNum = teamInfo.m_tblPI[i].get_TotalRating();
					// Value 0 is divided by 2 plus the pitch type count. 90 with four pitch types
					// adds 15.
					arrPowMax	+= (int)(tempNum[0]/(2.0f + teamInfo.m_tblPI[i].balltype_count) + tempNum[1] + tempNum[2] + tempNum[3] + tempNum[4] + tempNum[5]);
					arrPowMax_b += (int)(tempNum[0]/(2.0f + teamInfo.m_tblPI[i].balltype_count));
					arrPowMax_c	+= (int)tempNum[1];
					arrPowMax_m += (int)tempNum[2];
					arrPowMax_d	+= (int)tempNum[3];
					arrPowMax_p	+= (int)tempNum[4];
					arrPowMax_n += (int)tempNum[5];
				}else{	//상대 포지션의 경우 50%
					float[] tempNum = teamInfo.m_tblPI[i].get_TotalRating();
					arrPowMax	+= (int)((tempNum[0]/(2.0f + teamInfo.m_tblPI[i].balltype_count) + tempNum[1] + tempNum[2] + tempNum[3] + tempNum[4] + tempNum[5]) * fRateKissSteal);
					arrPowMax_b += (int)(tempNum[0]/(2.0f + teamInfo.m_tblPI[i].balltype_count) * fRateKissSteal);
					arrPowMax_c	+= (int)(tempNum[1] * fRateKissSteal);
					arrPowMax_m += (int)(tempNum[2] * fRateKissSteal);
					arrPowMax_d	+= (int)(tempNum[3] * fRateKissSteal);
					arrPowMax_p	+= (int)(tempNum[4] * fRateKissSteal);
					arrPowMax_n += (int)(tempNum[5] * fRateKissSteal);
				}
					
			}
			else if(i==9){
				if(teamInfo.m_tblPI[i].position1 == 12){	//정상
					float[] tempNum = teamInfo.m_tblPI[i].get_TotalRating();
					arrPowMax	+= (int)(tempNum[0]/(2.0f + teamInfo.m_tblPI[i].balltype_count) + tempNum[1] + tempNum[2] + tempNum[3] + tempNum[4] + tempNum[5]);
					arrPowMax_b += (int)(tempNum[0]/(2.0f + teamInfo.m_tblPI[i].balltype_count));
					arrPowMax_c	+= (int)tempNum[1];
					arrPowMax_m += (int)tempNum[2];
					arrPowMax_d	+= (int)tempNum[3];
					arrPowMax_p	+= (int)tempNum[4];
					arrPowMax_n += (int)tempNum[5];
				}else{	//상대 포지션의 경우 50%
					float[] tempNum = teamInfo.m_tblPI[i].get_TotalRating();
					arrPowMax	+= (int)((tempNum[0]/(2.0f + teamInfo.m_tblPI[i].balltype_count) + tempNum[1] + tempNum[2] + tempNum[3] + tempNum[4] + tempNum[5]) * fRateKissSteal);
					arrPowMax_b += (int)(tempNum[0]/(2.0f + teamInfo.m_tblPI[i].balltype_count) * fRateKissSteal);
					arrPowMax_c	+= (int)(tempNum[1] * fRateKissSteal);
					arrPowMax_m += (int)(tempNum[2] * fRateKissSteal);
					arrPowMax_d	+= (int)(tempNum[3] * fRateKissSteal);
					arrPowMax_p	+= (int)(tempNum[4] * fRateKissSteal);
					arrPowMax_n += (int)(tempNum[5] * fRateKissSteal);
				}
			}
			else{
				if(teamInfo.m_tblPI[i].position1 == 11){	//정상
					float[] tempNum = teamInfo.m_tblPI[i].get_TotalRating();
					arrPowMax	+= (int)(tempNum[0]/(2.0f + teamInfo.m_tblPI[i].balltype_count) + tempNum[1] + tempNum[2] + tempNum[3] + tempNum[4] + tempNum[5]);
					arrPowMax_b += (int)(tempNum[0]/(2.0f + teamInfo.m_tblPI[i].balltype_count));
					arrPowMax_c	+= (int)tempNum[1];
					arrPowMax_m += (int)tempNum[2];
					arrPowMax_d	+= (int)tempNum[3];
					arrPowMax_p	+= (int)tempNum[4];
					arrPowMax_n += (int)tempNum[5];
				}else{	//상대 포지션의 경우 50%
					float[] tempNum = teamInfo.m_tblPI[i].get_TotalRating();
					arrPowMax	+= (int)((tempNum[0]/(2.0f + teamInfo.m_tblPI[i].balltype_count) + tempNum[1] + tempNum[2] + tempNum[3] + tempNum[4] + tempNum[5]) * fRateKissSteal);
					arrPowMax_b += (int)(tempNum[0]/(2.0f + teamInfo.m_tblPI[i].balltype_count) * fRateKissSteal);
					arrPowMax_c	+= (int)(tempNum[1] * fRateKissSteal);
					arrPowMax_m += (int)(tempNum[2] * fRateKissSteal);
					arrPowMax_d	+= (int)(tempNum[3] * fRateKissSteal);
					arrPowMax_p	+= (int)(tempNum[4] * fRateKissSteal);
					arrPowMax_n += (int)(tempNum[5] * fRateKissSteal);
				}
			}
		}
		
		// Label 3 shows values 1 and 2 combined, and label 7 shows the overall total.
		m_State[0].text = string.Format("{0}", arrPowMax_b);
		m_State[1].text = string.Format("{0}", arrPowMax_d);
		m_State[2].text = string.Format("{0}", arrPowMax_p);
		m_State[3].text = string.Format("{0}", arrPowMax_c + arrPowMax_m);
		m_State[5].text = string.Format("{0}", arrPowMax_t);
		m_State[6].text = string.Format("{0}", arrPowMax_n);
		m_State[7].text = string.Format("{0}", arrPowMax);
    }

    void Update()
	{
		
	}
}
