/*
 * Value struct for a set deck's name, team list and stat bonuses.
 */
using UnityEngine;

namespace Data_Base
{
	public struct setDeckInfo
	{
		public string	name;
		public string	desc;
		public int		idx;
		public int[]	team;
		public int		year;
		public int		pow;
		public int		con;
		public int		spd;
		public int		thro;
		public int		def;
		public int		cont;
		public int		fast;
		public int		changeup;
		public int		hitper;
		public int		uniform;

		public void	Clear()
		{
			name = string.Empty;
			desc = string.Empty;
			idx = 0;
			year = 0;
			pow = 0;
			con = 0;
			spd = 0;
			thro = 0;
			def = 0;
			cont = 0;
			fast = 0;
			changeup = 0;
			hitper = 0;
			// Clear allocates a new four-entry team array, since a default struct leaves team
			// null.
			team = new int[4];
			uniform = 0;
		}
	};
};
