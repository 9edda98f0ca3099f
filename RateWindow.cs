/*
 * Rating prompt panel: IsShow decides from saved preferences whether to open it. Either answer
 * sets the saved WasRate flag, which stops the prompt from being offered again, and then the panel
 * closes itself.
 */
using UnityEngine;

public class RateWindow : MonoBehaviour {

	public void OpenMenu()
    {
        gameObject.SetActive(true);
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }
    public void Like()
    {
        // Saved at once so the flag persists before the app hands off to the store page.
        PlayerPrefs.SetInt("WasRate", 1);
        PlayerPrefs.Save();

        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
        }else{
            Application.OpenURL("market://details?id=YOUR_PACKAGE_ID");
        }
        
        CloseMenu();
    }
    public void Dislike()
    {
        PlayerPrefs.SetInt("WasRate", 1);
        PlayerPrefs.Save();

        Application.OpenURL("https://weibo.com/example-studio");

        CloseMenu();
    }

    //进游戏大厅后第4次不出现再出现一次
    public bool IsShow() {

        bool wasRate = PlayerPrefs.GetInt("WasRate", 0) == 0;
        // Rate is a countdown that starts at 4 when absent and drops by one on every call that
        // does not show, so an unrated player sees the prompt on the fifth call and then on every
        // fifth call after each reset.
        bool isShow = PlayerPrefs.GetInt("Rate", 4) == 0;

        if (wasRate && isShow) {
            PlayerPrefs.SetInt("Rate", 4);
            PlayerPrefs.Save();
            return true;
        }else{
            PlayerPrefs.SetInt("Rate", PlayerPrefs.GetInt("Rate", 4) - 1);
            PlayerPrefs.Save();
            return false;
        }
    }
}
