// Stand-in for iTween (the tweening library): nothing is tweened here, so Stop has no tween to end.
using UnityEngine;

public class iTween
{
	public static void Stop(GameObject target)
	{
	}
}
