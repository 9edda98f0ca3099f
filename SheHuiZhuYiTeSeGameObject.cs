/*
 * On Awake, shows or hides its GameObject from GameCommonProperties.OpenSheHuiZhuYiTeSe, so the
 * flag must be set before this object wakes.
 */
using UnityEngine;

public class SheHuiZhuYiTeSeGameObject : MonoBehaviour
{
    void Awake()
    {
        if (GameCommonProperties.OpenSheHuiZhuYiTeSe)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
