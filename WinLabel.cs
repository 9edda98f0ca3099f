/*
 * Types a localized win message into a label one piece at a time and plays a sound for each piece.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WinLabel : MonoBehaviour
{
    //"幸　存　成　功"	
    //"  W   I    N"		

    [SerializeField]
    private UILabel win_UILabel;
    [SerializeField]
    private string[] text;
    [SerializeField]
    private AudioClip sound;

    /// <summary>
    /// Only the two listed languages replace text; any other language keeps the inspector array,
    /// and the label is cleared before the coroutine starts appending.
    /// </summary>
    public void Active()
    {
        switch (Localization.language)
        {
            case "简体中文":
                text = new string[]
                {
                   "幸",
                   "存",
                   "成",
                   "功",
                };
                break;


            case "English":
                text = new string[]
                {
                     "  W",
                     " I",
                     " N",
                };
                break;
        }

        win_UILabel.text = string.Empty;
        StartCoroutine("WinAnimation");
    }

    /// <summary>
    /// Only clears the label; an animation that is already running keeps appending.
    /// </summary>
    public void Reset()
    {
        win_UILabel.text = string.Empty;
    }

    /// <summary>
    /// After one second, appends one piece every half second, so the four Chinese pieces are all
    /// shown at 2.5 seconds.
    /// </summary>
    IEnumerator WinAnimation()
    {

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < text.Length; i++)
        {
            win_UILabel.text += text[i];
            PlaySound();
            yield return new WaitForSeconds(0.5f);
        }
    }

    void PlaySound()
    {
        // Plays the clip once at the world origin without needing an AudioSource on this object.
        AudioSource.PlayClipAtPoint(sound, new Vector3(0, 0, 0));
    }
}
