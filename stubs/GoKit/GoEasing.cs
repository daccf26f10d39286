// Stand-in for the GoKit tween library: the easing curves.
using UnityEngine;

public static class GoEasing
{
	/// <summary>Maps the linear progress t (0 to 1) onto the curve of the ease type.</summary>
	public static float ease( GoEaseType easeType, float t )
	{
		switch( easeType )
		{
			case GoEaseType.SineIn:
				return 1f - Mathf.Cos( t * Mathf.PI * 0.5f );
			case GoEaseType.QuadIn:
				return t * t;
			default:
				return t;
		}
	}
}
