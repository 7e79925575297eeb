/*
 * Declares an empty plain class with no fields or methods.
 */
using UnityEngine;
using UnityEngine.Networking;

public class CachedWebRequestDecorator {
}
