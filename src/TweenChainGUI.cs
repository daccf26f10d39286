using UnityEngine;


public class TweenChainGUI : BaseDemoGUI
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


		// create a tweenCollection and append a new tween for each cube
		var mySequence = new GoTweenChain( new GoTweenCollectionConfig().setIterations( 2 ) );
		mySequence.setOnCompleteHandler( c => { } );

		foreach( var cube in cubes )
		{
			// All cubes share one config, so each gets the same relative move, spin and colour;
			// the chain plays the tweens one after another.
			var tween = new GoTween( cube, 0.5f, tweenConfig );
			mySequence.append( tween );
		}

		_tween = mySequence;
	}
}
