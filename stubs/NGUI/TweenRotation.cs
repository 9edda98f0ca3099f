// Stand-in for NGUI's TweenRotation: sets its object's local rotation from Euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void SetValue(bool atEnd)
    {
        transform.localRotation = Quaternion.Euler(atEnd ? to : from);
    }
}
