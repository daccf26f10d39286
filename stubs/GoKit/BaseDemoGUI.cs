// Stand-in for the GoKit tween library: the base of its demo scripts, which play the tween they build.
using UnityEngine;

/// <summary>A demo builds its tween into _tween in its Start; the base sees that it runs.</summary>
public class BaseDemoGUI : MonoBehaviour
{
	protected AbstractGoTween _tween;


	protected void Update()
	{
		// a tween made by Go.to runs already; a chain or flow is handed to Go here
		if( _tween != null )
			Go.addTween( _tween );
	}
}
