/*
 * Holds a 12-byte buffer with checksum and position, all zeroed on construction.
 */
namespace Data_Base
{
	public class stDATAINT
	{
		public int checksum;
		public int pos;
		public byte[] data = new byte[12];
		
		public stDATAINT()
		{
			for( int i = 0; i < 12; i++ )
			{
				data[i] = 0;
			}
			checksum = 0;
			pos = 0;
		}
	}
}
