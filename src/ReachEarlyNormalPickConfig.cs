/*
 * Declares an empty ScriptableObject type with no fields or behavior.
 */
using System;
using UnityEngine;
using UnityEngine.UI;



[Serializable]public class ReachEarlyNormalPickConfig : ScriptableObject {

}
