/*
 * Serializable data holders that describe a ball's flight. A shared Trajectory record has
 * parabolic and straight variants, and a separate record describes one leg between bounces. Each
 * constructor fills every field except isSwing on Straight and derives a unit direction from the
 * start and end points.
 */
using System;
using UnityEngine;

[Serializable]
public class Trajectory
{
    public Vector3 beginPos;
    public Vector3 endPosition;
    public float duration;
    public float beginVelocity;
    public float verticalVelocity;
    public bool isSwing;
    public Vector3 direction;
}


[Serializable]
public class Parabola : Trajectory
{
    public Parabola(Vector3 beginPosition, Vector3 endPosition, float duration, float beginVelocity, float verticalVelocity)
    {
        beginPos = beginPosition;
        this.endPosition = endPosition;
        this.duration = duration;
        this.beginVelocity = beginVelocity;
        this.verticalVelocity = verticalVelocity;
        this.isSwing = false;
        // Direction comes from the start-to-end vector after setY(0) and is then normalized;
        // Straight instead keeps the full 3D direction.
        this.direction = (endPosition - beginPos).setY(0).normalized;
    }
}


[Serializable]
public class Straight : Trajectory
{
    public Straight(Vector3 beginPosition, Vector3 endPosition, float duration, float beginVelocity)
    {
        beginPos = beginPosition;
        this.endPosition = endPosition;
        this.duration = duration;
        this.beginVelocity = beginVelocity;
        this.direction = (endPosition - beginPos).normalized;
        // A straight path has no vertical velocity; isSwing keeps its default of false.
        this.verticalVelocity = 0;
    }
}




[Serializable]
public class BounceInfo
{
    public int bounceNumber;
    public Vector3 bounceAt;
    public Vector3 nextBounceAt;
    public float duration;
    public float velocity;
    public float verticalVelocity;
    public Vector3 direction;

    public BounceInfo(int bounceNumber, Vector3 bounceAt, Vector3 nextBounceAt, float duration, float velocity, float verticalVelocity)
    {
        this.bounceNumber = bounceNumber;
        this.bounceAt = bounceAt;
        this.nextBounceAt = nextBounceAt;
        this.duration = duration;
        this.velocity = velocity;
        this.verticalVelocity = verticalVelocity;
        // Points from this bounce to the next one; identical points give Unity's zero vector from
        // normalized.
        this.direction = (nextBounceAt - bounceAt).normalized;
    }
}
