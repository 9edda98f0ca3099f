/*
 * Plays a timed pass screen: it opens with content hidden, shows the pass graphic with tweens and
 * three sound plays at about 3 s, and enables the buttons at 6 s.
 */
using UnityEngine;

public class GameTestPassMenu : MonoBehaviour {
    [SerializeField]
    private GameObject buttons;

    [SerializeField]
    private GameObject particleCamera;

    [SerializeField]
    private GameObject pass;

    [SerializeField]
    private AudioClip audioClip;

    [SerializeField]
    private GameManager gameManager;
    
    public void OpenMenu()
    {
        particleCamera.SetActive(false);
        buttons.SetActive(false);
        this.gameObject.SetActive(true);
        pass.SetActive(false);

        // Delays are counted from OpenMenu. The particle camera follows the graphic by 0.175 s,
        // and the sound plays at 3.0, 3.1 and 3.2 s.
        Invoke("ShowUI", 3);
        Invoke("OpenParticleCamera", 3 + 0.175f);

        Invoke("PlayAudio", 3);
        Invoke("PlayAudio", 3 + 0.1f);
        Invoke("PlayAudio", 3 + 0.2f);

        Invoke("Button", 6);
        Invoke("HideAddMoneyUI", 10);
    }

    public void CloseMenu()
    {

        particleCamera.SetActive(false);
        this.gameObject.SetActive(false);              
    }

    private void Button()
    {
        buttons.SetActive(true);
    }

    private void ShowUI()
    {
        pass.SetActive(true);
        TweenAlpha tweenAlpha = pass.GetComponent<TweenAlpha>();
        TweenScale tweenScale = pass.GetComponent<TweenScale>();
        // Resetting before Play makes the fade and scale start from the beginning each time the
        // menu is opened.
        tweenAlpha.ResetToBeginning();
        tweenScale.ResetToBeginning();

        tweenAlpha.Play();
        tweenScale.Play();
    }

    private void OpenParticleCamera()
    {
        particleCamera.SetActive(true);
    }

    private void PlayAudio()
    {
        AudioManager.PlayAudioClip_2D(audioClip, 1.0f);
    }

    public void BackToMainMenu()
    {
        gameManager.LeaveRoom();
    }
}
