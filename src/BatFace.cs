using UnityEngine;

/// <summary>
/// The bat's face. botEdge is the bottom edge of the blade, which must be past the crease for the
/// batsman to be in his ground. The batsman on strike publishes his bat as BatFace.bf.
/// </summary>
public class BatFace : MonoBehaviour
{
	public static BatFace bf;

	public Transform botEdge;
}
