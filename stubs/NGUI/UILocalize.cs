// Stand-in for NGUI's UILocalize: when enabled, puts Localization.Get(key) on the label of its object.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
    public string key;

    private void OnEnable()
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        UILabel label = GetComponent<UILabel>();
        if (label != null)
        {
            label.text = Localization.Get(key);
        }
    }
}
