/*
 * Drives a leaderboard screen with three tabs (today, month, total score) that all follow one
 * pattern. Opening a tab shows its panel and, unless its 30-second cooldown flag is down, waits on
 * GameTime.Instance.Initialized, then finds the GameNetwork object by tag and starts a ranking
 * coroutine whose string result comes back through the one-argument overload. That string is split
 * into rows, which are rebuilt as prefab instances under the tab's list root; the grid is then
 * repositioned and culling re-initialised. Each tab has its own flag, list root, scroll panel,
 * grid and culling component, and all three share one row prefab.
 */
using UnityEngine;

public class GameLeaderboardMenu : MonoBehaviour
{
    [SerializeField] GameMainMenu gameMainMenu;
    [SerializeField] MessageWindow messageWindow;
    [SerializeField] GameNetwork gameNetwork;
    public ChiJiPerWeekPlayerInfoUI chiJiPerWeekPlayerInfoUI_Prafab;
    [SerializeField] Transform listRoot_TodayChiJi, listRoot_MonthChiJi, listRoot_TotalScore;
    [SerializeField] UICullContent uiCullContent_TodayChiJi;
    [SerializeField] UIPanel scrollView_UIPanel_TodayChiJi;
    [SerializeField] UIGrid uiGrid_TodayChiJi;
    [SerializeField] UICullContent uiCullContent_MonthChiJi;
    [SerializeField] UIPanel scrollView_UIPanel_MonthChiJi;
    [SerializeField] UIGrid uiGrid_MonthChiJi;
    [SerializeField] UICullContent uiCullContent_TotalScore;
    [SerializeField] UIPanel scrollView_UIPanel_TotalScore;
    [SerializeField] UIGrid uiGrid_TotalScore;
    [SerializeField] GameObject todayChiJi, monthChiJi, totalScore;

    /// <summary>
    /// There is one flag per tab, and true means the next open of that tab may fetch. Starting a
    /// fetch clears it and a Wait_ method restores it 30 s later, so reopening a tab within that
    /// window only shows the rows already built.
    /// </summary>
    bool canUpdate_TodayChiJi = true, canUpdate_MonthChiJi = true, canUpdate_TotalScore = true;
    public void OpenMenu()
    {
        // The menu opens only once network time is synced. Otherwise it stays closed and a
        // localized wait message is shown. Opening always lands on the today tab.
        if (GameTime.Instance.isSyncNetworkTime)
        {
            gameMainMenu.CloseMenu();
            gameObject.SetActive(true);
            OpenTotalChiJi();
        }
        else
        {
            messageWindow.ShowMessage(Localization.Get("Synchronizing time，please wait", true));
        }
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the today panel and, if its cooldown allows, starts a fetch, using the TodayChiJi
    /// fields and GetTodayBestRank throughout.
    /// </summary>
    public void OpenTotalChiJi()
    {
        todayChiJi.SetActive(true);
        monthChiJi.SetActive(false);
        totalScore.SetActive(false);
        if (canUpdate_TodayChiJi)
        {
            canUpdate_TodayChiJi = false;
            // Dropping any pending reset before scheduling a new one keeps at most one 30-second
            // timer for this tab.
            CancelInvoke("Wait_TotalChiJi");
            Invoke("Wait_TotalChiJi", 30);

            // The parameterless overload is chosen here by delegate type; the string overload is
            // the one handed to the coroutine.
            GameTime.Instance.Initialized(GetPlayerInfoFromNetwork_TotalChiJi);
        }
    }
    void GetPlayerInfoFromNetwork_TotalChiJi()
    {
        // Found by tag on each fetch. Because the coroutine is started on that component, hiding
        // this menu does not stop it.
        var taggedGameNetwork = GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>();
        taggedGameNetwork.StartCoroutine(taggedGameNetwork.GetTodayBestRank(GetPlayerInfoFromNetwork_TotalChiJi));
    }
    public void GetPlayerInfoFromNetwork_TotalChiJi(string playerInfoss)
    {
        // Rows are separated by '/', so a reply like "a|b|c/d|e|f/" splits into three elements,
        // the last one empty.
        string[] playerInfoTemp = playerInfoss.Split("/"[0]);
        UpdateLeaderboardList_TotalChiJi(playerInfoTemp);
    }
    void ClearFriendsInfoUIs_TotalChiJi()
    {
        // Walks backwards so that removing a child never shifts the index of one not yet visited.
        // DestroyImmediate detaches rows at once, so Reposition below sees only the new ones.
        for (int i = listRoot_TodayChiJi.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(listRoot_TodayChiJi.GetChild(i).gameObject);
        }
    }    
    /// <summary>
    /// Invoke and CancelInvoke refer to this by name, so renaming it silently stops the cooldown
    /// from resetting.
    /// </summary>
    void Wait_TotalChiJi()
    {
        canUpdate_TodayChiJi = true;
    }
    public void UpdateLeaderboardList_TotalChiJi(string[] playerInfos)
    {
        ClearFriendsInfoUIs_TotalChiJi();
        uiCullContent_TodayChiJi.Reset();
        // Position and clip offset are both zeroed so the rebuilt list is shown from its start.
        scrollView_UIPanel_TodayChiJi.transform.localPosition = Vector3.zero;
        scrollView_UIPanel_TodayChiJi.clipOffset = Vector2.zero;
        // Length - 1 skips the final element, which in the example above is the empty piece after
        // the trailing '/', giving ranks 1 and 2. An empty reply gives one element and no rows.
        for (int i = 0; i < playerInfos.Length - 1; i++)
        {
            string[] playerInfosss = playerInfos[i].Split("|"[0]);
            // Fields are passed in the order [1], [0], [2] with rank i + 1. A row with fewer than
            // three '|' fields throws IndexOutOfRangeException and stops the rebuild partway.
            Instantiate(chiJiPerWeekPlayerInfoUI_Prafab, Vector3.zero, Quaternion.identity, listRoot_TodayChiJi).
                Initialized(i+1, playerInfosss[1], playerInfosss[0], playerInfosss[2]);
        }
        uiGrid_TodayChiJi.Reposition();
        // Culling setup is called by name a tenth of a second later, so it runs on a later frame,
        // after the Reposition above.
        uiCullContent_TodayChiJi.Invoke("Initialize", 0.1f);
    }



    /// <summary>
    /// Month tab, with the same flow as the today tab using the MonthChiJi fields and
    /// GetMonthBestRank.
    /// </summary>
    public void OpenMonthChiJi()
    {
        todayChiJi.SetActive(false);
        monthChiJi.SetActive(true);
        totalScore.SetActive(false);
        if (canUpdate_MonthChiJi)
        {
            canUpdate_MonthChiJi = false;
            CancelInvoke("Wait_MonthChiJi");
            Invoke("Wait_MonthChiJi", 30);

            GameTime.Instance.Initialized(GetPlayerInfoFromNetwork_MonthChiJi);
        }
    }
    void GetPlayerInfoFromNetwork_MonthChiJi()
    {
        var taggedGameNetwork = GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>();
        taggedGameNetwork.StartCoroutine(taggedGameNetwork.GetMonthBestRank(GetPlayerInfoFromNetwork_MonthChiJi));
    }
    public void GetPlayerInfoFromNetwork_MonthChiJi(string playerInfoss)
    {
        string[] playerInfoTemp = playerInfoss.Split("/"[0]);
        UpdateLeaderboardList_MonthChiJi(playerInfoTemp);
    }
    void ClearFriendsInfoUIs_MonthChiJi()
    {
        for (int i = listRoot_MonthChiJi.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(listRoot_MonthChiJi.GetChild(i).gameObject);
        }
    }    
    void Wait_MonthChiJi()
    {
        canUpdate_MonthChiJi = true;
    }
    public void UpdateLeaderboardList_MonthChiJi(string[] playerInfos)
    {
        ClearFriendsInfoUIs_MonthChiJi();
        // 初始化滚动容器
        uiCullContent_MonthChiJi.Reset();
        scrollView_UIPanel_MonthChiJi.transform.localPosition = Vector3.zero;
        scrollView_UIPanel_MonthChiJi.clipOffset = Vector2.zero;
        for (int i = 0; i < playerInfos.Length - 1; i++)
        {
            string[] playerInfosss = playerInfos[i].Split("|"[0]);
            Instantiate(chiJiPerWeekPlayerInfoUI_Prafab, Vector3.zero, Quaternion.identity, listRoot_MonthChiJi).
                Initialized(i + 1, playerInfosss[1], playerInfosss[0], playerInfosss[2]);
        }
        uiGrid_MonthChiJi.Reposition();
        uiCullContent_MonthChiJi.Invoke("Initialize", 0.1f);
    }



    /// <summary>
    /// Total-score tab, with the same flow using the TotalScore fields and GetScoreBestRank. Its
    /// rows use the same prefab.
    /// </summary>
    public void OpenTotalScore()
    {
        todayChiJi.SetActive(false);
        monthChiJi.SetActive(false);
        totalScore.SetActive(true);
        if (canUpdate_TotalScore)
        {
            canUpdate_TotalScore = false;
            CancelInvoke("Wait_TotalScore");
            Invoke("Wait_TotalScore", 30);

            GameTime.Instance.Initialized(GetPlayerInfoFromNetwork_TotalScore);
        }
    }
    void GetPlayerInfoFromNetwork_TotalScore()
    {
        var taggedGameNetwork = GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>();
        taggedGameNetwork.StartCoroutine(taggedGameNetwork.GetScoreBestRank(GetPlayerInfoFromNetwork_TotalScore));
    }
    public void GetPlayerInfoFromNetwork_TotalScore(string playerInfoss)
    {
        string[] playerInfoTemp = playerInfoss.Split("/"[0]);
        UpdateLeaderboardList_TotalScore(playerInfoTemp);
    }
    void ClearFriendsInfoUIs_TotalScore()
    {
        for (int i = listRoot_TotalScore.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(listRoot_TotalScore.GetChild(i).gameObject);
        }
    }    
    void Wait_TotalScore()
    {
        canUpdate_TotalScore = true;
    }
    public void UpdateLeaderboardList_TotalScore(string[] playerInfos)
    {
        ClearFriendsInfoUIs_TotalScore();
        uiCullContent_TotalScore.Reset();
        scrollView_UIPanel_TotalScore.transform.localPosition = Vector3.zero;
        scrollView_UIPanel_TotalScore.clipOffset = Vector2.zero;
        for (int i = 0; i < playerInfos.Length - 1; i++)
        {
            string[] playerInfosss = playerInfos[i].Split("|"[0]);
            Instantiate(chiJiPerWeekPlayerInfoUI_Prafab, Vector3.zero, Quaternion.identity, listRoot_TotalScore).
                Initialized(i + 1, playerInfosss[1], playerInfosss[0], playerInfosss[2]);
        }
        uiGrid_TotalScore.Reposition();
        uiCullContent_TotalScore.Invoke("Initialize", 0.1f);
    }
}
