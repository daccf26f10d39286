/*
 * On Start, configures a ping-pong tween of cube along the demoRoute spline, looking at
 * optionalLookTarget, stored in _tween.
 */
using UnityEngine;


public class PathTweenGUI : BaseDemoGUI
{
	public Transform cube;
	public Transform optionalLookTarget;


	void Start()
	{
		var route = new GoSpline( "demoRoute" );

		_tween = Go.to( cube, 4, new GoTweenConfig()
			.positionPath( route, true, GoLookAtType.TargetTransform, optionalLookTarget )
			.setIterations( -1, GoLoopType.PingPong ) );
	}

}
