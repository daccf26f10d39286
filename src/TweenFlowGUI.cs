/*
 * Builds a GoTweenFlow holding two tweens per cube, all sharing one config, at explicit start
 * times, and stores it in _tween.
 */
using UnityEngine;


public class TweenFlowGUI : BaseDemoGUI
{
	public Transform[] cubes;


	void Start()
	{
		// we use a single tweenConfig for all of our cubes
		var tweenConfig = new GoTweenConfig()
			.setEaseType( GoEaseType.QuadIn )
			.materialColor( Color.magenta, "_Color" )
			.eulerAngles( new Vector3( 0, 360, 0 ) )
			.position( new Vector3( 2, 8, 0 ), true )
			.setIterations( 2, GoLoopType.PingPong );

		var mySequence = new GoTweenFlow( new GoTweenCollectionConfig().setIterations( 2 ) );
		mySequence.setOnCompleteHandler( c => { } );

		// Each cube's tweens start at t and t + 1, and the next cube starts 0.25 later, so three
		// cubes insert at 0, 1, 1.25, 2.25, 2.5 and 3.5.
		float insertTime = 0f;
		foreach( var cube in cubes )
		{
			var tween = new GoTween( cube, 0.5f, tweenConfig );
			mySequence.insert( insertTime, tween );
		
			insertTime += 1.0f;

			tween = new GoTween( cube, 0.5f, tweenConfig );
			mySequence.insert( insertTime, tween );
			insertTime += 0.25f;
		}

		_tween = mySequence;
	}
}
