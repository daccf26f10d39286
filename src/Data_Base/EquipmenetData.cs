/*
 * Holds one player's equipment across six slots along with the summed stat values, and answers
 * stat queries and set-bonus checks from them. Callers fill the slot arrays and stat fields.
 * GetAbility reads one stat and, unless UserInfo's new_equip flag is 1, adds the matching extra
 * options from each slot. CheckSet looks each equipped index up in PlayerData's equipment table,
 * tracks the lowest grade and counts items tied to the given team. It sets isSetdeck only when
 * every required slot matches and PlayerData.CheckEquipSet returns a set with a positive index.
 */
using UnityEngine;

namespace Data_Base
{
	public class EquipmenetData
	{
		/// <summary>
		/// The three slot arrays share the same six positions. A zero in nIndex marks a slot that
		/// GetAbility and CheckSet treat as empty.
		/// </summary>
		public long[]	serial = new long[6];	// 장비의 고유번호(보유장비만)
		public int[]	nParts = new int[6];	// 장비의 종류(PlayerData.GetInstance().m_dicEquipTable의 index/100)
		public int[]	nIndex = new int[6];	// 장비의 종류(PlayerData.GetInstance().m_dicEquipTable의 index)
		public int pow;
		public int con;
		public int spd;
		public int thro;
		public int def;
		public int cont;
		public int fast;
		public int hitper;
		public float movement;
		public int changeup;
		/// <summary>
		/// These hold a per-slot extra option value, its stat type as the int of an eEQUIP_WEAR
		/// value, and the grade it applies to. Only GetAbility reads them.
		/// </summary>
		public int[] nAddAbility = new int[6];
		public int[] nAddAbilityType = new int[6];
		public int[] nAddGrade = new int[6];
		
		/// <summary>
		/// Holds the result of the last CheckSet call and is false until the first call.
		/// </summary>
		public bool isSetdeck;

		public EquipmenetData()
		{
		}
		
		/// <summary>
		/// Resets slots, stats and the set flag, but leaves the three extra-option arrays as they
		/// are.
		/// </summary>
		public void	Clear()
		{
			for( int i = 0; i < 6; i++)
			{
				nParts[i] = 0;
				nIndex[i] = 0;
				serial[i] = 0;
			}
			pow = 0;
			con = 0;
			spd = 0;
			thro = 0;
			def = 0;
			cont = 0;
			fast = 0;
			hitper = 0;
			movement = 0;
			changeup = 0;
			
			isSetdeck = false;
		}

		/// <summary>
		/// Performs the same stat reset as Clear without touching the slots or isSetdeck, so totals
		/// can be rebuilt over unchanged equipment.
		/// </summary>
		public void AbilityClear()
		{
			pow = 0;
			con = 0;
			spd = 0;
			thro = 0;
			def = 0;
			cont = 0;
			fast = 0;
			hitper = 0;
			movement = 0;
			changeup = 0;
		}

		public float GetAbility(EnumList.eEQUIP_WEAR type, int grade)
		{
            // 장비 기능 개선, 수정된 장비는 grade관련 무시
            if (UserInfo.GetInstance().m_stUiConcept.new_equip == 1)
            {
                // With new_equip equal to 1, only the base stat is returned and both grade and
                // extra options are ignored. Any type not listed in the switch gives 0.
                float result = 0;

                switch (type)
                {
                    case EnumList.eEQUIP_WEAR.POW:
                        result = pow;
                        break;
                    case EnumList.eEQUIP_WEAR.CON:
                        result = con;
                        break;
                    case EnumList.eEQUIP_WEAR.SPD:
                        result = spd;
                        break;
                    case EnumList.eEQUIP_WEAR.THRO:
                        result = thro;
                        break;
                    case EnumList.eEQUIP_WEAR.DEF:
                        result = def;
                        break;
                    case EnumList.eEQUIP_WEAR.CONT:
                        result = cont;
                        break;
                    case EnumList.eEQUIP_WEAR.FAST:
                        result = fast;
                        break;
                    case EnumList.eEQUIP_WEAR.CHANGEUP:
                        result = changeup;
                        break;
                    case EnumList.eEQUIP_WEAR.HITTER:
                        result = hitper;
                        break;
                    case EnumList.eEQUIP_WEAR.MOVEMENT:
                        result = movement;
                        break;
                }

                return result;
            }

			float ret = 0;
			// 기본
			switch( type)
			{
                case EnumList.eEQUIP_WEAR.POW:
				    ret = pow;
				    break;
                case EnumList.eEQUIP_WEAR.CON:
				    ret = con;
				    break;
                case EnumList.eEQUIP_WEAR.SPD:
				    ret = spd;
				    break;
                case EnumList.eEQUIP_WEAR.THRO:
				    ret = thro;
				    break;
                case EnumList.eEQUIP_WEAR.DEF:
				    ret = def;
				    break;
                case EnumList.eEQUIP_WEAR.CONT:
				    ret = cont;
				    break;
                case EnumList.eEQUIP_WEAR.FAST:
				    ret = fast;
				    break;
                case EnumList.eEQUIP_WEAR.CHANGEUP:
				    ret = changeup;
				    break;
                case EnumList.eEQUIP_WEAR.HITTER:
				    ret = hitper;
				    break;
                case EnumList.eEQUIP_WEAR.MOVEMENT:
					ret = movement;
				    break;
			}

			// 추옵
			for( int i = 0; i < this.nIndex.Length; ++i )
			{
				// Example: pow is 10 and slot 2 has a nonzero nIndex, nAddAbilityType POW,
				// nAddGrade 3 and nAddAbility 5. GetAbility(POW, 3) then returns 15, while
				// GetAbility(POW, 4) returns 10. Slots whose nIndex is 0 are skipped even if their
				// option arrays hold values.
				if( nIndex[i] != 0 )
				{
					if( nAddGrade[i] == grade && nAddAbilityType[i] == (int)type )
					{
						ret += nAddAbility[i];
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// With bat true, slots 0, 1, 3 and 4 are checked (slot 2 is skipped) and all four must
		/// match. With bat false, slots 0 to 2 are checked and all three must match. An item
		/// matches when any of its four team entries that is not negative, converted by
		/// GetTeamIndexClientToDB, equals team.
		/// </summary>
		public void CheckSet(bool bat, int team)
		{
			int i = 0;
			int setTeam = Database.GetInstance().GetTeamIndexDBToClient(team);
			int index=0;
			int count = 0;
			int[] specialTeam = new int[4];
			// grade starts at 10 and drops to the lowest table grade among the occupied slots.
			// That lowest value is what CheckEquipSet receives.
			int grade = 10;
			bool bSameTeam = false;
			if(bat)
			{
				for(i = 0; i < 5; i++)
				{
					bSameTeam = false;
					if(i==2)
						continue;
					index = nIndex[i];
					if(index>0)
					{
						if(grade> PlayerData.GetInstance().m_dicEquipTable[index].grade)
							grade = PlayerData.GetInstance().m_dicEquipTable[index].grade;

						// The item's first team entry is written at position count. count only
						// advances on a match, so a non-matching item's entry is overwritten by
						// the next occupied slot.
						specialTeam[count] = Database.GetInstance().GetTeamIndexClientToDB(PlayerData.GetInstance().m_dicEquipTable[index].team[0]);

						for(int j=0; j<4; j++)
						{
							if(PlayerData.GetInstance().m_dicEquipTable[index].team[j] >= 0)
							{
								if(team== Database.GetInstance().GetTeamIndexClientToDB(PlayerData.GetInstance().m_dicEquipTable[index].team[j]))
								{
									bSameTeam = true;
								}
							}
						}
						if(bSameTeam)
						{
							count++;
						}
					}
				}

				// The flag is reset before the count test, so an earlier true does not survive a
				// failed check.
				isSetdeck = false;
				if(count == 4)
				{
					// The first argument is 0 on the bat path and 1 on the other path; both pass
					// the lowest grade and the collected team list.
					PlayerData.stEquip_Set setInfo = PlayerData.GetInstance().CheckEquipSet(0, grade, specialTeam);
					if(setInfo.index>0)
					{
						// 장착된 세트구성 아이템이 같은 팀이면...
						isSetdeck = true;
					}
				}
			}
			else
			{
				setTeam = Database.GetInstance().GetTeamIndexDBToClient(team);
				for(i = 0; i < 3; i++)
				{
					bSameTeam = false;
					index = nIndex[i];
					if(index>0)
					{
						if(grade> PlayerData.GetInstance().m_dicEquipTable[index].grade)
							grade = PlayerData.GetInstance().m_dicEquipTable[index].grade;

						specialTeam[count] = Database.GetInstance().GetTeamIndexClientToDB(PlayerData.GetInstance().m_dicEquipTable[index].team[0]);

						for(int j=0; j<4; j++)
						{
							if(PlayerData.GetInstance().m_dicEquipTable[index].team[j] >= 0)
							{
								if(team== Database.GetInstance().GetTeamIndexClientToDB(PlayerData.GetInstance().m_dicEquipTable[index].team[j]))
								{
									bSameTeam = true;
								}
							}
						}
						if(bSameTeam)
						{
							count++;
						}
					}
				}

				isSetdeck = false;
				if(count == 3)
				{
					PlayerData.stEquip_Set setInfo = PlayerData.GetInstance().CheckEquipSet(1, grade, specialTeam);
					if(setInfo.index>0)
					{
						// 장착된 세트구성 아이템이 같은 팀이면...
						isSetdeck = true;
					}
				}
			}
		}
	}
}
