// Stand-in for the GoKit tween library: one thing a tween moves on its target.

public abstract class AbstractTweenProperty
{
	/// <summary>A fresh copy for one tween, so that tweens sharing a config keep their own start values.</summary>
	internal AbstractTweenProperty copy()
	{
		return (AbstractTweenProperty)MemberwiseClone();
	}

	/// <summary>Takes the target and reads its start values, as the tween begins.</summary>
	internal abstract void prepare( object target );

	/// <summary>Sets the target to the eased progress (0 at the start value, 1 at the end value).</summary>
	internal abstract void tick( float easedProgress );
}
