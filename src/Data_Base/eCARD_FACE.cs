/*
 * Numbers card face parts in blocks: skins 0 to 3, eyes 4 to 9, furs 10 to 24, gl_1 and gl_2 at 25
 * and 26, and MAX 27.
 */
using UnityEngine;

namespace Data_Base
{
	public enum eCARD_FACE
	{
		skin_y = 0, skin_w, skin_bl, skin_br, 
		eye_1, eye_2, eye_3, eye_4, eye_5, eye_6,
		fur_1, fur_2, fur_3, fur_4, fur_5,      
		fur_6, fur_7, fur_8, fur_9, fur_10,     
		fur_11, fur_12, fur_13, fur_14, fur_15, 
		gl_1, gl_2,
		MAX,
	};
}
