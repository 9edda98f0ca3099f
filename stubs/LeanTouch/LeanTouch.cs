// Stand-in for Lean Touch (Lean.Touch): the scripts only import the namespace and call nothing in it.
using UnityEngine;

namespace Lean.Touch
{
    public class LeanTouch : MonoBehaviour
    {
    }
}
