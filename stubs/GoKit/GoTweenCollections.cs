// Stand-in for the GoKit tween library: tweens played together as one, in a chain or a flow.
using System.Collections.Generic;

public class GoTweenCollectionConfig
{
	public int iterations = 1;
	public GoLoopType loopType = GoLoopType.RestartFromBeginning;

	/// <summary>Runs the whole collection this many times (-1: until destroyed), each after the first as loopType says.</summary>
	public GoTweenCollectionConfig setIterations( int iterations, GoLoopType loopType = GoLoopType.RestartFromBeginning )
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}
}


/// <summary>
/// Tweens, each starting at its own time within the collection. The collection's time drives
/// theirs: a tween before its start is left alone until it has begun, one past its end stays at
/// its end. Its duration runs to the end of the last tween.
/// </summary>
public abstract class AbstractGoTweenCollection : AbstractGoTween
{
	class Item
	{
		public float startTime;
		public AbstractGoTween tween;
	}

	readonly List<Item> _items = new List<Item>();
	float _lastTime;


	protected AbstractGoTweenCollection( GoTweenCollectionConfig config )
	{
		iterations = config.iterations;
		loopType = config.loopType;
	}


	/// <summary>Adds a tween that starts startTime seconds into the collection, after those that start earlier or at the same time.</summary>
	protected void add( float startTime, AbstractGoTween tween )
	{
		int index = _items.Count;
		while( index > 0 && _items[index - 1].startTime > startTime )
			index--;

		_items.Insert( index, new Item { startTime = startTime, tween = tween } );

		if( startTime + tween.totalDuration > duration )
			duration = startTime + tween.totalDuration;
	}


	protected override void onBegin()
	{
	}


	protected override void updateToTime( float timeInIteration )
	{
		// going forward the later tweens are set last, going back the earlier ones, so that a target
		// shared by several tweens ends where the latest of them puts it
		bool forward = timeInIteration >= _lastTime;
		_lastTime = timeInIteration;

		for( int i = 0; i < _items.Count; i++ )
		{
			Item item = _items[forward ? i : _items.Count - 1 - i];
			float time = timeInIteration - item.startTime;
			if( time > item.tween.totalDuration )
				time = item.tween.totalDuration;

			if( time < 0f )
			{
				if( !item.tween.hasBegun )
					continue;
				time = 0f;
			}

			if( item.tween.hasBegun && time == item.tween.totalElapsedTime )
				continue;

			item.tween.goTo( time );
		}
	}
}


/// <summary>Tweens played one after another.</summary>
public class GoTweenChain : AbstractGoTweenCollection
{
	public GoTweenChain( GoTweenCollectionConfig config ) : base( config )
	{
	}

	/// <summary>Adds a tween that starts when everything added before it has ended.</summary>
	public GoTweenChain append( AbstractGoTween tween )
	{
		add( duration, tween );
		return this;
	}
}


/// <summary>Tweens played each from its own start time, overlapping as those times say.</summary>
public class GoTweenFlow : AbstractGoTweenCollection
{
	public GoTweenFlow( GoTweenCollectionConfig config ) : base( config )
	{
	}

	public GoTweenFlow insert( float startTime, AbstractGoTween tween )
	{
		add( startTime, tween );
		return this;
	}
}
