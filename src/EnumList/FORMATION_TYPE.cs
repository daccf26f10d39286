/*
 * Numbers nine formations 0 to 8; DEFAULT holds 4 where a TYPE4 name would go.
 */
namespace EnumList
{
	public enum FORMATION_TYPE
	{
		TYPE0 = 0,
		TYPE1,
		TYPE2,
		TYPE3,
		DEFAULT,
		TYPE5,
		TYPE6,
		TYPE7,
		TYPE8,
		MAX
	};
}
