/*
 * Only holds a label reference and a counter; nothing runs here.
 */
using UnityEngine;

using Lean.Touch;

public class DebugChat : MonoBehaviour
{
    public UILabel uilabel;
    int times;
}
