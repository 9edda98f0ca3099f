/*
 * Shows one localized tip from the tips key array in a label, starting at a random entry or the
 * first one, and steps backwards or forwards with wrap-around. Literal "\n" sequences in the
 * localized text become real line breaks.
 */
using UnityEngine;

public class GameTips : MonoBehaviour
{
    public UILabel tips_UILabel;
    public string[] tips;
    private int tipIndex;
    public bool randomAtStart;
    void Awake()
    {
        if (randomAtStart == true)
        {
            RandomTips();
        }
        else
        {
            tipIndex = 0;
            tips_UILabel.text = Localization.Get(tips[tipIndex]).Replace("\\n", "\n");
        }
    }
    public void RandomTips()
    {
        // Random.Range with int bounds excludes the maximum, so the index is 0 to Length-1.
        tipIndex = Random.Range(0, tips.Length);
        tips_UILabel.text = Localization.Get(tips[tipIndex]).Replace("\\n", "\n");
    }

    public void Previous()
    {
        tipIndex--;
        // Stepping back from the first tip wraps to the last.
        if (tipIndex < 0)
        {
            tipIndex = tips.Length - 1;
        }

        tips_UILabel.text = Localization.Get(tips[tipIndex]).Replace("\\n", "\n");
    }

    public void Next()
    {
        tipIndex++;
        if (tipIndex >= tips.Length)
        {
            tipIndex = 0;
        }

        tips_UILabel.text = Localization.Get(tips[tipIndex]).Replace("\\n", "\n");
    }
}
