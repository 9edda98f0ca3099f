/*
 * Shows one of three rank lists fetched over the network, plus the local player's own row. Open
 * resets the scroll position. Unless a recent fetch is still cooling down, it also starts a
 * GameNetwork coroutine chosen by leaderboardNum, and GetPlayerInfoFromNetworkSucceed or
 * GetPlayerInfoFromNetworkFailed then update the view. A success parses the reply into row prefabs
 * under instantiatePoint, fills myLeaderboardPlayerInfo and clears canUpdate for ten seconds.
 * During that time Close keeps the rows and Open does not fetch again.
 */
using System;
using UnityEngine;

public class Leaderboard : MonoBehaviour
{
    /// <summary>
    /// Selects the list: 0 is survived times, 1 is weekly survived times and 2 is killed enemies.
    /// It picks both the coroutine to start and the PlayerInformation stat shown in the player's
    /// own row.
    /// </summary>
    [SerializeField] private int leaderboardNum;
    [SerializeField] private GameObject leaderboardPlayerInfo_Prefab;
    [SerializeField] private Transform instantiatePoint;
    [SerializeField] private LeaderboardPlayerInfo myLeaderboardPlayerInfo;
    [SerializeField] private GameObject bgs;
    [SerializeField] private UIPanel uiPanel;
    [SerializeField] private UILabel connecting_UILabel;
    /// <summary>
    /// Starting scroll state, captured on the first Open only and restored on every Open, so the
    /// list always reopens at its starting position.
    /// </summary>
    private Vector3 instantiatePoint_OriginLocalPosition;
    private Vector2 uiPanel_Offset;
    private bool wasInitialize = false;
    /// <summary>
    /// Rank of the local player found in the last reply, or "--" when the player is not in it.
    /// </summary>
    private string playerNum;
    /// <summary>
    /// False for ten seconds after a successful fetch; while false, Open reuses the rows already
    /// shown and Close leaves them in place.
    /// </summary>
    private bool canUpdate = true;

    public void Open()
    {
        Initialize();
        gameObject.SetActive(true);
    }

    public void Close()
    {
        if(canUpdate)
        {
            ClearPlayerInfos();
            myLeaderboardPlayerInfo.Clear();
        }
        
        gameObject.SetActive(false);
    }

    private void Initialize()
    {
        connecting_UILabel.GetComponent<UILocalize>().key = "Connecting...";
        // Turning the label off and on re-enables it, so it picks up the new localization key.
        connecting_UILabel.gameObject.SetActive(false);
        connecting_UILabel.gameObject.SetActive(true);
        
        if(!wasInitialize)
        {
            wasInitialize = true;
            instantiatePoint_OriginLocalPosition = instantiatePoint.localPosition;
            uiPanel_Offset = uiPanel.clipOffset;
        }
        instantiatePoint.localPosition = instantiatePoint_OriginLocalPosition;
        uiPanel.clipOffset = uiPanel_Offset;

        if(canUpdate)
        {
            bgs.SetActive(true);  
            GetPlayerInfoFromNetwork();
        }
    }

    private void GetPlayerInfoFromNetwork()
    {
        switch (leaderboardNum)
        {
            case 0:
                // The coroutine is started by name and receives this leaderboard as its argument;
                // any other leaderboardNum starts nothing.
                GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().StartCoroutine("UpdateSurvivedTimesRank", this);
                break;
            case 1:
                GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().StartCoroutine("UpdateWeekSurvivedTimesRank", this);
                break;
            case 2:
                GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().StartCoroutine("UpdateKilledEnemyRank", this);
                break;
        }
    }

    public void GetPlayerInfoFromNetworkSucceed(string playerInfoss)
    {
        // The reply is a list of rows separated by '/', each holding fields separated by '|'.
        string[] playerInfos = playerInfoss.Split("/"[0]);
        canUpdate = false;
        // Cancelling first makes repeated successes restart the ten-second window instead of
        // stacking timers.
        CancelInvoke("Wait");
        Invoke("Wait", 10f);
        ClearPlayerInfos();
        InstantiatePlayerInfos(playerInfos);
        switch (leaderboardNum)
        {
            case 0:
                myLeaderboardPlayerInfo.Initialize_My(playerNum, PlayerInformation.surviveQuantity.ToString(), true);
                break;
            case 1:
                myLeaderboardPlayerInfo.Initialize_My(playerNum, PlayerInformation.weekSurviveQuantity.ToString(), true);
                break;
            case 2:
                myLeaderboardPlayerInfo.Initialize_My(playerNum, PlayerInformation.totalKillsQuantity.ToString(), true);
                break;
        }

        // Hides bgs, which Initialize showed while the request was pending.
        bgs.SetActive(false);
    }

    public void GetPlayerInfoFromNetworkFailed()
    {
        // Only the text changes here; canUpdate stays true, so the next Open sends the request
        // again.
        connecting_UILabel.GetComponent<UILocalize>().key = "Connection fails，Please retry";
        connecting_UILabel.gameObject.SetActive(false);
        connecting_UILabel.gameObject.SetActive(true);
    }

    public void InstantiatePlayerInfos(string[] playerInfos)
    {
        playerNum = "--";
        // The last split element is skipped: "1|a|30/2|b|25/" splits into three strings, the last
        // one empty, and gives two rows. Each row's fields are rank, network ID and count.
        for (int i = 0; i < playerInfos.Length - 1; i++)
        {
            string[] playerInfo = playerInfos[i].Split("|"[0]);
            GameObject leaderboardPlayerInfoss = Instantiate(leaderboardPlayerInfo_Prefab);
            leaderboardPlayerInfoss.transform.parent = instantiatePoint;
            // Rows stack downward 74.5 units apart, so index 2 sits at y -149.
            leaderboardPlayerInfoss.transform.localPosition = new Vector3 (0, i * -74.5f , 0);
            leaderboardPlayerInfoss.transform.localScale = Vector3.one;
            // The row whose ID matches the local player is highlighted, and its rank becomes
            // playerNum.
            if(PlayerInformation.GetPlayerNetworkID() == playerInfo[1].ToString())
            {
                leaderboardPlayerInfoss.GetComponent<LeaderboardPlayerInfo>().Initialize(playerInfo[0].ToString(), playerInfo[2].ToString(), true);
                playerNum = playerInfo[0].ToString();
            }
            else
            {
                leaderboardPlayerInfoss.GetComponent<LeaderboardPlayerInfo>().Initialize(playerInfo[0].ToString(), playerInfo[2].ToString(), false);
            }
        }
    }

    public void ClearPlayerInfos()
    {
        // Walking backwards keeps the child indices valid while destroying.
        for(int i = instantiatePoint.childCount - 1; i >= 0; i--)
        {
            Destroy(instantiatePoint.GetChild(i).gameObject);
        }
    }

    private void Wait()
    {
        // Ends the cooldown started in GetPlayerInfoFromNetworkSucceed.
        canUpdate = true;
    }
}
