/*
 * Fills a two-column score leaderboard from a list of player battle records, then lets the player
 * share a screenshot of it. UpdatePlayersData sorts the records by score, reuses a growing pool of
 * row widgets, places each row under the friendly or enemy root by army group, and hides any
 * leftover rows. The two OpenMenu variants show the same panel with different buttons: only the
 * game-over variant shows the share button. Each share method starts the Screenshot coroutine with
 * a platform number that picks the share call once the capture has finished.
 */
using Lean.Localization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PlayerBattleScoreLeaderboardMenu : MonoBehaviour
{
    [SerializeField]
    private PlayerBattleDataUI playerBattleDataUI_Prefab;
    [SerializeField]
    private Transform friendldForceRoot;
    [SerializeField]
    private Transform enemyForceRoot;

    [SerializeField]
    private GameObject share_UIButton;
    [SerializeField]
    private GameObject backToPlay_UIButton;
    [SerializeField]
    private GameObject backToGameOver_UIButton;

    // Share
    [SerializeField]
    private ShareSystem shareSystem;
    [SerializeField]
    private GameObject openWhenScreenshot;
    [SerializeField]
    private GameObject closeWhenScreenshot;
    [SerializeField]
    private GameObject sharePlatformWindow;

    /// <summary>
    /// Row pool indexed in step with the sorted data list. It only grows and is never shrunk;
    /// surplus rows are hidden instead of destroyed.
    /// </summary>
    private List<PlayerBattleDataUI> playerBattleDataUIList = new List<PlayerBattleDataUI>();

    //------------------排行選單的開關------------------
    public void OpenMenu_Playing()
    {
        this.gameObject.SetActive(true);
        share_UIButton.SetActive(false);
        backToPlay_UIButton.SetActive(true);
        backToGameOver_UIButton.SetActive(false);
    }
    public void OpenMenu_GameOver()
    {
        this.gameObject.SetActive(true);
        share_UIButton.SetActive(true);
        backToPlay_UIButton.SetActive(false);
        backToGameOver_UIButton.SetActive(true);
    }
    public void CloseMenu()
    {
        this.gameObject.SetActive(false);
    }
    //------------------排行選單的開關------------------

    //------------------更新各個玩家的戰鬥資料------------------
    public void UpdatePlayersData(List<PlayerBattleData> playerBattleDataList)
    {
        // Both roots stay inactive while rows are moved and filled, and are turned back on at the
        // end of this method.
        friendldForceRoot.gameObject.SetActive(false);
        enemyForceRoot.gameObject.SetActive(false);

        // 利用分數來排序
        playerBattleDataList.Sort(SortByScore);

        int friendlyPlayerIndex = 0;
        int enemyPlayerIndex = 0;
        for (int i = 0; i < playerBattleDataList.Count; i++)
        {

            //playerBattleDataUI不於足夠時需生成
            if (i >= playerBattleDataUIList.Count)
            {
                // New rows are always created under the friendly root; the branch below reparents
                // them as needed.
                playerBattleDataUIList.Add(Instantiate(playerBattleDataUI_Prefab, friendldForceRoot));
            }

            if (!playerBattleDataUIList[i].gameObject.activeSelf)
            {
                playerBattleDataUIList[i].gameObject.SetActive(true);
            }

            //若為我的同一路則會更新到我的隊伍，反之則更新到敵隊
            if (playerBattleDataList[i].armyGroupID == PlayerInformation.MyArmyGroupID)
            {
                // Each side keeps its own counter, so rank and vertical offset restart at zero per
                // column. For example, the third friendly player gets rank 3 and local y = 2 * -50
                // = -100.
                playerBattleDataUIList[i].transform.parent = friendldForceRoot;
                playerBattleDataUIList[i].transform.localPosition = new Vector3(0, friendlyPlayerIndex * -50, 0);
                // The last two flags mark the row as the local player (matching network id) and as
                // a member of the local team.
                playerBattleDataUIList[i].Initialized(friendlyPlayerIndex + 1, playerBattleDataList[i].name, (int)playerBattleDataList[i].kill, (int)playerBattleDataList[i].death, (int)playerBattleDataList[i].score, (int)playerBattleDataList[i].level, playerBattleDataList[i].id == PlayerInformation.GetPlayerNetworkID(), playerBattleDataList[i].teamID == PlayerInformation.MyTeamID);
                friendlyPlayerIndex++;
            }
            else
            {
                playerBattleDataUIList[i].transform.parent = enemyForceRoot;
                playerBattleDataUIList[i].transform.localPosition = new Vector3(0, enemyPlayerIndex * -50, 0);
                // Enemy rows never get the local-player or same-team highlight.
                playerBattleDataUIList[i].Initialized(enemyPlayerIndex + 1, playerBattleDataList[i].name, (int)playerBattleDataList[i].kill, (int)playerBattleDataList[i].death, (int)playerBattleDataList[i].score, (int)playerBattleDataList[i].level, false, false);
                enemyPlayerIndex++;
            }
        }

        //隱藏過剩的
        int index = playerBattleDataUIList.Count - playerBattleDataList.Count;
        index = (index < 0) ? 0 : index;
        int playerBattleDataUIListIndex = playerBattleDataUIList.Count - 1;
        while (index > 0)
        {
            if (playerBattleDataUIList[playerBattleDataUIListIndex].gameObject.activeSelf)
            {
                playerBattleDataUIList[playerBattleDataUIListIndex].gameObject.SetActive(false);
            }

            index--;
            playerBattleDataUIListIndex--;
        }

        friendldForceRoot.gameObject.SetActive(true);
        enemyForceRoot.gameObject.SetActive(true);
    }

    /// <summary>
    /// 排序由高到低
    /// </summary>
    int SortByScore(PlayerBattleData a, PlayerBattleData b)
    {
        // Scores are cast to int before comparing, so values that differ only in their fraction
        // compare as equal. Returning -1 when a is higher puts the highest score first.
        if ((int)a.score > (int)b.score)
        {
            return -1;
        }
        else if ((int)a.score < (int)b.score)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    //------------------更新各個玩家的戰鬥資料------------------

    /// <summary>
    /// 分享平台視窗
    /// </summary>
    public void OpenSharePlatformWindow()
    {
        sharePlatformWindow.SetActive(true);
    }

    /// <summary>
    /// 分享到微信
    /// </summary>
    public void ShareResult_Wechat()
    {
        // The number given to Screenshot picks the matching case in its switch; the other share
        // methods below differ only in that number.
        StartCoroutine(Screenshot(1));
    }
    /// <summary>
    /// 分享到微信朋友圈
    /// </summary>
    public void ShareResult_WechatMoments()
    {
        StartCoroutine(Screenshot(2));
    }
    /// <summary>
    /// 分享到QQ
    /// </summary>
    public void ShareResult_QQ()
    {
        StartCoroutine(Screenshot(3));
    }
    /// <summary>
    /// 分享到QQ空間
    /// </summary>
    public void ShareResult_Qzone()
    {
        StartCoroutine(Screenshot(4));
    }
    /// <summary>
    /// 分享到FaceBook
    /// </summary>
    public void ShareResult_Facebook()
    {
        StartCoroutine(Screenshot(5));
    }
    /// <summary>
    /// 分享到Twitter
    /// </summary>
    public void ShareResult_Twitter()
    {
        StartCoroutine(Screenshot(6));
    }
    /// <summary>
    /// 分享到Instagram
    /// </summary>
    public void ShareResult_Instagram()
    {
        StartCoroutine(Screenshot(7));
    }
    /// <summary>
    /// 分享到Whatsapp
    /// </summary>
    public void ShareResult_Whatsapp()
    {
        StartCoroutine(Screenshot(8));
    }

    /// <summary>
    /// 截圖後分享到指定平台
    /// </summary>
    /// <param name="type">分享平台</param>
    IEnumerator Screenshot(int type)
    {
        // Toggles the capture-only and hidden-during-capture objects and closes the platform
        // window, so the screenshot shows the leaderboard without that window.
        openWhenScreenshot.SetActive(true);
        closeWhenScreenshot.SetActive(false);
        sharePlatformWindow.SetActive(false);

        // Waits until the frame has finished rendering, so the capture contains the UI changes
        // made just above.
        yield return new WaitForEndOfFrame();

        // Yielding on the nested coroutine holds this method until the capture is done, so the UI
        // is not restored and sharing does not start too early.
        yield return StartCoroutine(GameCommonlyMethod.CaptureScreenshot(@"Screenshot.png"));

        openWhenScreenshot.SetActive(false);
        closeWhenScreenshot.SetActive(true);

        // A number outside 1 to 8 still takes the screenshot and restores the UI, but no share
        // call is made.
        switch (type)
        {
            //微信好友
            case 1:
                shareSystem.Share_WeChat_SharePersonalData_MyBattleResult(null);
                break;
            //微信朋友圈
            case 2:
                shareSystem.Share_WeChatMoments_SharePersonalData_MyBattleResult(null);
                break;
            //QQ好友
            case 3:
                shareSystem.Share_QQ_SharePersonalData_MyBattleResult(null);
                break;
            //QQ空間
            case 4:
                shareSystem.Share_Qzone_SharePersonalData_MyBattleResult(null);
                break;
            //FaceBook
            case 5:
                shareSystem.Share_Facebook_SharePersonalData_MyBattleResult(null);
                break;
            //Twitter
            case 6:
                shareSystem.Share_Twitter_SharePersonalData_MyBattleResult(null);
                break;
            //Instagram
            case 7:
                shareSystem.Share_Instagram_SharePersonalData_MyBattleResult(null);
                break;
            //Whatsapp
            case 8:
                shareSystem.Share_WhatsApp_SharePersonalData_MyBattleResult(null);
                break;
        }
    }

}
