// Stand-in for NGUI's TweenScale: sets its object's local scale.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void SetValue(bool atEnd)
    {
        transform.localScale = atEnd ? to : from;
    }
}
