using System.Collections.Generic;

namespace Data_Base
{
	public partial class PlayerData
	{
		/// <summary>
		/// Team books whose collection reward was taken, as year * 1000 + team (the book index the
		/// reward request sends).
		/// </summary>
		public List<int> m_listBookReward = new List<int>();
	}
}
