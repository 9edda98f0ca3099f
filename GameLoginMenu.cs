/*
 * Holds login-screen references, and through UpdateGame opens the App Store link on iPhone players
 * and a web download page on every other platform.
 */
using UnityEngine;

public class GameLoginMenu : MonoBehaviour
{
    public GameObject loginButtons;
    public GameObject pleaseUpdateGame;
    public UILabel gameVersion_UILabel;

    public void UpdateGame()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
        }
        else
        {
            Application.OpenURL("http://203.0.113.10/download.html");
        }
    }
}
