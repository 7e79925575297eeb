/*
 * Empty component marked obsolete; it adds no fields or behaviour.
 */
using UnityEngine;

[System.Obsolete()]
public class RunnerCamVisibility : MonoBehaviour
{
    
}
