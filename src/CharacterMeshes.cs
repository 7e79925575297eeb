/*
 * Empty serializable MonoBehaviour; it declares no fields, methods or behaviour.
 */
using UnityEngine;
using UnityEngine.Rendering;

[System.Serializable]
public class CharacterMeshes : MonoBehaviour
{


}
