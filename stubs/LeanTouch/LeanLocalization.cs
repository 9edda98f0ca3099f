// Stand-in for Lean Localization (Lean.Localization): the scripts only import the namespace and call nothing in it.
using UnityEngine;

namespace Lean.Localization
{
    public class LeanLocalization : MonoBehaviour
    {
    }
}
