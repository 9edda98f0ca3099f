/*
 * Offers the player a reward box when a round ends. It shows one of four box objects by level, and
 * offers an ad when one is ready or sharing otherwise. Boxes are granted through BoxesSystem.
 * Declining, granting at once, the ad callback and the share callback all close the window and
 * then call one of three GameManager end-of-round methods. Battlefield mode picks the first of
 * these; otherwise the win flag stored by OpenWindow decides. While the share-platform panel is
 * open, the box root is moved and the panel is polled every 0.1 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetBoxWindows : MonoBehaviour
{
    [SerializeField] private GameObject box1;
    [SerializeField] private GameObject box2;
    [SerializeField] private GameObject box3;
    [SerializeField] private GameObject box4;

    [SerializeField] private GameObject upgradeBoxButton;

    [SerializeField] private Transform boxesRoot;

    [SerializeField] private ADSystem adSystem;

    [SerializeField] private GameManager gameManager;
    
    [SerializeField] private GameObject watchADGetBox;
    [SerializeField] private GameObject shareGameGetBox;
    /// <summary>
    /// Set by GetBox and passed to BoxesSystem.GetNewBox when a box is granted.
    /// </summary>
    private int level;
    private int boxIndex;
    /// <summary>
    /// Stored by OpenWindow and read later to choose Win3 or GameOver3.
    /// </summary>
    private bool isWin;

    [SerializeField]private ShareSystem shareSystem;
    [SerializeField] private GameObject sharePlatformWindow;
    /// <summary>
    /// Private and set only on the first UpgradeBoxLevel call; nothing in this class clears it.
    /// </summary>
    private bool wasUpgradeBox = false;
    public void OpenWindow(bool _isWin)
    {
        isWin = _isWin;
        gameObject.SetActive(true);

        // Exactly one of the two offers is visible: the ad button when an ad is ready, otherwise
        // the share button.
        if (adSystem.HasAD())
        {
            watchADGetBox.SetActive(true);
            shareGameGetBox.SetActive(false);
        }
        else
        {            
            shareGameGetBox.SetActive(true);
            watchADGetBox.SetActive(false);
        }
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    public void GetBox(int _level)
    {
        level = _level;
        
        // Levels outside 1 to 4 show no box, and boxes shown earlier are not hidden here.
        switch (level)
        {
            case 1:
                box1.SetActive(true);
                break;
            case 2:
                box2.SetActive(true);
                break;
            case 3:
                box3.SetActive(true);
                break;
            case 4:
                box4.SetActive(true);
                break;

        }
    }

    public void Yes()
    {
        // With an ad ready, the box is granted only in the GetNewBox callback; otherwise it is
        // granted at once with the same close-and-continue steps.
        if (adSystem.HasAD())
        {
            adSystem.PlayAD(GetNewBox);
        }
        else
        {
            BoxesSystem.GetNewBox(level);           
            CloseWindow();

            // Battlefield mode is checked before isWin, so a battlefield win still goes to
            // BattlefieldMode_GameOver3.
            if (GameManager.gameMode == GameMode.BattlefieldMode)
                gameManager.BattlefieldMode_GameOver3();
            else if (isWin)
                gameManager.Win3();
            else
            
                gameManager.GameOver3();
            
        }
    }
    
    public void No()
    {
        // Declining grants nothing but ends the round the same way as granting.
        CloseWindow();

            if (GameManager.gameMode == GameMode.BattlefieldMode)
                gameManager.BattlefieldMode_GameOver3();
            else if (isWin)
                gameManager.Win3();
            else
            
                gameManager.GameOver3();
    }

    /// <summary>
    /// 立刻拿到下一个宝箱1
    /// </summary>
    void GetNewBox()
    {
        // Reached as the ad callback from Yes and through UpgradeBoxLevel.
        BoxesSystem.GetNewBox(level);
        CloseWindow();

        if (GameManager.gameMode == GameMode.BattlefieldMode)
            gameManager.BattlefieldMode_GameOver3();
        else if (isWin)
            gameManager.Win3();
        else

            gameManager.GameOver3();
    }

    public void UpgrageBox()
    {
        // With no ad ready, this button does nothing.
        if (adSystem.HasAD())
        {
            adSystem.PlayAD(UpgradeBoxLevel);            
        }
    }

    public void OpenSharePlatformWindow()
    {
        sharePlatformWindow.SetActive(true);
        CheckSharePlatformWindowActive();
        // The direct call moves the boxes at once, before the first 0.1 s tick; polling repeats
        // until the panel is found inactive.
        InvokeRepeating("CheckSharePlatformWindowActive", 0.1f, 0.1f);
    }

    void CheckSharePlatformWindowActive()
    {
        // While the panel is open the boxes sit at z 230; once it closes, polling stops itself and
        // the boxes return to z -186.
        if (sharePlatformWindow.activeSelf)
        {
            boxesRoot.localPosition = new Vector3(0, -76, 230);
        }
        else
        {
            CancelInvoke("CheckSharePlatformWindowActive");
            boxesRoot.localPosition = new Vector3(0, -76, -186);
        }
    }

    public void ShareGame_Wechat()
    {
        // No direct check here, so the running poll restores the box position on its next tick.
        sharePlatformWindow.SetActive(false);
        shareSystem.Share_WeChat_ShareGame(UpgradeBoxLevel);        
    }

    public void ShareGame_QQ()
    {
        sharePlatformWindow.SetActive(false);
        shareSystem.Share_QQ_ShareGame(UpgradeBoxLevel);        
    }

    public void ShareGame_WechatMoments()
    {
        sharePlatformWindow.SetActive(false);
        shareSystem.Share_WeChatMoments_ShareGame(UpgradeBoxLevel);        
    }

    public void ShareGame_Qzone()
    {
        sharePlatformWindow.SetActive(false);
        // The direct check cancels polling and restores the boxes at once.
        CheckSharePlatformWindowActive();
        shareSystem.Share_Qzone_ShareGame(UpgradeBoxLevel);        
    }

    public void ShareGame_Facebook()
    {
        sharePlatformWindow.SetActive(false);
        CheckSharePlatformWindowActive();
        shareSystem.Share_Facebook_ShareGame(UpgradeBoxLevel);        
    }

    public void ShareGame_Twitter()
    {
        sharePlatformWindow.SetActive(false);
        CheckSharePlatformWindowActive();
        shareSystem.Share_Twitter_ShareGame(UpgradeBoxLevel);        
    }

    public void ShareGame_WhatsApp()
    {
        sharePlatformWindow.SetActive(false);
        CheckSharePlatformWindowActive();
        shareSystem.Share_WhatsApp_ShareGame(UpgradeBoxLevel);        
    }

    void UpgradeBoxLevel()
    {
        // Ad and share callbacks both come here; only the first call grants a box.
        if (!wasUpgradeBox)
        {
            wasUpgradeBox = true;
            GetNewBox();
        }
    }
}
