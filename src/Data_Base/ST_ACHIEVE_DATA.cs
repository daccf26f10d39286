/*
 * Holds one achievement's definition, its progress state and its reward. Clear marks the numeric
 * fields unset with -1, except view, completion, reward-check and sort fields, which get 0.
 * InitCopy takes the definition but restarts progress, while Copy takes everything. Because this
 * is a struct, calling these methods on a copy, such as a value read from a list, changes only
 * that copy.
 */
using UnityEngine;
using Data_Base;
using LitJson;

namespace Data_Base
{
	public struct ST_ACHIEVE_DATA
	{
		public int nIndex;
		public int nSlot;
		public int nlevel;
		public string strName;
		public string strDesc;
		public int nTargetType;
		public int nTargetCnt;
		public ST_REWARD_INFO stRewardInfo;
		public int nShortcutType;
		
		public int nProgress;
		public int nServerSave;
		public int nView;
		public int nFinishTime;
		public int nComplete;
		public int nCheckReward;
		public int nSortIndex;
		
		public void Clear()
		{
			nIndex = -1;
			strName = string.Empty;
			strDesc = string.Empty;
			nSlot = -1;
			nlevel = -1;
			nTargetType = -1;
			nTargetCnt = -1;
			nProgress = -1;
			nServerSave = -1;
			nView = 0;
			nFinishTime = -1;
			nCheckReward = 0;
			
			nComplete = 0;
			nSortIndex = 0;
			
			stRewardInfo.Clear();
			nShortcutType = -1;
			
		}
		
		/// <summary>
		/// Progress, server save, view, completion and sort order are reset, while finish time and
		/// reward check are kept from the source.
		/// </summary>
		public void InitCopy(ST_ACHIEVE_DATA _data)
		{
			nIndex = _data.nIndex;
			strName = _data.strName;
			strDesc = _data.strDesc;
			nSlot = _data.nSlot;
			nlevel = _data.nlevel;
			nTargetType = _data.nTargetType;
			nTargetCnt = _data.nTargetCnt;
			nProgress = -1;
			nServerSave = -1;
			nView = 0;
			// The reward is copied field by field, covering only count, type and index.
			stRewardInfo.nCount = _data.stRewardInfo.nCount;
			stRewardInfo.nType = _data.stRewardInfo.nType;
			stRewardInfo.nIndex = _data.stRewardInfo.nIndex;
			nComplete = 0;
			nSortIndex = 0;
			
			nFinishTime = _data.nFinishTime;
			nCheckReward = _data.nCheckReward;
			nShortcutType = _data.nShortcutType;
		}
		
		public void Copy(ST_ACHIEVE_DATA _data)
		{
			nIndex = _data.nIndex;
			strName = _data.strName;
			strDesc = _data.strDesc;
			nSlot = _data.nSlot;
			nlevel = _data.nlevel;
			nTargetType = _data.nTargetType;
			nTargetCnt = _data.nTargetCnt;
			nProgress = _data.nProgress;
			nServerSave = _data.nServerSave;
			nView = _data.nView;
			stRewardInfo.nCount = _data.stRewardInfo.nCount;
			stRewardInfo.nType = _data.stRewardInfo.nType;
			stRewardInfo.nIndex = _data.stRewardInfo.nIndex;
			nComplete = _data.nComplete;
			nFinishTime = _data.nFinishTime;
			nCheckReward = _data.nCheckReward;
			nSortIndex = _data.nSortIndex;
			nShortcutType = _data.nShortcutType;
			
		}
		
		/// <summary>
		/// Afterward nServerSave equals nProgress until progress changes again.
		/// </summary>
		public void SendProgress()
		{
			nServerSave = nProgress;
		}
	}
}
