// Stand-in for the GoKit tween library: moving a Transform along a GoSpline, facing as the look-at type says.
using UnityEngine;

public class PositionPathTweenProperty : AbstractTweenProperty
{
	/// <summary>How far ahead along the path (a fraction of its length) a Forward look aims.</summary>
	const float LookAhead = 0.01f;

	readonly GoSpline _path;
	readonly bool _isRelative;
	readonly bool _useLocalPosition;
	readonly GoLookAtType _lookAtType;
	readonly Transform _lookTarget;
	Transform _target;
	Vector3 _start;
	Quaternion _initialRotation;


	/// <summary>
	/// A relative path is offset by where the target stands when the tween begins; a local one
	/// moves localPosition instead of position.
	/// </summary>
	public PositionPathTweenProperty( GoSpline path, bool isRelative = false, bool useLocalPosition = false, GoLookAtType lookAtType = GoLookAtType.None, Transform lookTarget = null )
	{
		_path = path;
		_isRelative = isRelative;
		_useLocalPosition = useLocalPosition;
		_lookAtType = lookAtType;
		_lookTarget = lookTarget;
	}


	internal override void prepare( object target )
	{
		_target = (Transform)target;
		_start = _useLocalPosition ? _target.localPosition : _target.position;

		if( _lookAtType == GoLookAtType.TargetInitalRotation )
		{
			setPosition( pointAt( 0f ) );
			_target.LookAt( _lookTarget.position );
			_initialRotation = _target.rotation;
		}
	}


	internal override void tick( float easedProgress )
	{
		setPosition( pointAt( easedProgress ) );

		switch( _lookAtType )
		{
			case GoLookAtType.Forward:
				// near the end the heading is taken from just behind, looking past the current point
				Vector3 here = _target.position;
				Vector3 ahead;
				if( easedProgress + LookAhead <= 1f )
				{
					ahead = worldPoint( pointAt( easedProgress + LookAhead ) );
				}
				else
				{
					Vector3 behind = worldPoint( pointAt( easedProgress - LookAhead ) );
					ahead = here + ( here - behind );
				}
				if( ahead != here )
					_target.LookAt( ahead );
				break;
			case GoLookAtType.TargetTransform:
				_target.LookAt( _lookTarget.position );
				break;
			case GoLookAtType.TargetInitalRotation:
				_target.rotation = _initialRotation;
				break;
		}
	}


	Vector3 pointAt( float t )
	{
		Vector3 point = _path.getPointOnPath( t );
		return _isRelative ? _start + point : point;
	}


	void setPosition( Vector3 point )
	{
		if( _useLocalPosition )
			_target.localPosition = point;
		else
			_target.position = point;
	}


	/// <summary>A path point in world space: a local one is taken through the target's parent.</summary>
	Vector3 worldPoint( Vector3 point )
	{
		if( !_useLocalPosition || _target.parent == null )
			return point;

		return _target.parent.TransformPoint( point );
	}
}
