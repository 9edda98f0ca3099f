/*
 * Sets this object's scale once on Awake: wide screens above a 1.65 aspect (1920x1080 is about
 * 1.78) keep defaultSize, and narrower ones such as 4:3 (1.33) use padSize.
 */
using UnityEngine;

public class PADSizeControl : MonoBehaviour {

    [SerializeField]
    Vector3 defaultSize = new Vector3(1, 1, 1);

    [SerializeField]
    Vector3 padSize = new Vector3(0.8f, 0.8f, 0.8f);

    void Awake() {

        if ((float)Screen.currentResolution.width / Screen.currentResolution.height > 1.65f)
        {
            transform.localScale = defaultSize;
        }
        else
        {
            transform.localScale = padSize;
        }


    }

}
