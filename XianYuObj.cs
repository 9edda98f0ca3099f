using UnityEngine;

public class XianYuObj : MonoBehaviour
{
    void OnEnable()
    {
        // The string must match the method name. After 10 seconds the object goes back to the pool
        // instead of being destroyed.
        Invoke("Recycle", 10);
    }

    void OnDisable()
    {
        // The pool fills itself with objects that are made active and put away at once; dropping
        // the pending return keeps such an object from being stored in the pool twice.
        CancelInvoke("Recycle");
    }

    void Recycle()
    {
        GamePool.xianYuPool.Recycle(gameObject);
    }

}
