/*
 * Runs the free-gift countdown from network time, not the device clock. It asks GameNetwork for
 * the time and retries every 60 s until a non-empty reply arrives. It then computes the seconds
 * left from the last gift time in PlayerInformation and counts down once per real second in
 * Update. A pause forces a fresh fetch, and claiming a gift stores network time plus the real time
 * elapsed since the fetch.
 */
using UnityEngine;
using System.Threading;
using System;
using DG.Tweening;

public class FreeGiftTimer : MonoBehaviour
{
    [SerializeField] private GameNetwork gameNetwork;

    private Thread getNetworkTimeThread;

    public bool needGetNewTime;

    public DateTime lastGotDateTime;

    public bool getNetworkTimeCompleted;

    // 倒计时开始
    private bool startTimeBackwards;
    public bool canGetGift;
    private bool isGettingTime;
    public int leftSecond;

    // 只是辅助使用 为了 update方法对倒计时的秒处理效率
    private float time;

    // 获取网络时间时的本地运行时间
    private float gotDateTimeRealtime;

    private void Start()
    {
        GetNetworkTime();
    }
    public void GetNetworkTime()
    {
        // Once a reply has been stored this does nothing, so the self-scheduled 60 s retry stops;
        // Update clears the flag to force a new fetch.
        if (!getNetworkTimeCompleted)
        {
            CancelInvoke("DestroyTimeThread");

            getNetworkTimeCompleted = false;

            startTimeBackwards = false;

            canGetGift = false;
            
            StartCoroutine(gameNetwork.GetNetworkTime(WaittingForNetworkTimeGetBack));

            Invoke("GetNetworkTime", 60);
        }
    }

    public void WaittingForNetworkTimeGetBack(string time)
    {
        // An empty reply is ignored and the pending retry asks again.
        if (time != string.Empty)
        {
            lastGotDateTime = Convert.ToDateTime(time);

            // Records local real time at fetch so later network time can be estimated without
            // asking again.
            gotDateTimeRealtime = Time.realtimeSinceStartup;

            getNetworkTimeCompleted = true;

            CalculateLeftSecond();
        }
    }

    /// <summary>
    /// Aborts any running time thread and, if no reply has arrived yet, starts another request.
    /// </summary>
    private void DestroyTimeThread()
    {
        if (getNetworkTimeThread != null)
        {
            getNetworkTimeThread.Abort();
            getNetworkTimeThread = null;
        }

        if (!getNetworkTimeCompleted)
        {
            GetNetworkTime();
        }
    }

    private void CalculateLeftSecond()
    {
        int passedsecond = TimeTools.GetTheLastDateTimeToTargetDateTimePassedSecond(lastGotDateTime, TimeTools.StringToDateTime(PlayerInformation.theLastGotFreeGiftDateTime));

        // For example, if 3600 s are needed and 1000 s have passed, 2600 s are left; a result
        // below zero is clamped to 0.
        leftSecond = PlayerInformation.nextFreeGiftNeedSecond - passedsecond ;

        leftSecond = leftSecond < 0 ? 0 : leftSecond;

        startTimeBackwards = true;
    }

    private void TimeBackwards()
    {
        // time starts at 0, so the first tick fires on the first frame after the countdown starts.
        if (startTimeBackwards && (Time.realtimeSinceStartup - time) >= 1)
        {
            time = Time.realtimeSinceStartup;

            leftSecond--;

            // leftSecond keeps decreasing below zero, and canGetGift stays true.
            if (leftSecond > 0)
            {
                canGetGift = false;
            }
            else
            {
                canGetGift = true;
            }
        }
    }

    // 防止反复横跳程序 并关闭wifi手机
    private void Update()
    {
        if (needGetNewTime)
        {
            // Clears the completed flag so that GetNetworkTime's guard lets a new request through.
            needGetNewTime = false;

            getNetworkTimeCompleted = false;

            GetNetworkTime();
        }
        TimeBackwards();
    }

    private void OnApplicationPause()
    {
        needGetNewTime = true;
    }

    public void CalculateTheLastGotFreeGiftDateTime()
    {
        // Estimated network time at the moment of the claim: the fetched time plus real seconds
        // since the fetch, for example plus 90 s.
        PlayerInformation.SetFreeGiftTime(lastGotDateTime.AddSeconds(Time.realtimeSinceStartup - gotDateTimeRealtime).ToString());
        
        leftSecond = PlayerInformation.nextFreeGiftNeedSecond;
        canGetGift = false;
    } 
}
