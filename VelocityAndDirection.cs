/*
 * Serializable pair of a speed value and the direction it applies along.
 */
using UnityEngine;

[System.Serializable]
public struct VelocityAndDirection
{
    public float velocity;
    public Vector3 direction;

    public VelocityAndDirection(float _velocity, Vector3 _direction)
    {
        velocity = _velocity;
        direction = _direction;
    }
}
