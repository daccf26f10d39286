/*
 * Holds an index, min and max float pairs for p, w and h, and six camera numbers, each with its
 * own zoom value.
 */
using UnityEngine;

namespace Data_Base
{
	public struct stHITTING
	{ 
		public int idx;
		public float p_min, p_max;
		public float w_min, w_max;
		public float h_min, h_max;
		public int camera1, camera2, camera3, camera4, camera5, camera6;
		public int camera1_zoom, camera2_zoom, camera3_zoom, camera4_zoom, camera5_zoom, camera6_zoom;
	};
}
