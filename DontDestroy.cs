using UnityEngine;

public class DontDestroy : MonoBehaviour
{

    /*------------------------------------------不毀滅的物件腳本，掛在 物件掛腳本------------------------------------------*/
    // Use this for initialization
    void Start()
    {
        // Only a root GameObject is kept across scene loads; a child is not.
        DontDestroyOnLoad(this.gameObject);
    }
}
