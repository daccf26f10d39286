using Data_Base;
using Xunit;

namespace Game.Tests
{
	public class DataBaseTests
	{
		[Fact]
		public void EnergyChargeListClearLeavesFourUnusedEntriesPerList()
		{
			var list = new ST_ENEGRY_CHARGE_LIST();
			list.Clear();
			Assert.Equal(0, list.nCountEnergyGlove);
			Assert.Equal(4, list.stEnergyGlove.Length);
			Assert.All(list.stEnergyBat, e => Assert.Equal(-1, e.nIndex));
		}
	}
}
