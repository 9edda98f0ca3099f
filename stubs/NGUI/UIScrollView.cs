// Stand-in for NGUI's UIScrollView: nothing scrolls, ResetPosition does nothing.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
    }
}
