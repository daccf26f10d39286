// Stand-in for the GoKit tween library: what tweens and tween collections share (time, iterations, loops, state, completion).
using System;

public abstract class AbstractGoTween
{
	public GoTweenState state { get; protected set; }

	/// <summary>Length of one iteration in seconds.</summary>
	public float duration { get; protected set; }

	/// <summary>Number of iterations; -1 repeats until the tween is destroyed.</summary>
	public int iterations { get; protected set; }

	public GoLoopType loopType { get; protected set; }

	/// <summary>Time since the tween began, over all iterations.</summary>
	public float totalElapsedTime { get; protected set; }

	/// <summary>Length of all iterations together; negative for an endless tween.</summary>
	public float totalDuration
	{
		get { return iterations < 0 ? -1f : duration * iterations; }
	}

	protected Action<AbstractGoTween> _onComplete;

	bool _didBegin;

	/// <summary>Whether the tween has taken a time yet (and read its start values).</summary>
	internal bool hasBegun
	{
		get { return _didBegin; }
	}


	protected AbstractGoTween()
	{
		state = GoTweenState.Running;
		iterations = 1;
	}


	public void setOnCompleteHandler( Action<AbstractGoTween> onComplete )
	{
		_onComplete = onComplete;
	}


	/// <summary>Stops the tween where it is until it is played again.</summary>
	public void pause()
	{
		if( state == GoTweenState.Running )
			state = GoTweenState.Paused;
	}


	/// <summary>Runs a paused tween on from where it stopped.</summary>
	public void play()
	{
		if( state == GoTweenState.Paused )
			state = GoTweenState.Running;
	}


	/// <summary>
	/// Jumps to the end of the last iteration, leaving the targets there, and fires the completion
	/// handler. An endless tween has no end and is left as it is.
	/// </summary>
	public void complete()
	{
		if( iterations < 0 || state == GoTweenState.Complete || state == GoTweenState.Destroyed )
			return;

		goTo( totalDuration );
	}


	/// <summary>Stops the tween for good and drops it from Go.</summary>
	public void destroy()
	{
		Go.removeTween( this );
		state = GoTweenState.Destroyed;
	}


	/// <summary>Advances by deltaTime on a frame; returns true once the last iteration has ended.</summary>
	internal bool update( float deltaTime )
	{
		if( state != GoTweenState.Running )
			return state == GoTweenState.Complete;

		float time = totalElapsedTime + deltaTime;
		if( iterations >= 0 && time > totalDuration )
			time = totalDuration;

		goTo( time );
		return state == GoTweenState.Complete;
	}


	/// <summary>
	/// Puts the tween at the given time since it began: the iteration and the time within it follow
	/// from the duration, odd iterations of a ping-pong run backwards, and reaching the end of the
	/// last iteration completes the tween.
	/// </summary>
	internal void goTo( float time )
	{
		if( state == GoTweenState.Destroyed )
			return;

		if( time < 0f )
			time = 0f;

		if( !_didBegin )
		{
			_didBegin = true;
			onBegin();
		}

		bool atEnd = iterations >= 0 && time >= totalDuration;
		float timeInIteration;
		int iteration;
		if( atEnd )
		{
			iteration = Math.Max( iterations - 1, 0 );
			timeInIteration = duration;
		}
		else if( duration > 0f )
		{
			iteration = (int)Math.Floor( time / duration );
			timeInIteration = time - iteration * duration;
		}
		else
		{
			iteration = 0;
			timeInIteration = 0f;
		}

		if( loopType == GoLoopType.PingPong && iteration % 2 == 1 )
			timeInIteration = duration - timeInIteration;

		totalElapsedTime = time;
		updateToTime( timeInIteration );

		if( atEnd )
		{
			if( state != GoTweenState.Complete )
			{
				state = GoTweenState.Complete;
				if( _onComplete != null )
					_onComplete( this );
			}
		}
		else if( state == GoTweenState.Complete )
		{
			state = GoTweenState.Running;
		}
	}


	/// <summary>Called once, when the tween first takes a time: it reads its start values here.</summary>
	protected abstract void onBegin();

	/// <summary>Sets the targets to where they are at this time within an iteration (0 to duration).</summary>
	protected abstract void updateToTime( float timeInIteration );
}
