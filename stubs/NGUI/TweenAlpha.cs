// Stand-in for NGUI's TweenAlpha: sets the alpha of the widget or panel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void SetValue(bool atEnd)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null)
        {
            rect.alpha = atEnd ? to : from;
        }
    }
}
