/*
 * Once a second, after a one-second delay, logs the names of all active objects that carry the
 * inspector-set tag, between dashed separator lines.
 */
using UnityEngine;

public class DebugTargetTag : MonoBehaviour
{

    public string tag;
    // Use this for initialization
    void Start()
    {
        InvokeRepeating("DebugTagGameObjectName", 1, 1);
    }

    void DebugTagGameObjectName()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag(tag);
        Debug.Log("------");
        for (int i = 0; i < objs.Length; i++)
        {
            Debug.Log(objs[i].name);
        }
        Debug.Log("------");
    }
}
