// Stand-in for the GoKit tween library: the entry point, and the behaviour that runs the tweens on the engine's frames.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the running tweens and advances them by Time.deltaTime in its Update. Its game object is
/// made, and kept across scene loads, the first time a tween is added. A tween that ends is dropped
/// and destroyed, after its completion handler has run. Its Update runs before the scripts', so
/// they read where the tweens put their targets this frame, however late the object was made.
/// </summary>
[DefaultExecutionOrder( -100 )]
public class Go : MonoBehaviour
{
	static Go _instance;
	static readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();


	/// <summary>Starts a tween of target over duration seconds as the config says; it first moves on the next frame.</summary>
	public static GoTween to( object target, float duration, GoTweenConfig config )
	{
		var tween = new GoTween( target, duration, config );
		addTween( tween );
		return tween;
	}


	/// <summary>Runs the tween from the next frame on, unless it runs already or was destroyed.</summary>
	public static void addTween( AbstractGoTween tween )
	{
		if( tween.state == GoTweenState.Destroyed || _tweens.Contains( tween ) )
			return;

		if( _instance == null )
		{
			var driver = new GameObject( "GoKit" );
			DontDestroyOnLoad( driver );
			_instance = driver.AddComponent<Go>();
		}

		_tweens.Add( tween );
	}


	/// <summary>Stops running the tween, leaving its target where it is; returns whether it was running.</summary>
	public static bool removeTween( AbstractGoTween tween )
	{
		return _tweens.Remove( tween );
	}


	void Update()
	{
		float deltaTime = Time.deltaTime;

		// handlers may add and remove tweens, so walk a copy
		foreach( var tween in _tweens.ToArray() )
		{
			if( !_tweens.Contains( tween ) )
				continue;

			if( tween.update( deltaTime ) )
			{
				_tweens.Remove( tween );
				if( tween.state == GoTweenState.Complete )
					tween.destroy();
			}
		}
	}
}
