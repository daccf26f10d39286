/*
 * Parses three binary battle tables (roulette items, set effects and skill effects) into arrays,
 * loading each through AssetBundleManager.LoadAsset_TextAsset. GetInstance creates the singleton
 * and parses the tables on first use. Each table starts with a 2-byte row count, followed by
 * records read in a fixed field order. The per-type list of level-1 skills is kept apart so
 * purchases can update it. ST_ACTIVESKILL is a plain record of slot, skill and effect values with
 * a get/set pair for its count.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class CB_DataBase
{
	/// <summary>
	/// Only GetInstance assigns this, so the tables are parsed once unless Load_GameData is called
	/// again.
	/// </summary>
	private static CB_DataBase pInstance = null;	
	
	public ST_ROULETTEITEM[] array_rouletteitem;
	public ST_SETEFFECT[] array_seteffect;
	public ST_SKILLEFFECT[] array_useskilleffect;	
	/// <summary>
	/// Holds only the level-1 rows, in file order; Set_BuySkillInfo replaces entries by position,
	/// so positions follow the file order.
	/// </summary>
	public List<ST_SKILLEFFECT> list_typeskilleffect = new List<ST_SKILLEFFECT>();
	
	
	
	public static CB_DataBase GetInstance()
	{
		if (pInstance == null)
		{			
			pInstance = new CB_DataBase();
			pInstance.Load_GameData();
		}
		return pInstance;
	}
	
	
	

	/// <summary>
	/// Every field advances the running offset count by its width: 4 for ByteToInt, 2 for
	/// ByteToShort, 1 for a raw byte. One wrong width shifts every later field of that table. count
	/// returns to 0 for each table because each table is its own file.
	/// </summary>
	public void Load_GameData()
	{
		int count = 0;
		TextAsset loadbyte;
		byte[] tmpbytes;
		short row;
		short stringrow;
		
		//RouletteItem
		count = 0;		
		loadbyte =  AssetBundleManager.GetInstance().LoadAsset_TextAsset( "c_dbfile/battle_roulette");
		tmpbytes = loadbyte.bytes;
		row = Util.Utility.GetInstance().ByteToShort(tmpbytes, count);
		count += 2;
		array_rouletteitem = new ST_ROULETTEITEM[row];
		// Each roulette row is 11 bytes: a 4-byte index, three 1-byte base states and a 4-byte
		// per. So row = 2 means a 24-byte file.
		for(int i=0; i<row; ++i)
		{
			array_rouletteitem[i].basestate = new int[3];
			array_rouletteitem[i].index = Util.Utility.GetInstance().ByteToInt(tmpbytes, count);
			count += 4;
			for(int j=0; j<3; ++j)
			{
				array_rouletteitem[i].basestate[j] = tmpbytes[count++];
			}
			array_rouletteitem[i].per = Util.Utility.GetInstance().ByteToInt(tmpbytes, count);
			count += 4;
		}

		//SetEffect
		count = 0;		
		loadbyte =  AssetBundleManager.GetInstance().LoadAsset_TextAsset( "c_dbfile/battle_seteffect");
		tmpbytes = loadbyte.bytes;
		row = Util.Utility.GetInstance().ByteToShort(tmpbytes, count);
		count += 2;
		array_seteffect = new ST_SETEFFECT[row];
		stringrow = 0;
		// Each set-effect row is 4 + 2 + name bytes + 4 + 3 × (1 + 4 + 1) + 1, so a 6-byte name
		// gives a 35-byte row.
		for(int i=0; i<row; ++i)
		{
			array_seteffect[i].lineup = new int[3];
			array_seteffect[i].card_sidx = new int[3];
			array_seteffect[i].effect = new int[3];
			
			array_seteffect[i].index = Util.Utility.GetInstance().ByteToInt(tmpbytes, count);
			count += 4;
			stringrow = Util.Utility.GetInstance().ByteToShort(tmpbytes, count);
			count += 2;
			array_seteffect[i].name = System.Text.Encoding.UTF8.GetString( tmpbytes, count, stringrow);
			count += stringrow;
			array_seteffect[i].team = Util.Utility.GetInstance().ByteToInt(tmpbytes, count);
			count += 4;
			for(int j=0; j<3; ++j)
			{
				array_seteffect[i].lineup[j] = tmpbytes[count++];
				array_seteffect[i].card_sidx[j] = Util.Utility.GetInstance().ByteToInt(tmpbytes, count);
				count += 4;
				array_seteffect[i].effect[j] = tmpbytes[count++];						
			}
			array_seteffect[i].active = (tmpbytes[count++]== 0 ? false : true );
		}

		//SkillEffect
		count = 0;		
		loadbyte =  AssetBundleManager.GetInstance().LoadAsset_TextAsset( "c_dbfile/battle_skilleffect");
		tmpbytes = loadbyte.bytes;
		row = Util.Utility.GetInstance().ByteToShort(tmpbytes, count);
		count += 2;
		array_useskilleffect = new ST_SKILLEFFECT[row];
		stringrow = 0;

		// Cleared first so that calling Load_GameData again rebuilds the list instead of appending
		// to it.
		list_typeskilleffect.Clear();
		
		// Skill rows vary in length, because two length-prefixed UTF-8 strings (name, then
		// description) sit among the fixed fields.
		for(int i=0; i<row; ++i)
		{
			array_useskilleffect[i].index = Util.Utility.GetInstance().ByteToInt(tmpbytes, count);
			count += 4;
			array_useskilleffect[i].levelup = Util.Utility.GetInstance().ByteToInt(tmpbytes, count);
			count += 4;
			array_useskilleffect[i].level = tmpbytes[count++];
			stringrow = Util.Utility.GetInstance().ByteToShort(tmpbytes, count);
			count += 2;
			array_useskilleffect[i].name = System.Text.Encoding.UTF8.GetString( tmpbytes, count, stringrow);
			count += stringrow;
			stringrow = Util.Utility.GetInstance().ByteToShort(tmpbytes, count);
			count += 2;
			array_useskilleffect[i].description = System.Text.Encoding.UTF8.GetString( tmpbytes, count, stringrow);
			count += stringrow;
			array_useskilleffect[i].skilltype = tmpbytes[count++];
			array_useskilleffect[i].skillusestate = tmpbytes[count++];
			array_useskilleffect[i].skillcount = tmpbytes[count++];
			array_useskilleffect[i].skilllineup = tmpbytes[count++];
			array_useskilleffect[i].skilleffect = Util.Utility.GetInstance().ByteToShort(tmpbytes, count);
			count += 2;
			array_useskilleffect[i].skillvalue = Util.Utility.GetInstance().ByteToShort(tmpbytes, count);
			count += 2;
			array_useskilleffect[i].skillpercent = Util.Utility.GetInstance().ByteToShort(tmpbytes, count);
			count += 2;
			array_useskilleffect[i].skillcooltime = Util.Utility.GetInstance().ByteToShort(tmpbytes, count);
			count += 2;
			array_useskilleffect[i].icon = tmpbytes[count++];
			array_useskilleffect[i].levelup_per = Util.Utility.GetInstance().ByteToInt(tmpbytes, count);
			count += 4;
			array_useskilleffect[i].levelup_price = Util.Utility.GetInstance().ByteToInt(tmpbytes, count);
			count += 4;
			array_useskilleffect[i].buy_gold = Util.Utility.GetInstance().ByteToInt(tmpbytes, count);
			count += 4;
			array_useskilleffect[i].buy_magu = Util.Utility.GetInstance().ByteToShort(tmpbytes, count);
			count += 2;
			array_useskilleffect[i].buy_level = tmpbytes[count++];
			// Ownership flags are not stored in the file; they start false here and are set by
			// Set_BuySkillInfo.
			array_useskilleffect[i].isSkillbuy = false;
			array_useskilleffect[i].isSkilluse = false;

			if(array_useskilleffect[i].level ==1)
			{
				list_typeskilleffect.Add(array_useskilleffect[i]);
			}
		}
	}
	
	/// <summary>
	/// Reads the full record at _index and marks it bought. It sets in-use only for a positive
	/// _useskill, then stores the record at position _type of the level-1 list. Both indices must
	/// be in range, or the access throws.
	/// </summary>
	public void Set_BuySkillInfo(int _type, int _index, int _useskill)
	{
		ST_SKILLEFFECT newSkill = array_useskilleffect[_index];
		
		newSkill.isSkillbuy = true;		
		newSkill.isSkilluse = false;
		
		if(_useskill > 0){
			newSkill.isSkilluse = true;
		}
		
		list_typeskilleffect[_type] = newSkill;
	}
}


/// <summary>
/// As a struct, Set_Count on an array element changes that element, but on a value taken from a
/// List or a local only that copy.
/// </summary>
public struct ST_ACTIVESKILL
{
	public int slotindex;
	public int skillindex;
	public EnumList.TEAM_DATA teamtype;
	public bool isaction;
	
	public int skillpercent;
	public int skillcount;
	public int skilllineup;
	public int skilleffect;
	public int skillvalue;
	
	public void Set_Count(int _count)
	{
		skillcount = _count;
	}
	
	public int Get_Count()
	{
		return skillcount;
	}
	
}
