/*
 * Owns one pooled health bar for this object. InstantiateHpUI gets the bar from the manager tagged
 * HpUIManager and anchors it hpUIHeight above this transform, and RecycleHpUI returns it.
 */
using UnityEngine;

public class CarUIs : MonoBehaviour
{
    HpUIManager hpUIManager;
    HpUI hpUI;
    [SerializeField]
    float hpUIHeight = 5;
    public void InstantiateHpUI(float hpPercent)
    {
        hpUIManager = GameObject.FindWithTag("HpUIManager").GetComponent<HpUIManager>();
        hpUI = hpUIManager.InstantiateHpUI();
        hpUI.Initialize(hpPercent, transform, hpUIHeight, false);
    }

    public void SetHpPercent(float hpPercent)
    {
        // Requires InstantiateHpUI to have run first, since hpUI is used directly here.
        hpUI.SetHpPercent(hpPercent);
    }

    public void RecycleHpUI()
    {
        if (hpUI != null)
        {
            hpUIManager.RecycleHpUI(hpUI);
            // Clearing the reference turns later recycle, Show and Hide calls into no-ops.
            hpUI = null;
        }
    }

    public void Show()
    {
        if (hpUI != null)
        {
            hpUI.gameObject.SetActive(true);
        }
    }
    public void Hide()
    {
        if (hpUI != null)
        {
            hpUI.gameObject.SetActive(false);

        }
    }
}
