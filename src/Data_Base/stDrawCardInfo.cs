/*
 * Pairs a long serial number with a Unity GameObject reference.
 */
using UnityEngine;

namespace Data_Base {
	public struct stDrawCardInfo
	{
		public long			serial;
		public GameObject	obj;
	}
}
