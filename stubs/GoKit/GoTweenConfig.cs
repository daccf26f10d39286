// Stand-in for the GoKit tween library: a tween's settings, built up by chained calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
	/// <summary>What the tween moves; each tween made from this config takes its own copies.</summary>
	public List<AbstractTweenProperty> tweenProperties = new List<AbstractTweenProperty>();

	public int iterations = 1;
	public GoLoopType loopType = GoLoopType.RestartFromBeginning;
	public GoEaseType easeType = GoEaseType.Linear;
	public Action<AbstractGoTween> onCompleteHandler;


	/// <summary>Moves a Transform's world position to endValue, or by endValue when relative.</summary>
	public GoTweenConfig position( Vector3 endValue, bool isRelative = false )
	{
		tweenProperties.Add( new PositionTweenProperty( endValue, isRelative, false ) );
		return this;
	}


	/// <summary>Moves a Transform's local position to endValue, or by endValue when relative.</summary>
	public GoTweenConfig localPosition( Vector3 endValue, bool isRelative = false )
	{
		tweenProperties.Add( new PositionTweenProperty( endValue, isRelative, true ) );
		return this;
	}


	/// <summary>Scales a Transform to endValue, or by adding endValue when relative.</summary>
	public GoTweenConfig scale( Vector3 endValue, bool isRelative = false )
	{
		tweenProperties.Add( new ScaleTweenProperty( endValue, isRelative ) );
		return this;
	}


	/// <summary>Turns a Transform's euler angles to endValue degree by degree, so 360 is a full turn.</summary>
	public GoTweenConfig eulerAngles( Vector3 endValue, bool isRelative = false )
	{
		tweenProperties.Add( new EulerAnglesTweenProperty( endValue, isRelative ) );
		return this;
	}


	/// <summary>Moves a Transform along a spline at even speed.</summary>
	public GoTweenConfig positionPath( GoSpline path, bool isRelative = false, GoLookAtType lookAtType = GoLookAtType.None, Transform lookTarget = null )
	{
		tweenProperties.Add( new PositionPathTweenProperty( path, isRelative, false, lookAtType, lookTarget ) );
		return this;
	}


	/// <summary>Fades the colour property of a Transform's renderer material to endValue.</summary>
	public GoTweenConfig materialColor( Color endValue, string colorName = "_Color" )
	{
		tweenProperties.Add( new MaterialColorTweenProperty( endValue, colorName ) );
		return this;
	}


	/// <summary>Moves the float field or property of that name on any target.</summary>
	public GoTweenConfig floatProp( string propertyName, float endValue, bool isRelative = false )
	{
		tweenProperties.Add( new FloatTweenProperty( propertyName, endValue, isRelative ) );
		return this;
	}


	/// <summary>
	/// Shakes a Transform by up to shakeMagnitude, less and less until it is back where it began at
	/// the end; a new offset is drawn every frameMod frames.
	/// </summary>
	public GoTweenConfig shake( Vector3 shakeMagnitude, GoShakeType shakeType, int frameMod = 1, bool useLocalProperties = false )
	{
		tweenProperties.Add( new ShakeTweenProperty( shakeMagnitude, shakeType, frameMod, useLocalProperties ) );
		return this;
	}


	public GoTweenConfig setEaseType( GoEaseType easeType )
	{
		this.easeType = easeType;
		return this;
	}


	/// <summary>Runs the tween this many times (-1: until destroyed), each after the first as loopType says.</summary>
	public GoTweenConfig setIterations( int iterations, GoLoopType loopType = GoLoopType.RestartFromBeginning )
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}


	public GoTweenConfig onComplete( Action<AbstractGoTween> onComplete )
	{
		onCompleteHandler = onComplete;
		return this;
	}
}
