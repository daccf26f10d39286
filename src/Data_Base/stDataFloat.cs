/*
 * Holds a 36-byte buffer with checksum and position, all zeroed on construction.
 */
namespace Data_Base
{
	public class stDATAFLOAT
	{
		public int checksum;
		public int pos;
		public byte[] data = new byte[36];
		
		public stDATAFLOAT()
		{
			for( int i = 0; i < 36; i++ )
			{
				data[i] = 0;
			}
			checksum = 0;
			pos = 0;
		}
	}
}
