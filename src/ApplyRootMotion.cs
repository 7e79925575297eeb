using UnityEngine;

/// <summary>
/// Marks a player whose animation moves him (the roles that turn root motion on enable it);
/// nothing is animated here.
/// </summary>
public class ApplyRootMotion : MonoBehaviour
{
}
