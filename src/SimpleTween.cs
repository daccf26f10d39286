/*
 * Tweens cube toward (9, 4, 0) and green _Color, ping-ponging, stored in _tween.
 */
using UnityEngine;


public class SimpleTween : BaseDemoGUI
{
	public Transform cube;


	void Start()
   	{
		_tween = Go.to( cube, 4f, new GoTweenConfig()
			.position( new Vector3( 9f, 4f, 0f ) )
			.materialColor( Color.green, "_Color" )
			.setIterations( -1, GoLoopType.PingPong ) );
	}

}
