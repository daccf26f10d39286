// Stand-in for the GoKit tween library: a path through or along a list of nodes, walked at even speed.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Two nodes make a straight line, three a quadratic and four a cubic Bezier curve (the inner
/// nodes are control points); five or more make a Catmull-Rom curve through every node. A point
/// on the path is found by distance along it, so a tween moves along it at even speed.
/// </summary>
public class GoSpline
{
	const int SamplesPerSegment = 20;

	readonly List<Vector3> _nodes;
	float[] _distances;
	float _length;


	public GoSpline( Vector3[] nodes )
	{
		_nodes = new List<Vector3>( nodes );
	}


	/// <summary>Reads the nodes from the resource of that name: three little-endian floats (x, y, z) a node.</summary>
	public GoSpline( string pathAssetName )
	{
		byte[] bytes = ( (TextAsset)Resources.Load( pathAssetName ) ).bytes;
		_nodes = new List<Vector3>();
		for( int i = 0; i + 12 <= bytes.Length; i += 12 )
			_nodes.Add( new Vector3( BitConverter.ToSingle( bytes, i ), BitConverter.ToSingle( bytes, i + 4 ), BitConverter.ToSingle( bytes, i + 8 ) ) );
	}


	/// <summary>The point at this fraction (0 to 1) of the path's length.</summary>
	public Vector3 getPointOnPath( float t )
	{
		if( _distances == null )
			buildPath();

		if( t <= 0f || _length <= 0f )
			return pointAt( 0f );
		if( t >= 1f )
			return pointAt( 1f );

		// find the sample span holding the distance, then the curve parameter inside it
		float distance = t * _length;
		int high = Array.BinarySearch( _distances, distance );
		if( high >= 0 )
			return pointAt( (float)high / ( _distances.Length - 1 ) );

		high = ~high;
		int low = high - 1;
		float span = _distances[high] - _distances[low];
		float fraction = span > 0f ? ( distance - _distances[low] ) / span : 0f;
		return pointAt( ( low + fraction ) / ( _distances.Length - 1 ) );
	}


	/// <summary>Measures the curve: the distance from its start at evenly spaced curve parameters.</summary>
	void buildPath()
	{
		int samples = Math.Max( _nodes.Count - 1, 1 ) * SamplesPerSegment;
		_distances = new float[samples + 1];
		Vector3 previous = pointAt( 0f );
		for( int i = 1; i <= samples; i++ )
		{
			Vector3 point = pointAt( (float)i / samples );
			_distances[i] = _distances[i - 1] + Vector3.Distance( previous, point );
			previous = point;
		}
		_length = _distances[samples];
	}


	/// <summary>The point on the curve at parameter u (0 to 1); the parameter does not move at even speed.</summary>
	Vector3 pointAt( float u )
	{
		int count = _nodes.Count;
		if( count == 1 )
			return _nodes[0];

		float v = 1f - u;
		switch( count )
		{
			case 2:
				return _nodes[0] * v + _nodes[1] * u;
			case 3:
				return _nodes[0] * ( v * v ) + _nodes[1] * ( 2f * v * u ) + _nodes[2] * ( u * u );
			case 4:
				return _nodes[0] * ( v * v * v ) + _nodes[1] * ( 3f * v * v * u ) + _nodes[2] * ( 3f * v * u * u ) + _nodes[3] * ( u * u * u );
		}

		int segment = Math.Min( (int)( u * ( count - 1 ) ), count - 2 );
		float s = u * ( count - 1 ) - segment;
		Vector3 p0 = _nodes[Math.Max( segment - 1, 0 )];
		Vector3 p1 = _nodes[segment];
		Vector3 p2 = _nodes[segment + 1];
		Vector3 p3 = _nodes[Math.Min( segment + 2, count - 1 )];

		return ( p1 * 2f
			+ ( p2 - p0 ) * s
			+ ( p0 * 2f - p1 * 5f + p2 * 4f - p3 ) * ( s * s )
			+ ( p1 * 3f - p0 - p2 * 3f + p3 ) * ( s * s * s ) ) * 0.5f;
	}
}
