/*
 * Puts this object at defaultPosition when the screen's width-to-height ratio is above 1.35
 * (1920×1080 gives 1.78), and otherwise at position (1024×768 gives 1.33).
 */
using UnityEngine;

public class WhenIphoneX : MonoBehaviour
{
    [SerializeField]
    private Vector3 defaultPosition;//一般機種位置
    [SerializeField]
    private Vector3 position;//Iphone X位置

    private void Awake()
    {
        if ((float)Screen.currentResolution.width / (float)Screen.currentResolution.height > 1.35f)
        {
            transform.localPosition = defaultPosition;
        }
        else
        {
            transform.localPosition = position;
        }
    }
}
