/*
 * Data record for one row of a mode invite list. Each per-friend field is a two-slot array, so one
 * row carries data for two entries. The row also holds the invite mode and the two delegates the
 * item calls for selection and for clearing a previous selection.
 */
using UnityEngine;

using Data_Base;

namespace MaguScrollViewItemData
{
	public class ModeInviteData : NGUIUsage.IReuseItemData
	{
        public ModeFriendListManager.eFRIEND_[] eTypeFriend = new ModeFriendListManager.eFRIEND_[2];
        public Data_Base.PitcherInfo[] Pitcher = new Data_Base.PitcherInfo[2];
        public Data_Base.BatterInfo[] Batter = new Data_Base.BatterInfo[2];
        public int[] nTeamPow = new int[2];

        public string[] strNickName = new string[2];
        public string[] strLastTime = new string[2];
        public string[] strProfileURL = new string[2];

        public eINVITE_MODE_FR eMode;

        public MaguScrollViewItem.ModeInviteItem.SelectDelegate m_SelectDelegate;
        public MaguScrollViewItem.ModeInviteItem.PrevClearSelect m_PreClear;

        int		m_nIndex;
		int		m_nPriority;
		
		public int Index {
			get{return m_nIndex;}
			set{m_nIndex = value;}
		}
		
		public int Priority {
			get{return m_nPriority;}
			set{m_nPriority = value;}
		}
		
	}
}
