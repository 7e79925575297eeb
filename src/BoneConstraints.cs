/*
 * Serializable holder for a bone transform, an axis and a min and max value.
 */
using System;
using UnityEngine;

[Serializable]
public class BoneConstraints
{
    private Transform bone;

    private Vector3 axis;

    private float minValue;

    private float maxValue;
}
