/*
 * Plays a timed win sequence. OpenMenu hides the buttons, money labels, win banner and particle
 * camera, then schedules Invokes that reveal each piece in turn. At 3 s the localized banner
 * tweens in while one clip plays three times 0.1 s apart. The particle camera follows at 3.175 s
 * and the reward amount appears at 5 s. At 5.25 s the win money is applied and the total shown.
 * The buttons return at 6 s and the reward label hides at 10 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameWinMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject buttons;
    [SerializeField]
    private GameObject particleCamera;
    [SerializeField]
    private GameObject win;
    [SerializeField]
    private GameObject win_cn_UILabel;
    [SerializeField]
    private GameObject win_en_UILabel;
    [SerializeField]
    private AudioClip audioClip;
    [SerializeField]
    private UILabel playerMoney_UILabel;
    [SerializeField]
    private UILabel add_playerMoney_UILabel;

    [SerializeField]
    private GameManager gameManager;

    public void OpenMenu()
    {
        particleCamera.SetActive(false);
        buttons.SetActive(false);
        gameObject.SetActive(true);
        add_playerMoney_UILabel.gameObject.SetActive(false);
        playerMoney_UILabel.gameObject.SetActive(false);
        win.SetActive(false);
        // Times are in seconds from this call, and the three PlayAudio calls layer the same clip.
        Invoke("ShowUI", 3f);
        Invoke("OpenParticleCamera", 3.175f);
        Invoke("PlayAudio", 3f);
        Invoke("PlayAudio", 3.1f);
        Invoke("PlayAudio", 3.2f);
        Invoke("ShowAddPlayerMoney", 5f);
        Invoke("ShowPlayerMoney", 5.25f);
        Invoke("Button", 6f);
        Invoke("HideAddMoneyUI", 10f);
    }

    public void CloseMenu()
    {
        particleCamera.SetActive(false);
        gameObject.SetActive(false);
    }

    void Button()
    {
        buttons.SetActive(true);
    }

    void ShowUI()
    {
        win.SetActive(true);
        if (Localization.language == "简体中文")
        {
            win_cn_UILabel.SetActive(true);
        }
        else
        {
            win_en_UILabel.SetActive(true);
        }
        TweenAlpha tweenAlpha = win.GetComponent<TweenAlpha>();
        TweenScale tweenScale = win.GetComponent<TweenScale>();
        // Both tweens are reset before playing, so the banner animates from its starting pose each
        // time the menu opens.
        tweenAlpha.ResetToBeginning();
        tweenScale.ResetToBeginning();
        tweenAlpha.PlayForward();
        tweenScale.PlayForward();
    }

    void OpenParticleCamera()
    {
        particleCamera.SetActive(true);
    }

    void PlayAudio()
    {
        AudioManager.PlayAudioClip_2D(audioClip,1);
    }

    void ShowAddPlayerMoney()
    {
        add_playerMoney_UILabel.gameObject.SetActive(true);
        TweenScale tweenScale = add_playerMoney_UILabel.GetComponent<TweenScale>();
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
    }

    void ShowPlayerMoney()
    {
        // The money is added at reveal time, so the label reads PlayerInformation.Money after
        // WinAddMoney has been called.
        gameManager.WinAddMoney();
        gameManager.PlayGetMoneySound();
        playerMoney_UILabel.gameObject.SetActive(true);
        TweenScale tweenScale = playerMoney_UILabel.GetComponent<TweenScale>();
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
        playerMoney_UILabel.text = PlayerInformation.Money.ToString();
    }

    public void HideAddMoneyUI()
    {
        // This is public, so it can also be called directly, outside the scheduled hide at 10 s.
        add_playerMoney_UILabel.gameObject.SetActive(false);
    }
}
