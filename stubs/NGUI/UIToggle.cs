// Stand-in for NGUI's UIToggle: a checked state that starts as the scene sets it and flips on a click; changing it
// executes onChange with UIToggle.current set (Start sets the starting state that way too).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public bool startsActive;
    [SerializeField] private bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (mIsActive == value)
            {
                return;
            }
            mIsActive = value;
            UIToggle previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    private void Start()
    {
        mIsActive = !startsActive;
        value = startsActive;
    }

    private void OnClick()
    {
        value = !value;
    }
}
