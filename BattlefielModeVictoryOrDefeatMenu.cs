using UnityEngine.UI;
using UnityEngine;

public class BattlefielModeVictoryOrDefeatMenu : MonoBehaviour
{
    [SerializeField]
    private UILabel blueForceScore_UILabel;
    [SerializeField]
    private UILabel redForceScore_UILabel;

    [SerializeField]
    private GameObject particleCamera;
    [SerializeField]
    private GameObject VICTORY_CN;
    [SerializeField]
    private GameObject VICTORY_EN;
    [SerializeField]
    private GameObject GOODLUCKNEXTTIME_CN;
    [SerializeField]
    private GameObject GOODLUCKNEXTTIME_EN;
    [SerializeField]
    private GameObject buttons;
    [SerializeField]
    private AudioClip audioClip;

    [SerializeField]
    private GameManager gameManager;

    private bool isWin;

    public void OpenMenu()
    {
        gameObject.SetActive(true);
        if (isWin)
        {
            // Invoke looks up methods by their string name, so renaming ShowVictoryUI,
            // OpenParticleCamera, PlayAudio or Button breaks these calls without a compile error.
            // The particle camera starts 0.175 s after the victory text appears.
            Invoke("ShowVictoryUI", 1f);
            Invoke("OpenParticleCamera", 1.175f);

            // The same clip plays three times, 0.1 s apart, from 1 s to 1.2 s.
            Invoke("PlayAudio", 1f);
            Invoke("PlayAudio", 1.1f);
            Invoke("PlayAudio", 1.2f);
        }
        else
        {
            Invoke("ShowDefeatUI", 1f);
        }
           // The buttons appear at 2 s on both paths, after the result text.
           Invoke("Button", 2f);
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Call this before OpenMenu, because OpenMenu reads isWin to choose the victory or defeat
    /// sequence.
    /// </summary>
    public void SetScore(int blueForceScore,int redForceScore,bool _isWin)
    {
        isWin = _isWin;
        // The blue label always shows the local player's side. For example, a Red player with
        // blue=3 and red=5 sees 5 on the blue label and 3 on the red one. For any other ID the
        // labels are left unchanged.
        if (PlayerInformation.MyArmyGroupID == "Blue")
        {
            blueForceScore_UILabel.text = "[1474F7FF]" + blueForceScore;
            redForceScore_UILabel.text = "[FB1647FF]" + redForceScore;
        }
        else if(PlayerInformation.MyArmyGroupID == "Red")
        {
            blueForceScore_UILabel.text = "[1474F7FF]" + redForceScore;
            redForceScore_UILabel.text ="[FB1647FF]"+ blueForceScore;
        }
    }

    private void ShowVictoryUI()
    {
        // Any language other than "English" falls back to the CN objects.
        if (Localization.language == "English")
        {
            VICTORY_EN.SetActive(true);
        }
        else
        {
            VICTORY_CN.SetActive(true);
        }
    }

    private void ShowDefeatUI()
    {
        if (Localization.language == "English")
        {
            GOODLUCKNEXTTIME_EN.SetActive(true);
        }
        else
        {
            GOODLUCKNEXTTIME_CN.SetActive(true);
        }
    }

    private void OpenParticleCamera()
    {
        particleCamera.SetActive(true);
    }

    private void PlayAudio()
    {
        AudioManager.PlayAudioClip_2D(audioClip, 1f);
    }

    private void Button()
    {
        buttons.SetActive(true);
    }

    public void NextMenu()
    {
        gameObject.SetActive(false);
        gameManager.BattlefieldMode_GameOver2();
    }
}
