// Stand-in for the GoKit tween library: one tween, moving the properties of one target along an eased curve.
using System.Collections.Generic;

public class GoTween : AbstractGoTween
{
	public object target { get; private set; }

	public GoEaseType easeType { get; private set; }

	readonly List<AbstractTweenProperty> _properties = new List<AbstractTweenProperty>();


	/// <summary>
	/// A tween of target over duration seconds per iteration, as the config says. Each tween takes
	/// its own copy of the config's properties, so one config can serve many tweens at once. It
	/// runs once Go is given it (Go.to does that).
	/// </summary>
	public GoTween( object target, float duration, GoTweenConfig config )
	{
		this.target = target;
		this.duration = duration;
		iterations = config.iterations;
		loopType = config.loopType;
		easeType = config.easeType;
		_onComplete = config.onCompleteHandler;

		foreach( var property in config.tweenProperties )
			_properties.Add( property.copy() );
	}


	protected override void onBegin()
	{
		foreach( var property in _properties )
			property.prepare( target );
	}


	protected override void updateToTime( float timeInIteration )
	{
		float progress = duration > 0f ? timeInIteration / duration : 1f;
		float eased = GoEasing.ease( easeType, progress );

		foreach( var property in _properties )
			property.tick( eased );
	}
}
