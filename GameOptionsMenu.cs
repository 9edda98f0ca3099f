/*
 * Drives an options panel whose buttons cycle shadow, quality, frame-rate, sound and language
 * settings, storing each choice in GameOptions or Localization and reflecting it on a button.
 * Shadow and quality together pick one of twelve Unity quality levels, so each of these setters
 * reads the other setting's stored value before applying a level. InitializedSetting replays the
 * stored values through the same setters with messages off, while the public button handlers
 * advance one step and show a localized message. Changing language relabels every button through
 * UpdateUILabel, and DeleteAllData wipes saved prefs and reloads the Login scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameOptionsMenu : MonoBehaviour
{



    /// <summary>
    /// Shows the confirmation text after a user-driven change; setters skip it when called with
    /// isShowMessage false.
    /// </summary>
    [SerializeField]
    private MessageWindow messageWindow;

    /// <summary>
    /// Asked to reapply the frame setting after every shadow or frame-rate change.
    /// </summary>
    [SerializeField]
    private GameFrameSetting gameFrameSetting;

    [SerializeField]
    private GameBGM gameBGM;


    /// <summary>
    /// Label of the shadow button; UpdateUILabel also rewrites it when the language switches.
    /// </summary>
    [SerializeField]
    private UIButtonEffect shadow_UIButtonEffect;

    [SerializeField]
    private UIButtonEffect quality_UIButtonEffect;

    [SerializeField]
    private UIButtonEffect bgm_UIButtonEffect;

    [SerializeField]
    private UIButtonEffect sound_UIButtonEffect;

    [SerializeField]
    private UIButtonEffect frameRate_UIButtonEffect;

    [SerializeField]
    private UIButtonEffect language_UIButtonEffect;


    /// <summary>
    /// Language-specific objects; exactly one of the pair is active after Language_Chinese or
    /// Language_English runs.
    /// </summary>
    [SerializeField]
    private GameObject kingOfSurvival_CN;

    [SerializeField]
    private GameObject kingOfSurvival_EN;


    /// <summary>
    /// Rewritten with the same version text on every language switch.
    /// </summary>
    [SerializeField]
    private UILabel gameVersion_UILabel;


    /// <summary>
    /// Its nowServer_UILabel is relabelled in UpdateUILabel so the server name follows the
    /// language.
    /// </summary>
    [SerializeField]
    private ChooseServer chooseServer;





    //**************************************

    public void OpenMenu()
    {
        gameObject.SetActive(true);
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Replays stored settings through the setters with isShowMessage false, so saved values reach
    /// Unity and the labels without popping messages. Shadow runs before quality, and each picks a
    /// level from both settings, so the level set by the quality step is the one left applied.
    /// Out-of-range values fall to the last branch: any Shadow other than 0 or 1 becomes 2, and any
    /// Quality other than 0, 1 or 2 becomes 3, which also rewrites the stored value.
    /// </summary>
    public void InitializedSetting()
    {
        if (GameOptions.Shadow == 0)
        {
            ShadowsClose(false);
        }
        else if (GameOptions.Shadow == 1)
        {
            ShadowsMedium(false);
        }
        else
        {
            ShadowsHigh(false);
        }


        if (GameOptions.Quality == 0)
        {
            QualityLow(false);
        }
        else if (GameOptions.Quality == 1)
        {
            QualityMedium(false);
        }
        else if (GameOptions.Quality == 2)
        {
            QualityHigh(false);
        }
        else
        {
            QualityVeryHigh(false);
        }


        // Any stored rate other than 30 or 45 is normalised to 60.
        if (GameOptions.FrameRate == 30)
        {
            Frame30(false);
        }
        else if (GameOptions.FrameRate == 45)
        {
            Frame45(false);
        }
        else
        {
            Frame60(false);
        }

        if (GameOptions.Sound)
        {
            OpenSound();
        }
        else
        {
            CloseSound();
        }

        // If the language is neither string, no language setter runs and the version label and
        // server label are left as they were.
        if (Localization.language == "English")
        {
            Language_English();
        }
        else if (Localization.language == "简体中文")
        {
            Language_Chinese();
        }
    }



    //**************************************
    public void ShadowButton()
    {
        // Cycles Close (0) → Medium (1) → High (2) → Close; any value other than 0 or 1 wraps back
        // to Close.
        if (GameOptions.Shadow == 0)
        {
            ShadowsMedium(true);
        }
        else if (GameOptions.Shadow == 1)
        {
            ShadowsHigh(true);
        }
        else
        {
            ShadowsClose(true);
        }
    }

    public void ShadowsHigh(bool isShowMessage)
    {
        GameOptions.Shadow = 2;

        // The level index follows (2 - Shadow) * 4 + (3 - Quality) across all seven shadow and
        // quality setters: Shadow 2 with Quality 0 gives 0 * 4 + 3 = 3, and Shadow 0 with Quality
        // 3 gives 2 * 4 + 0 = 8. If the project's quality levels are reordered, every table must
        // change together. A Quality outside 0–3 matches no case, so the shadow value is stored
        // but the Unity level stays as it was.
        switch (GameOptions.Quality)
        {
            case 0:
                // The second argument tells Unity to apply expensive changes, such as
                // anti-aliasing, immediately.
                QualitySettings.SetQualityLevel(3, true);
                break;
            case 1:
                QualitySettings.SetQualityLevel(2, true);
                break;
            case 2:
                QualitySettings.SetQualityLevel(1, true);
                break;
            case 3:
                QualitySettings.SetQualityLevel(0, true);
                break;
        }
        shadow_UIButtonEffect.SetLabel(Localization.Get("Shadows High"));

        // The quality level has just changed, so the frame setting is applied again; the quality
        // setters call GameResolutionSetting here instead.
        gameFrameSetting.UpdateFrameRate();

        // InitializedSetting passes false so restoring saved state shows no message.
        if (isShowMessage)
        {
            messageWindow.ShowMessage(Localization.Get("Shadows High2"));
        }
    }

    public void ShadowsMedium(bool isShowMessage)
    {
        GameOptions.Shadow = 1;

        // Middle row of the table, indices 4–7; for example Quality 1 gives 1 * 4 + 2 = 6.
        switch (GameOptions.Quality)
        {
            case 0:
                QualitySettings.SetQualityLevel(7, true);
                break;
            case 1:
                QualitySettings.SetQualityLevel(6, true);
                break;
            case 2:
                QualitySettings.SetQualityLevel(5, true);
                break;
            case 3:
                QualitySettings.SetQualityLevel(4, true);
                break;
        }
        shadow_UIButtonEffect.SetLabel(Localization.Get("Shadows Medium"));

        gameFrameSetting.UpdateFrameRate();

        if (isShowMessage)
        {
            messageWindow.ShowMessage(Localization.Get("Shadows Medium2"));
        }
    }

    public void ShadowsClose(bool isShowMessage)
    {
        GameOptions.Shadow = 0;

        // Last row of the table, indices 8–11; for example Quality 0 gives 2 * 4 + 3 = 11.
        switch (GameOptions.Quality)
        {
            case 0:
                QualitySettings.SetQualityLevel(11, true);
                break;
            case 1:
                QualitySettings.SetQualityLevel(10, true);
                break;
            case 2:
                QualitySettings.SetQualityLevel(9, true);
                break;
            case 3:
                QualitySettings.SetQualityLevel(8, true);
                break;
        }
        shadow_UIButtonEffect.SetLabel(Localization.Get("Shadows Close"));

        gameFrameSetting.UpdateFrameRate();

        if (isShowMessage)
        {
            messageWindow.ShowMessage(Localization.Get("Shadows Close2"));
        }
    }



    //**************************************
    public void QualityButton()
    {
        // Cycles Low (0) → Medium → High → Very High (3) → Low; any value other than 0, 1 or 2
        // goes to Low.
        if (GameOptions.Quality == 0)
        {
            QualityMedium(true);
        }
        else if (GameOptions.Quality == 1)
        {
            QualityHigh(true);
        }
        else if (GameOptions.Quality == 2)
        {
            QualityVeryHigh(true);
        }
        else
        {
            QualityLow(true);
        }
    }

    public void QualityVeryHigh(bool isShowMessage)
    {
        GameOptions.Quality = 3;

        // Column for Quality 3, where the level is (2 - Shadow) * 4, giving 8, 4 or 0. A Shadow
        // outside 0–2 matches no case, so Quality is still stored but the Unity level is left
        // unchanged.
        switch (GameOptions.Shadow)
        {
            case 0:
                QualitySettings.SetQualityLevel(8, true);
                break;
            case 1:
                QualitySettings.SetQualityLevel(4, true);
                break;
            case 2:
                QualitySettings.SetQualityLevel(0, true);
                break;
        }
        quality_UIButtonEffect.SetLabel(Localization.Get("Quality Very High"));

        // Quality changes reapply the screen resolution through the static GameResolutionSetting
        // rather than through the frame-rate setter.
        GameResolutionSetting.SetGameResolution();

        if (isShowMessage)
        {
            messageWindow.ShowMessage(Localization.Get("Quality Very High2"));
        }
    }

    public void QualityHigh(bool isShowMessage)
    {
        GameOptions.Quality = 2;

        // Column for Quality 2: (2 - Shadow) * 4 + 1, so Shadow 1 gives 5.
        switch (GameOptions.Shadow)
        {
            case 0:
                QualitySettings.SetQualityLevel(9, true);
                break;
            case 1:
                QualitySettings.SetQualityLevel(5, true);
                break;
            case 2:
                QualitySettings.SetQualityLevel(1, true);
                break;
        }
        quality_UIButtonEffect.SetLabel(Localization.Get("Quality High"));

        GameResolutionSetting.SetGameResolution();

        if (isShowMessage)
        {
            messageWindow.ShowMessage(Localization.Get("Quality High2"));
        }
    }

    public void QualityMedium(bool isShowMessage)
    {
        GameOptions.Quality = 1;

        // Column for Quality 1: (2 - Shadow) * 4 + 2, so Shadow 0 gives 10.
        switch (GameOptions.Shadow)
        {
            case 0:
                QualitySettings.SetQualityLevel(10, true);
                break;
            case 1:
                QualitySettings.SetQualityLevel(6, true);
                break;
            case 2:
                QualitySettings.SetQualityLevel(2, true);
                break;
        }
        quality_UIButtonEffect.SetLabel(Localization.Get("Quality Medium"));

        GameResolutionSetting.SetGameResolution();

        if (isShowMessage)
        {
            messageWindow.ShowMessage(Localization.Get("Quality Medium2"));
        }
    }

    public void QualityLow(bool isShowMessage)
    {
        GameOptions.Quality = 0;

        // Column for Quality 0: (2 - Shadow) * 4 + 3, so Shadow 2 gives 3.
        switch (GameOptions.Shadow)
        {
            case 0:
                QualitySettings.SetQualityLevel(11, true);
                break;
            case 1:
                QualitySettings.SetQualityLevel(7, true);
                break;
            case 2:
                QualitySettings.SetQualityLevel(3, true);
                break;
        }
        quality_UIButtonEffect.SetLabel(Localization.Get("Quality Low"));

        GameResolutionSetting.SetGameResolution();

        if (isShowMessage)
        {
            messageWindow.ShowMessage(Localization.Get("Quality Low2"));
        }
    }




    //**************************************
    public void SoundButton()
    {
        // Sound is a plain toggle with no message and no text label, only the button's on/off
        // state.
        if (GameOptions.Sound == false)
        {
            OpenSound();
        }
        else
        {
            CloseSound();
        }
    }

    public void OpenSound()
    {
        GameOptions.Sound = true;

        // Pausing the AudioListener silences game audio globally rather than source by source.
        AudioListener.pause = false;
        sound_UIButtonEffect.SetButtonState_On();
    }

    public void CloseSound()
    {
        GameOptions.Sound = false;

        AudioListener.pause = true;
        sound_UIButtonEffect.SetButtonState_Off();
    }




    //**************************************
    public void FrameButton()
    {
        // Cycles 30 → 45 → 60 → 30; any other stored rate goes to 30.
        if (GameOptions.FrameRate == 30)
        {
            Frame45(true);
        }
        else if (GameOptions.FrameRate == 45)
        {
            Frame60(true);
        }
        else
        {
            Frame30(true);
        }
    }

    public void Frame30(bool isShowMessage)
    {
        GameOptions.FrameRate = 30;
        frameRate_UIButtonEffect.SetLabel(Localization.Get("FPS30"));

        gameFrameSetting.UpdateFrameRate();

        if (isShowMessage)
        {
            // The message is the localized prefix with the number appended as literal, unlocalized
            // digits.
            messageWindow.ShowMessage(Localization.Get("FPS set to ") + "30");
        }
    }

    public void Frame45(bool isShowMessage)
    {
        GameOptions.FrameRate = 45;
        frameRate_UIButtonEffect.SetLabel(Localization.Get("FPS45"));

        gameFrameSetting.UpdateFrameRate();

        if (isShowMessage)
        {
            messageWindow.ShowMessage(Localization.Get("FPS set to ") + "45");
        }
    }

    public void Frame60(bool isShowMessage)
    {
        GameOptions.FrameRate = 60;
        frameRate_UIButtonEffect.SetLabel(Localization.Get("FPS60"));

        gameFrameSetting.UpdateFrameRate();

        if (isShowMessage)
        {
            messageWindow.ShowMessage(Localization.Get("FPS set to ") + "60");
        }
    }




    //**************************************
    public void LanguageButton()
    {
        // Toggles between the two supported languages; any other current language leaves
        // everything unchanged.
        if (Localization.language == "English")
        {
            Language_Chinese();
        }
        else if (Localization.language == "简体中文")
        {
            Language_English();
        }
    }

    public void Language_Chinese()
    {
        // The button shows the language that the next press switches to, so the Chinese setter
        // labels it English, and the English setter labels it 简体 and 中文 on two lines.
        language_UIButtonEffect.SetLabel("English");

        // Set before UpdateUILabel so every Localization.Get there returns text in the new
        // language.
        Localization.language = "简体中文";

        kingOfSurvival_CN.SetActive(true);
        kingOfSurvival_EN.SetActive(false);

        // The version text is not localized, and the same line appears in both language setters.
        gameVersion_UILabel.text = "V" + GameCommonProperties.AndroidGameVersion;

        // Labels set earlier still hold the previous language's text, so all of them are fetched
        // again.
        UpdateUILabel();
    }

    public void Language_English()
    {
        language_UIButtonEffect.SetLabel("简体\n中文");

        Localization.language = "English";

        kingOfSurvival_CN.SetActive(false);
        kingOfSurvival_EN.SetActive(true);

        gameVersion_UILabel.text = "V" + GameCommonProperties.AndroidGameVersion;

        UpdateUILabel();
    }



    /// <summary>
    /// Re-reads labels only and does not touch GameOptions or Unity settings. Its fallbacks match
    /// InitializedSetting: other frame rates show 60, other shadow values show High and other
    /// quality values show Very High.
    /// </summary>
    private void UpdateUILabel()
    {
        // 帧率
        if (GameOptions.FrameRate == 30)
        {
            frameRate_UIButtonEffect.SetLabel(Localization.Get("FPS30"));
        }
        else if (GameOptions.FrameRate == 45)
        {
            frameRate_UIButtonEffect.SetLabel(Localization.Get("FPS45"));
        }
        else
        {
            frameRate_UIButtonEffect.SetLabel(Localization.Get("FPS60"));
        }


        // 阴影
        if (GameOptions.Shadow == 0)
        {
            shadow_UIButtonEffect.SetLabel(Localization.Get("Shadows Close"));
        }
        else if (GameOptions.Shadow == 1)
        {
            shadow_UIButtonEffect.SetLabel(Localization.Get("Shadows Medium"));
        }
        else
        {
            shadow_UIButtonEffect.SetLabel(Localization.Get("Shadows High"));
        }


        // 画质
        if (GameOptions.Quality == 0)
        {
            quality_UIButtonEffect.SetLabel(Localization.Get("Quality Low"));
        }
        else if (GameOptions.Quality == 1)
        {
            quality_UIButtonEffect.SetLabel(Localization.Get("Quality Medium"));
        }
        else if (GameOptions.Quality == 2)
        {
            quality_UIButtonEffect.SetLabel(Localization.Get("Quality High"));
        }
        else
        {
            quality_UIButtonEffect.SetLabel(Localization.Get("Quality Very High"));
        }


        // Both "cn" and any unrecognised server code show the China label.
        switch (PlayerInformation.NowServer)
        {
            case "cn":
                chooseServer.nowServer_UILabel.text = Localization.Get("NowServer:China");
                break;
            case "us":
                chooseServer.nowServer_UILabel.text = Localization.Get("NowServer:US");
                break;
            default:
                chooseServer.nowServer_UILabel.text = Localization.Get("NowServer:China");
                break;
        }
    }


    //***********************************
    public void MoreGames()
    {
        // iOS opens an App Store page; every other platform gets a market: URI, which
        // Application.OpenURL hands to whatever handles that scheme.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/us/artist/example-studio/id000000000?mt=8");
        }
        else
        {
            Application.OpenURL("market://developer?id=Example+Studio");
        }
    }





    //***********************************
    public void GameRating()
    {
        // Same platform split as MoreGames, opening this game's store page for rating.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/id0000000000");
        }
        else
        {
            Application.OpenURL("market://details?id=com.example.game");
        }
    }





    //***********************************
    public void Restore()
    {

    }





    //***********************************
    public void DeleteAllData()
    {
        // Both stores are cleared, since saved values may be held in ObscuredPrefs or in plain
        // PlayerPrefs.
        ObscuredPrefs.DeleteAll();
        PlayerPrefs.DeleteAll();

        // Reloading Login restarts the game from empty saved state, so no in-memory state from
        // this session stays visible on screen. Chat is kept across scenes, so it is disconnected to
        // connect again as the next player.
        ChatHandler.Instance.Client.Disconnect();
        SceneManager.LoadScene("Login");
    }
}
