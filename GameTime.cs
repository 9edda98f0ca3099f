/*
 * Keeps a game clock tied to a time fetched from the network. A singleton is created on first
 * access and kept across scene loads. It polls a GameNetwork coroutine, and on a non-empty reply
 * it stores that DateTime together with the realtime stamp of the sync, so NowTime can add the
 * realtime elapsed since then. Each successful sync refreshes the player's day, month and Monday
 * markers, recomputes expiries and fires an optional callback. Polling only starts when
 * Initialized runs in the menu state, and a repeating check resyncs once the extrapolated time
 * crosses a calendar day.
 */
using UnityEngine;
using System;

public class GameTime : MonoBehaviour
{   
    private static GameTime m_Instance;
    
	public bool isSyncNetworkTime;
	private DateTime nowDateTime;
	private float lastSyncTime;
    private System.Action CallBack;
    public static GameTime Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject t = new GameObject("GameTime");
                m_Instance = t.AddComponent<GameTime>();
            }
            return m_Instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Initialized()
    {
        if (GameManager.gameState == GameState.Menu)
        {
            CallBack = null;
            CancelInvoke("IsOverADay");
            // Polling starts at once and repeats every 15 seconds until GotNetworkTime gets a
            // non-empty time and cancels it; the day check starts after 10 seconds.
            InvokeRepeating("GetNetworkTime", 0, 15);
            InvokeRepeating("IsOverADay", 10, 10);
        }
    }
    public void Initialized(System.Action _CallBack)
    {
        if (GameManager.gameState == GameState.Menu)
        {
            CallBack = _CallBack;
            CancelInvoke("IsOverADay");
            InvokeRepeating("GetNetworkTime", 0, 15);
            InvokeRepeating("IsOverADay", 10, 10);
        }
    }

    //获取网络时间
    void GetNetworkTime()
    {
        isSyncNetworkTime = false;
        // The object tagged GameNetwork is looked up on every poll, and the coroutine reports back
        // through GotNetworkTime.
        StartCoroutine(GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().GetNetworkTime(GotNetworkTime));
    }
    //获得网络时间
    void GotNetworkTime(string time)
    {
        if (time != string.Empty)
        {
            CancelInvoke("GetNetworkTime");
            isSyncNetworkTime = true;
            // Convert.ToDateTime parses with the current culture and throws a FormatException on
            // text it cannot read.
            nowDateTime = Convert.ToDateTime(time);
            lastSyncTime = Time.realtimeSinceStartup;
            PlayerInformation.SetTodayDateTime(nowDateTime);
            PlayerInformation.SetMonthDateTime(nowDateTime);
            PlayerInformation.SetLastMondayDateTime(nowDateTime);

            PlayerInformation.CalculateParachutesIsPastDue(nowDateTime);
            PlayerInformation.CalculateCharactersIsPastDue(nowDateTime);

            if (CallBack != null)
                CallBack();
        }
        else
        {
            CancelInvoke("GetNetworkTime");
            // An empty reply restarts polling after 3 seconds, then every 15 seconds.
            InvokeRepeating("GetNetworkTime", 3, 15);
        }
    }

    public DateTime NowTime()
    {
        // Example: a sync at 12:00:00 when realtimeSinceStartup was 100, read at 160, returns
        // 12:01:00. Before any sync both fields are at their defaults.
        return nowDateTime.AddSeconds(Time.realtimeSinceStartup - lastSyncTime);
    }

    void IsOverADay()
    {
        if(GameManager.gameState == GameState.Menu)
        {
            if (isSyncNetworkTime)
            {
                DateTime tempDateTime = nowDateTime.AddSeconds(Time.realtimeSinceStartup - lastSyncTime);
                // Calendar days crossed since the last sync; this reaches 1 once midnight
                // passes.
                int tempInt = (tempDateTime.Date - nowDateTime.Date).Days;
                if (tempInt >= 1)
                {
                    // nowDateTime is not advanced here, so every check after midnight schedules
                    // polling again until a successful sync replaces it.
                    InvokeRepeating("GetNetworkTime", 0, 15);
                }
            }
        }
        else
        {
            // Leaving the menu state stops the check for good until Initialized is called again.
            CancelInvoke("IsOverADay");
        }
    }
}
