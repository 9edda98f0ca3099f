using UnityEngine;

/// <summary>
/// Share-the-game panel of the main menu. The red point stays on until the game is shared today;
/// a successful share sets the day's share mission through ShareSystem.
/// </summary>
public class ShareGameMenu : MonoBehaviour
{
    [SerializeField]
    private ShareSystem shareSystem;
    [SerializeField]
    private GameObject redPoint;
    [SerializeField]
    private ActiveValueMenu activeValueMenu;

    public void OpenMenu()
    {
        gameObject.SetActive(true);
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    public void CheckRedPoint()
    {
        redPoint.SetActive(PlayerActiveValueInformation.IsShareGameToday_ActiveValue == 0);
    }

    public void ShareGame_Wechat()
    {
        shareSystem.Share_WeChat_ShareGame(ShareSucceed);
    }

    public void ShareGame_WechatMoments()
    {
        shareSystem.Share_WeChatMoments_ShareGame(ShareSucceed);
    }

    public void ShareGame_QQ()
    {
        shareSystem.Share_QQ_ShareGame(ShareSucceed);
    }

    public void ShareGame_Qzone()
    {
        shareSystem.Share_Qzone_ShareGame(ShareSucceed);
    }

    public void ShareGame_Facebook()
    {
        shareSystem.Share_Facebook_ShareGame(ShareSucceed);
    }

    public void ShareGame_Twitter()
    {
        shareSystem.Share_Twitter_ShareGame(ShareSucceed);
    }

    public void ShareGame_WhatsApp()
    {
        shareSystem.Share_WhatsApp_ShareGame(ShareSucceed);
    }

    void ShareSucceed()
    {
        CheckRedPoint();
        activeValueMenu.Initialized();
    }
}
