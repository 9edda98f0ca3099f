// Stand-in for NGUI's TweenPosition: sets its object's local position.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void SetValue(bool atEnd)
    {
        transform.localPosition = atEnd ? to : from;
    }
}
