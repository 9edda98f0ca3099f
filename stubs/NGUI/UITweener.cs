// Stand-in for NGUI's UITweener: playing sets the tween's end value at once (no animation) and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    private bool forward = true;

    public void Play()
    {
        Play(true);
    }

    public void Play(bool forward)
    {
        this.forward = forward;
        SetValue(forward);
        EventDelegate.Execute(onFinished);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void ResetToBeginning()
    {
        SetValue(!forward);
    }

    // Sets the target to the tween's "to" value (atEnd) or its "from" value.
    protected abstract void SetValue(bool atEnd);
}
