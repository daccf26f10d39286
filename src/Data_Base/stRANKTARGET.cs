/*
 * Holds a point total, a team index, a nickname string and a 64-bit id.
 */
using System;

namespace Data_Base
{
	public struct stRANKTARGET
	{
        public int nPoint;
        public int nTeamIndex;
        public System.String szNickName;
        public System.Int64 llKakaoID;
	};
}
