/*
 * Hides its GameObject on start and polls every 0.1 seconds until target becomes active, then
 * shows itself for five seconds and hides again.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour
{
    public GameObject target;

	void Start ()
    {
        Hide();
        InvokeRepeating("CheckFriendlyGOActive", 0.1f, 0.1f);
	}

    void CheckFriendlyGOActive()
    {
        if (target.activeSelf)
        {
            gameObject.SetActive(true);
            CancelInvoke("CheckFriendlyGOActive");
            Invoke("Hide", 5.0f);
        }
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
