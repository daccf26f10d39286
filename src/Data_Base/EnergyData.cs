namespace Data_Base
{
	// 개별
	public struct ST_ENEGRY_INFO
	{
		public int nIndex;							//	항목 인덱스(0~3)
		public int nValue;							//	충전갯수
		public int nPrice;							//	충전에 필요한 갯수(캐쉬)
		
		public void Clear()
		{
			nIndex = -1;
			nValue = 0;
			nPrice = 0;
		}
	}
	
	// 전체구조
	public struct ST_ENEGRY_CHARGE_LIST
	{
		public int nCountEnergyGlove;				//	글러브 항목 갯수
		public ST_ENEGRY_INFO[] stEnergyGlove;		//	글러브 항목
		public int nCountEnergyBat;					//	방망이 항목 갯수
		public ST_ENEGRY_INFO[] stEnergyBat;		//	방망이 항목
		
		/// <summary>
		/// Always allocates four entries per list, while the count fields start at zero. Only the
		/// first count entries are meant to be in use.
		/// </summary>
		public void Clear()
		{
			nCountEnergyGlove = 0;
			stEnergyGlove = new ST_ENEGRY_INFO[4];
			for (int i=0; i < 4; ++i)
			{
				stEnergyGlove[i].Clear();
			}
			nCountEnergyBat= 0;
			stEnergyBat = new ST_ENEGRY_INFO[4];
			for (int i=0; i < 4; ++i)
			{
				stEnergyBat[i].Clear();
			}
		}
	}
} 
