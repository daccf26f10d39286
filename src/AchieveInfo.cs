/*
 * Holds one achievement entry: its position and type, the text shown for it, the current and
 * target progress counts, the reward it grants, and two byte flags. Each value sits in a private
 * field behind a plain get/set property. The full constructor assigns every field through those
 * properties, and the parameterless constructor starts from the reset state that Clear defines.
 */
using UnityEngine;

public sealed class AchieveInfo
{
	ushort 									m_Index;
	ushort 									m_Level;
	EnumList.eACHIEVE 						m_Type;
	string 									m_Title;
	string 									m_Description;
	
	/// <summary>
	/// The display code in AchieveItem treats an entry as finished when currentValue &gt;=
	/// targetValue, so a target of 0 counts as finished even when the current value is 0.
	/// </summary>
	int 									m_CurrentValue;
	int 									m_TargetValue;
	EnumList.eREWARD_TYPE 					m_RewardType;
	int 									m_RewardValue;
	int 									m_RewardCount;
	
	byte 									m_CheerGirlState;
	
	byte 									m_ShortCutType;


	/// <summary>
	/// Calls Clear, so a default instance holds the same values as a cleared one.
	/// </summary>
	public AchieveInfo()
	{
		Clear();
	}
	
	public AchieveInfo(ushort _index, ushort _level, EnumList.eACHIEVE _type, string _title, string _description, int _currentValue, int _targetValue, EnumList.eREWARD_TYPE _rewardType, int _rewardValue, int _rewardCount, bool _updateToServer, byte _cheerGirlState, byte _shortcutType)
	{
		index = _index;
		level = _level;
		type = _type;
		title = _title;
		description = _description;
		currentValue = _currentValue;
		targetValue = _targetValue;
		rewardType = _rewardType;
		rewardValue = _rewardValue;
		rewardCount = _rewardCount;
		cheerGirlState = _cheerGirlState;
		shortcutType = _shortcutType;
	}

	public ushort index 
	{
		set { m_Index = value; }
		get { return m_Index; }
	}

	public ushort level
	{
		set { m_Level = value; }
		get { return m_Level; }
	}
		
	public EnumList.eACHIEVE type 
	{
		set { m_Type = value; }
		get { return m_Type; }
	}
		
	public string title 
	{
		set { m_Title = value; }
		get { return m_Title; }
	}

	public string description 
	{
		set { m_Description = value; }
		get { return m_Description; }
	}

	public int currentValue 
	{
		set { m_CurrentValue = value; }
		get { return m_CurrentValue; }
	}

	public int targetValue
	{
		set { m_TargetValue = value; }
		get { return m_TargetValue; }
	}

	public EnumList.eREWARD_TYPE rewardType 
	{
		set { m_RewardType = value; }
		get { return m_RewardType; }
	}

	public int rewardValue 
	{
		set { m_RewardValue = value; }
		get { return m_RewardValue; }
	}

	public int rewardCount 
	{
		set { m_RewardCount = value; }
		get { return m_RewardCount; }
	}
	
	public byte cheerGirlState 
	{
		set { m_CheerGirlState = value; }
		get { return m_CheerGirlState; }
	}
	
	public byte shortcutType 
	{
		set { m_ShortCutType = value; }
		get { return m_ShortCutType; }
	}
	
	/// <summary>
	/// Resets every field to zero, an empty string or a fixed enum member. Title and description
	/// become string.Empty rather than null, so AchieveItem's title.Equals(string.Empty) check does
	/// not throw. That check also makes a cleared entry draw as a "coming soon" placeholder.
	/// </summary>
	public void Clear()
	{
		index 			= 0;
		level 			= 0;
		type 			= EnumList.eACHIEVE.BUY_CARD_FRIENDPOINT;
		title 			= string.Empty;
		description 	= string.Empty;
		currentValue 	= 0;
		targetValue 	= 0;
		rewardType 		= EnumList.eREWARD_TYPE.eREWARD_TYPE_NONE;
		rewardValue 	= 0;
		rewardCount 	= 0;
		cheerGirlState = 0;
		shortcutType = 0;
	}
}
