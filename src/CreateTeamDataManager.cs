/*
 * Loads the team-creation table from the create_team text asset and keeps only the rows for the
 * current locale in the CreateTeamData list. The list is reached through a lazily created
 * singleton. m_iTeamIdx, which starts at -1, is read by other screens as a position in
 * CreateTeamData.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Util;


public class CreateTeamDataManager
{			
	#region
	private static CreateTeamDataManager m_Instance = null;
	public static CreateTeamDataManager instance
	{
		get 
		{
			if (m_Instance == null)
			{
				m_Instance = new CreateTeamDataManager();
			}
			
			return m_Instance;
		}
	}
	#endregion
		
	public int m_iTeamIdx = -1;
	
	public struct stCreateTeamData
	{
		public byte m_CountryIdx;		//기조국 검색용
		public int m_TeamDBIdx;			//팀 DB 인덱스
		public string m_TeamName;		//팀 이름
		public string m_TeamDesc;		//팀 디스크립션	
		public string m_TeamDesc2;		//팀 디스크립션	     

		public string m_TeamLogo;		//팀 로고 경로
		public string m_StadiumImage;		//팀 구장 이미지
		public byte m_AttPower;			//팀 공격력
		public byte m_DefPower;			//팀 방어력
		public byte m_PitPower;			//팀 투수력
		
		//5팀제 제거 되었지만 c_teamlogo 파일 변경 되지 않도록 
		public string m_PanLogo;	

		/// <summary>
		/// Resets every field except m_TeamDesc2 and m_PanLogo; LoadData overwrites those two on
		/// every row anyway.
		/// </summary>
		public void Clear()
		{
			m_CountryIdx = 0;
			m_TeamDBIdx = -1;
			m_TeamName = string.Empty;
			m_TeamDesc = string.Empty;
			m_StadiumImage = string.Empty;
			m_TeamLogo = string.Empty;
			m_AttPower = 0;
			m_DefPower = 0;
			m_PitPower = 0;
		}
	}
	
	public List<stCreateTeamData> CreateTeamData = new List<stCreateTeamData>();
	
	public void LoadData()
	{
		int iIndex = -1;
		// Locales other than kr and tw leave iIndex at -1, so no row's country byte matches and
		// the list stays empty.
		switch(Game_Setting.Get_Local())
		{
				
		case "kr":	iIndex = 3;		break;
		case "tw":	iIndex = 4;		break;
		}
		
		int offset = 0;


		TextAsset textAsset = AssetBundleManager.GetInstance().LoadAsset_TextAsset("c_dbfile/create_team");


		// Data layout: a 2-byte row count, then for each row one country byte and a 4-byte team
		// index field. Six strings follow, each prefixed by a 2-byte length (name, two
		// descriptions, logo, pan logo, stadium image), then three power bytes.
		short row = Utility.GetInstance().ByteToShort(textAsset.bytes, offset); offset += 2;

		int nLen = 0;
		
		stCreateTeamData Data;
		Data = new stCreateTeamData();

		for(int i=0;i<row;i++)
		{
			Data.Clear();
			
			Data.m_CountryIdx = textAsset.bytes[offset++];
			
			// A 16-bit value is read here, while the offset moves past all 4 bytes of the field.
			Data.m_TeamDBIdx = Utility.GetInstance().ByteToShort(textAsset.bytes, offset); offset += 4;
			nLen = Utility.GetInstance().ByteToShort(textAsset.bytes, offset); offset += 2;
			Data.m_TeamName = Encoding.UTF8.GetString(textAsset.bytes, offset, nLen); offset += nLen;
			
			nLen = Utility.GetInstance().ByteToShort(textAsset.bytes, offset); offset += 2;
			// Literal backslash-n sequences in the stored text become real line breaks.
			Data.m_TeamDesc = Encoding.UTF8.GetString(textAsset.bytes, offset, nLen); Data.m_TeamDesc = Data.m_TeamDesc.Replace("\\n", "\n"); offset += nLen;
			
			nLen = Utility.GetInstance().ByteToShort(textAsset.bytes, offset); offset += 2;
			Data.m_TeamDesc2 = Encoding.UTF8.GetString(textAsset.bytes, offset, nLen); Data.m_TeamDesc2 = Data.m_TeamDesc2.Replace("\\n", "\n"); offset += nLen;
			

			nLen = Utility.GetInstance().ByteToShort(textAsset.bytes, offset); offset += 2;
			Data.m_TeamLogo = Encoding.UTF8.GetString(textAsset.bytes, offset, nLen); offset += nLen;
			nLen = Utility.GetInstance().ByteToShort(textAsset.bytes, offset); offset += 2;
			Data.m_PanLogo = Encoding.UTF8.GetString(textAsset.bytes, offset, nLen); offset += nLen;
			nLen = Utility.GetInstance().ByteToShort(textAsset.bytes, offset); offset += 2;
			Data.m_StadiumImage = Encoding.UTF8.GetString(textAsset.bytes, offset, nLen); offset += nLen;
			Data.m_AttPower = textAsset.bytes[offset++];
			Data.m_DefPower = textAsset.bytes[offset++];
			Data.m_PitPower = textAsset.bytes[offset++];
			
			if(iIndex == Data.m_CountryIdx )
			{
				// stCreateTeamData is a struct, so Add stores a copy, and reusing Data on the next
				// row leaves stored entries unchanged. Each call appends without clearing the
				// list.
				CreateTeamData.Add(Data);
			}
			
		}
	}	
}
