/*
 * Forces a full garbage collection every ten seconds, the first one ten seconds after Start.
 */
using UnityEngine;

public class GCCollect : MonoBehaviour
{
    void Start()
    {
        InvokeRepeating("GC", 10f, 10f);
    }

    void GC()
    {
        System.GC.Collect();
    }
}
