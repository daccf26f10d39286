// Stand-in for the GoKit tween library: the enums its callers pass and read.

/// <summary>The easing curves a tween can run on; Linear is the default.</summary>
public enum GoEaseType
{
	Linear,
	SineIn,
	QuadIn
}

/// <summary>How an iteration after the first runs: from the start again, or back the way it came.</summary>
public enum GoLoopType
{
	RestartFromBeginning,
	PingPong
}

/// <summary>Where an object following a path faces.</summary>
public enum GoLookAtType
{
	None,
	/// <summary>Along the path, toward where it is heading.</summary>
	Forward,
	/// <summary>At the look target, every frame.</summary>
	TargetTransform,
	/// <summary>At the look target as seen from the path's start, kept for the whole path.</summary>
	TargetInitalRotation
}

/// <summary>What a shake moves.</summary>
public enum GoShakeType
{
	Eulers
}

public enum GoTweenState
{
	Running,
	Paused,
	Complete,
	Destroyed
}
