/*
 * Hides its own GameObject when CloseWindow is called, which closes the share window.
 */
using UnityEngine;

public class ShareWindow : MonoBehaviour
{
    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }
}
