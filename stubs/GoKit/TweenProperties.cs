// Stand-in for the GoKit tween library: the properties GoTweenConfig's builders add.
using System;
using System.Reflection;
using UnityEngine;

public class PositionTweenProperty : AbstractTweenProperty
{
	readonly Vector3 _endValue;
	readonly bool _isRelative;
	readonly bool _useLocalPosition;
	Transform _target;
	Vector3 _start;
	Vector3 _end;

	public PositionTweenProperty( Vector3 endValue, bool isRelative, bool useLocalPosition )
	{
		_endValue = endValue;
		_isRelative = isRelative;
		_useLocalPosition = useLocalPosition;
	}

	internal override void prepare( object target )
	{
		_target = (Transform)target;
		_start = _useLocalPosition ? _target.localPosition : _target.position;
		_end = _isRelative ? _start + _endValue : _endValue;
	}

	internal override void tick( float easedProgress )
	{
		Vector3 value = _start + ( _end - _start ) * easedProgress;
		if( _useLocalPosition )
			_target.localPosition = value;
		else
			_target.position = value;
	}
}


public class ScaleTweenProperty : AbstractTweenProperty
{
	readonly Vector3 _endValue;
	readonly bool _isRelative;
	Transform _target;
	Vector3 _start;
	Vector3 _end;

	public ScaleTweenProperty( Vector3 endValue, bool isRelative )
	{
		_endValue = endValue;
		_isRelative = isRelative;
	}

	internal override void prepare( object target )
	{
		_target = (Transform)target;
		_start = _target.localScale;
		_end = _isRelative ? _start + _endValue : _endValue;
	}

	internal override void tick( float easedProgress )
	{
		_target.localScale = _start + ( _end - _start ) * easedProgress;
	}
}


public class EulerAnglesTweenProperty : AbstractTweenProperty
{
	readonly Vector3 _endValue;
	readonly bool _isRelative;
	Transform _target;
	Vector3 _start;
	Vector3 _end;

	public EulerAnglesTweenProperty( Vector3 endValue, bool isRelative )
	{
		_endValue = endValue;
		_isRelative = isRelative;
	}

	internal override void prepare( object target )
	{
		_target = (Transform)target;
		_start = _target.eulerAngles;
		_end = _isRelative ? _start + _endValue : _endValue;
	}

	internal override void tick( float easedProgress )
	{
		_target.eulerAngles = _start + ( _end - _start ) * easedProgress;
	}
}


public class MaterialColorTweenProperty : AbstractTweenProperty
{
	readonly Color _endValue;
	readonly string _colorName;
	Material _material;
	Color _start;

	public MaterialColorTweenProperty( Color endValue, string colorName )
	{
		_endValue = endValue;
		_colorName = colorName;
	}

	internal override void prepare( object target )
	{
		_material = ( (Transform)target ).renderer.material;
		_start = _material.GetColor( _colorName );
	}

	internal override void tick( float easedProgress )
	{
		_material.SetColor( _colorName, new Color(
			_start.r + ( _endValue.r - _start.r ) * easedProgress,
			_start.g + ( _endValue.g - _start.g ) * easedProgress,
			_start.b + ( _endValue.b - _start.b ) * easedProgress,
			_start.a + ( _endValue.a - _start.a ) * easedProgress ) );
	}
}


/// <summary>A float field or property of any object, found by name.</summary>
public class FloatTweenProperty : AbstractTweenProperty
{
	const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	readonly string _propertyName;
	readonly float _endValue;
	readonly bool _isRelative;
	object _target;
	PropertyInfo _property;
	FieldInfo _field;
	float _start;
	float _end;

	public FloatTweenProperty( string propertyName, float endValue, bool isRelative )
	{
		_propertyName = propertyName;
		_endValue = endValue;
		_isRelative = isRelative;
	}

	internal override void prepare( object target )
	{
		_target = target;
		_property = target.GetType().GetProperty( _propertyName, Flags );
		if( _property == null )
		{
			_field = target.GetType().GetField( _propertyName, Flags );
			if( _field == null )
				throw new MissingMemberException( target.GetType().Name, _propertyName );
		}

		_start = Convert.ToSingle( _property != null ? _property.GetValue( target ) : _field.GetValue( target ) );
		_end = _isRelative ? _start + _endValue : _endValue;
	}

	internal override void tick( float easedProgress )
	{
		float value = _start + ( _end - _start ) * easedProgress;
		if( _property != null )
			_property.SetValue( _target, value );
		else
			_field.SetValue( _target, value );
	}
}


/// <summary>
/// Shakes a Transform's rotation by random angles of up to the magnitude, fading out over the tween;
/// the rotation is back where it began at the end.
/// </summary>
public class ShakeTweenProperty : AbstractTweenProperty
{
	readonly Vector3 _shakeMagnitude;
	readonly int _frameMod;
	readonly bool _useLocalProperties;
	Transform _target;
	Quaternion _start;
	int _frame;

	/// <summary>
	/// The shakeType argument is ignored and only rotation is shaken, unlike GoKit, whose
	/// GoShakeType flags can also shake position and scale.
	/// </summary>
	public ShakeTweenProperty( Vector3 shakeMagnitude, GoShakeType shakeType, int frameMod, bool useLocalProperties )
	{
		// Eulers is the only kind of shake.
		_shakeMagnitude = shakeMagnitude;
		_frameMod = frameMod < 1 ? 1 : frameMod;
		_useLocalProperties = useLocalProperties;
	}

	internal override void prepare( object target )
	{
		_target = (Transform)target;
		_start = _useLocalProperties ? _target.localRotation : _target.rotation;
		_frame = 0;
	}

	internal override void tick( float easedProgress )
	{
		Quaternion value = _start;
		if( easedProgress < 1f )
		{
			if( _frame++ % _frameMod != 0 )
				return;

			float strength = 1f - easedProgress;
			value = _start * Quaternion.Euler(
				UnityEngine.Random.Range( -_shakeMagnitude.x, _shakeMagnitude.x ) * strength,
				UnityEngine.Random.Range( -_shakeMagnitude.y, _shakeMagnitude.y ) * strength,
				UnityEngine.Random.Range( -_shakeMagnitude.z, _shakeMagnitude.z ) * strength );
		}

		if( _useLocalProperties )
			_target.localRotation = value;
		else
			_target.rotation = value;
	}
}
