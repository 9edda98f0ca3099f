using UnityEngine;

public class DebugDouble : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // A double literal; Debug.Log prints its ToString form, 6.2E+25.
        Debug.Log(6.2e+25);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
