/*
 * Value structs for a pitched ball's computed numbers and a set of skill stat bonuses. Each has a
 * Clear that resets it.
 */
using UnityEngine;

namespace Data_Base
{
	public struct stPitchingBall
	{
		public float ballpow;
		public float total_ballpow;
		public float ballspeed;
		public float ballspeed_virtual;
		public float movement;
		public float total_control;
		public float control_success;
		public float control_error;
		public EnumList.CASTBALLTYPE type;
		public int index;
		
		public void Clear()
		{
			ballpow = 0;
			total_ballpow = 0;
			ballspeed = 0;
			// Clear sets virtual speed to 2.5 rather than 0, the type to STRAIGHT and the index to
			// -1.
			ballspeed_virtual = 2.5f;
			movement = 0;
			total_control = 0f;
			control_success = 0f;
			control_error = 0f;
			type = EnumList.CASTBALLTYPE.STRAIGHT;
			index = -1;

		}
	}

	public struct stSkillAbility
	{
		public int pow;
		public int con;
		public int spd;
		public int thro;
		public int def;
		public int cont;
		public int fast;
		public int changeup;
		public int hitper;
		
		public void Clear()
		{
			pow = 0;
			con = 0;
			spd = 0;
			thro = 0;
			def = 0;
			cont = 0;
			fast = 0;
			changeup = 0;
			hitper = 0;
		}
	};
}
