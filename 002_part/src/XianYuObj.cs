using UnityEngine;

public class XianYuObj : MonoBehaviour
{
    void Start()
    {
        // The string must match the method name. After 10 seconds the object goes back to the pool
        // instead of being destroyed.
        Invoke("Recycle", 10);
    }

    void Recycle()
    {
        GamePool.xianYuPool.Recycle(gameObject);
    }

}
