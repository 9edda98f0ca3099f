/*
 * Fills and shows the end-of-match results panel and handles sharing it. Callers push results
 * through the Set methods, which store the numbers and write localized labels, then call OpenMenu,
 * which activates the panel and starts the rank countdown coroutine that reads the stored
 * survicorCount. Each share button starts Screenshot with a platform code from 1 to 8; it swaps
 * some objects for the capture, saves the image, then calls the matching ShareSystem method with
 * GetShareRewards as the callback. GetShareRewards adds a one-time bonus to the player's money and
 * diamonds and rewrites the labels through the same Set methods.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 这是玩家死亡之后显示结果的一个界面, 其中包括了本局游戏获得的金钱, 击杀数等等
/// 之后玩家再通过点击界面中的按钮返回模式选择界面或者重新尝试。
/// </summary>
public class GameOverMenu : MonoBehaviour
{
    /// <summary>
    /// Final rank passed to SetSurvivor; only PlaySurvivorAnimation reads it, as the value to count
    /// down to from 100.
    /// </summary>
    private int survicorCount;
    private int killCount;
    /// <summary>
    /// Money and diamond totals; GetShareRewards computes its bonus from them and then raises them
    /// through SetGetMoney and SetDiamond.
    /// </summary>
    private int getMoneyCount;
    private int getDiamondCount;

    /// <summary>
    /// Targets for the damage and score count-up coroutines, stored by SetDamage and SetScore.
    /// </summary>
    private int damage;
    private int score;
    private bool isNewScore;

    [SerializeField]
    private UILabel playerName_UILabel;       //玩家战队名字

    [SerializeField]
    private UILabel survivor_UILabel;         //玩家排名

    [SerializeField]
    private UILabel encourage_UILabel;         //结束语

    [SerializeField]
    private UILabel kill_UILabel;             //玩家击杀数 

    [SerializeField]
    private UILabel getMoney_UILabel;         //玩家最后的收入

    [SerializeField]
    private UILabel damage_UILabel;         //伤害

    [SerializeField]
    private UILabel score_UILabel;         //积分

    [SerializeField]
    private UILabel achievement_UILabel;        //获得的成就

    [SerializeField]
    private UILabel diamond_UILabel;       //获得钻石数量

    [SerializeField]
    private GameObject waterVideo;      //水印视频

    [SerializeField]
    private UIButtonEffect watchVideo_UIButtonEffect;   //观看视频的按钮

    [SerializeField]
    private UILabel watchVideoMoney_UILabel;        //观看视频获得的金钱

    [SerializeField]
    private GameManager gameManager;

    [SerializeField]
    private AudioClip di_AudioClip;         //数字增长的音效

    [SerializeField]
    private ShareSystem shareSystem;        //分享系统

    [SerializeField]
    private GameObject openWhenScreenshot;      //截图的时候显示
    [SerializeField]
    private GameObject closeWhenScreenshot;     //在截图的时候关闭            

    /// <summary>
    /// Cheat checks this for null, so it can be left unassigned in the Inspector.
    /// </summary>
    [SerializeField]
    private UILabel cheatNum_UILabel; //作弊阿的提示

    [SerializeField]
    private RateWindow rateWindow;      //评论窗口

    [SerializeField]
    private GameObject sharePlatformWindow;     //分享窗口

    /// <summary>
    /// Makes GetShareRewards pay the bonus at most once per instance of this panel, even if the
    /// callback runs more than once.
    /// </summary>
    private bool isGetShareRewards;     //是否已经获得分享奖励了


    private void Start()
    {
        // Invoke finds the method by name, so renaming ShowRate silently stops the rate window;
        // Start runs once, when this component is first enabled, so the one-second delay counts
        // from the panel's first activation.
        Invoke("ShowRate", 1f);
    }

    private void ShowRate()
    {
        // The rate window opens only when its own IsShow check returns true.
        if (rateWindow.IsShow())
        {
            rateWindow.OpenMenu();
        }
    }

    /// <summary>
    /// 开启显示结束界面
    /// </summary>
    public void OpenMenu()
    {
        gameObject.SetActive(true);
        // The setters must be called before this, because the countdown reads survicorCount after
        // its first 0.25 s wait.
        PlayAnimation();
    }

    /// <summary>
    /// Shows the panel without starting the rank countdown, so the rank label keeps whatever text
    /// it already has.
    /// </summary>
    public void OpenMenu2()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭显示结束界面
    /// </summary>
    public void CloseMenu()
    {
        // Deactivating the object also stops coroutines started on this component, such as a
        // running countdown or a pending Screenshot.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 播放界面中数字增长
    /// </summary>
    private void PlayAnimation()
    {
        // Started by string name, which lets StopCoroutine with the same string stop it, but this
        // breaks silently if the method is renamed.
        StartCoroutine("PlaySurvivorAnimation");
    }

    /// <summary>
    /// 玩家排名数字上升
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlaySurvivorAnimation()
    {
        if (Localization.language == "English")
        {
            survivor_UILabel.text = "100th";
        }
        else
        {
            survivor_UILabel.text = "第 100";
        }
        yield return new WaitForSeconds(0.25f);
        float nowCount = 100;
        // Dividing the distance by 1 second makes the countdown last about one second whatever the
        // rank: for rank 20, speed is 80 per second, so at 60 frames per second nowCount falls
        // about 1.33 per frame.
        float speed = (100 - survicorCount) / 1f;
        int oldNum = (int)nowCount;
        TweenScale ts = survivor_UILabel.GetComponent<TweenScale>();
        // If survicorCount is 100 or more, the loop never runs and the label keeps the starting
        // 100 text.
        while (nowCount > survicorCount)
        {
            nowCount -= Time.deltaTime * speed;
            // Clamping makes the last frame land exactly on the rank instead of overshooting below
            // it.
            if (nowCount < survicorCount)
            {
                nowCount = survicorCount;
            }
            // CeilToInt fits a falling value: 99.4 already shows 99, and the rank itself appears
            // once nowCount reaches it. The sound and the scale pulse fire only when the shown
            // integer changes, not on every frame.
            if (oldNum != Mathf.CeilToInt(nowCount))
            {
                AudioSource.PlayClipAtPoint(di_AudioClip, Vector3.zero, 0.5f);
                oldNum = Mathf.CeilToInt(nowCount);
                if (Localization.language == "English")
                {
                    survivor_UILabel.text = oldNum.ToString() + "th";
                }
                else
                {
                    survivor_UILabel.text = "第 " + oldNum.ToString();
                }
                // Rewinding before Play restarts the pulse for each new number, even if the
                // previous tween has not finished.
                ts.ResetToBeginning();
                ts.Play();
            }
            // Yielding null advances one step per rendered frame, so Time.deltaTime is the time
            // since the previous step.
            yield return null;
        }
    }

    /// <summary>
    /// 击杀数字增加
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayKillAnimation()
    {
        kill_UILabel.text = "0";
        yield return new WaitForSeconds(0.25f);
        float nowCount = 0;
        // Speed equals the target per second, giving about one second of counting; a target of 0
        // skips the loop and leaves the label at "0".
        float speed = killCount / 1f;
        int oldNum = (int)nowCount;
        TweenScale ts = kill_UILabel.GetComponent<TweenScale>();
        while (nowCount < killCount)
        {
            nowCount += Time.deltaTime * speed;
            if (nowCount > killCount)
            {
                nowCount = killCount;
            }
            // FloorToInt fits a rising value, so a number appears only once it is fully reached:
            // 4.9 still shows 4.
            if (oldNum != Mathf.FloorToInt(nowCount))
            {
                AudioSource.PlayClipAtPoint(di_AudioClip, Vector3.zero, 0.5f);
                oldNum = Mathf.FloorToInt(nowCount);
                kill_UILabel.text = oldNum.ToString();
                ts.ResetToBeginning();
                ts.Play();
            }
            yield return null;
        }
    }

    /// <summary>
    /// 获得的金钱增加
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayGetMoneyAnimation()
    {
        getMoney_UILabel.text = "0";
        yield return new WaitForSeconds(0.25f);
        float nowCount = 0;
        // Large amounts skip values: 3000 money at 60 frames per second rises about 50 per frame,
        // so the sound plays once per frame rather than once per unit.
        float speed = getMoneyCount / 1f;
        int oldNum = (int)nowCount;
        TweenScale ts = getMoney_UILabel.GetComponent<TweenScale>();
        while (nowCount < getMoneyCount)
        {
            nowCount += Time.deltaTime * speed;
            if (nowCount > getMoneyCount)
            {
                nowCount = getMoneyCount;
            }
            if (oldNum != Mathf.FloorToInt(nowCount))
            {
                AudioSource.PlayClipAtPoint(di_AudioClip, Vector3.zero, 0.5f);
                oldNum = Mathf.FloorToInt(nowCount);
                getMoney_UILabel.text = oldNum.ToString();
                ts.ResetToBeginning();
                ts.Play();
            }
            yield return null;
        }
    }

    /// <summary>
    /// 伤害增加
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayDamageAnimation()
    {
        damage_UILabel.text = "0";
        yield return new WaitForSeconds(0.25f);
        float nowCount = 0;
        // Damage 500 counts at 500 per second, about 8.3 per frame at 60 frames per second, so the
        // label jumps several units at a time.
        float speed = damage / 1f;
        int oldNum = (int)nowCount;
        TweenScale ts = damage_UILabel.GetComponent<TweenScale>();
        while (nowCount < damage)
        {
            nowCount += Time.deltaTime * speed;
            if (nowCount > damage)
            {
                nowCount = damage;
            }
            if (oldNum != Mathf.FloorToInt(nowCount))
            {
                AudioSource.PlayClipAtPoint(di_AudioClip, Vector3.zero, 0.5f);
                oldNum = Mathf.FloorToInt(nowCount);
                damage_UILabel.text = oldNum.ToString();
                ts.ResetToBeginning();
                ts.Play();
            }
            yield return null;
        }
    }
    /// <summary>
    /// 获得积分增加动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayScoreAnimation()
    {
        score_UILabel.text = "0";
        yield return new WaitForSeconds(0.25f);
        float nowCount = 0;
        // These coroutines write a bare number, while SetScore writes prefixed text; whichever
        // runs last decides the format shown.
        float speed = score / 1f;
        int oldNum = (int)nowCount;
        TweenScale ts = score_UILabel.GetComponent<TweenScale>();
        while (nowCount < score)
        {
            nowCount += Time.deltaTime * speed;
            if (nowCount > score)
            {
                nowCount = score;
            }
            if (oldNum != Mathf.FloorToInt(nowCount))
            {
                AudioSource.PlayClipAtPoint(di_AudioClip, Vector3.zero, 0.5f);
                oldNum = Mathf.FloorToInt(nowCount);
                score_UILabel.text = oldNum.ToString();
                ts.ResetToBeginning();
                ts.Play();
            }
            yield return null;
        }
    }

    /// <summary>
    /// 设置玩家战队的名字
    /// </summary>
    /// <param name="_playerName"></param>
    public void SetPlayerName(string _playerName)
    {
        playerName_UILabel.text = _playerName;
    }
    /// <summary>
    /// 设置结束语
    /// </summary>
    /// <param name="_encourage"></param>
    public void SetEncourage(string _encourage)
    {
        encourage_UILabel.text = _encourage;
    }

    /// <summary>
    /// 设置排名
    /// </summary>
    /// <param name="survivor"></param>
    public void SetSurvivor(int survivor)
    {
        // Only stores the rank; PlaySurvivorAnimation writes the label when OpenMenu runs.
        survicorCount = survivor;
    }

    /// <summary>
    /// 设置击杀数
    /// </summary>
    /// <param name="kill"></param>
    public void SetKill(int kill)
    {
        killCount = kill;
        // The Set methods use English text only when Localization.language is exactly "English";
        // any other language gets the Chinese text.
        if (Localization.language == "English")
        {
            kill_UILabel.text = "Kills " + killCount;
        }
        else
        {
            kill_UILabel.text = "淘汰 " + killCount + " 名敌人";
        }
    }

    /// <summary>
    /// 设置最后获得的金钱
    /// </summary>
    /// <param name="money"></param>
    public void SetGetMoney(int money)
    {
        // GetShareRewards also calls this with the raised total, which updates both the stored
        // count and the label.
        getMoneyCount = money;
        if (Localization.language == "English")
        {
            getMoney_UILabel.text = "Money:  " + getMoneyCount.ToString();
        }
        else
        {
            getMoney_UILabel.text = "获得金钱:  " + getMoneyCount.ToString();
        }
    }

    /// <summary>
    /// 设置伤害值
    /// </summary>
    /// <param name="_damage"></param>
    public void SetDamage(int _damage)
    {
        damage = _damage;
        if (Localization.language == "English")
        {
            damage_UILabel.text = "Damage:  " + damage.ToString();
        }
        else
        {
            damage_UILabel.text = "伤害:  " + damage.ToString();
        }
    }

    /// <summary>
    /// 设置积分
    /// </summary>
    /// <param name="_score"></param>
    public void SetScore(int _score)
    {
        score = _score;
        if (Localization.language == "English")
        {
            score_UILabel.text = "Score:  " + score.ToString();
        }
        else
        {
            score_UILabel.text = "获得积分:  " + score.ToString();
        }
    }

    /// <summary>
    /// 设置钻石数量
    /// </summary>
    /// <param name="_diamond"></param>
    public void SetDiamond(int _diamond)
    {
        getDiamondCount = _diamond;
        // The diamond label is activated here, so calling this makes it visible even if it starts
        // hidden.
        diamond_UILabel.gameObject.SetActive(true);
        if (Localization.language == "English")
        {
            diamond_UILabel.text = "Diamond:  " + _diamond;
        }
        else
        {
            diamond_UILabel.text = "获得钻石:  " + _diamond;
        }
    }

    /// <summary>
    /// 设置达成的成就
    /// </summary>
    /// <param name="_achievement"></param>
    public void SetAchievement(string _achievement)
    {
        // The argument is used as a localization key, not as display text.
        achievement_UILabel.text = Localization.Get(_achievement, true);
    }

    public void OpenSharePlatformWindow()
    {
        sharePlatformWindow.SetActive(true);
    }

    /// <summary>
    /// 点击微信分享结果
    /// </summary>
    public void ShareResult_Wechat()
    {
        // Each share button passes a fixed platform code that Screenshot maps to a ShareSystem
        // call.
        StartCoroutine(Screenshot(1));
    }
    /// <summary>
    /// 点击微信朋友圈分享结果
    /// </summary>
    public void ShareResult_WechatMoments()
    {
        StartCoroutine(Screenshot(2));
    }
    /// <summary>
    /// 点击QQ分享结果
    /// </summary>
    public void ShareResult_QQ()
    {
        StartCoroutine(Screenshot(3));
    }
    /// <summary>
    /// 点击QQ空间分享结果
    /// </summary>
    public void ShareResult_Qzone()
    {
        StartCoroutine(Screenshot(4));
    }
    /// <summary>
    /// 点击Facebook分享结果
    /// </summary>
    public void ShareResult_Facebook()
    {
        StartCoroutine(Screenshot(5));
    }
    /// <summary>
    /// 点击Twitter分享结果
    /// </summary>
    public void ShareResult_Twitter()
    {
        StartCoroutine(Screenshot(6));
    }
    /// <summary>
    /// 点击Instagram分享结果
    /// </summary>
    public void ShareResult_Instagram()
    {
        StartCoroutine(Screenshot(7));
    }
    /// <summary>
    /// 点击Whatsapp分享结果
    /// </summary>
    public void ShareResult_Whatsapp()
    {
        StartCoroutine(Screenshot(8));
    }

    /// <summary>
    /// 截图然后分享到指定平台
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private IEnumerator Screenshot(int type)
    {
        // The screenshot-only objects are swapped in and the share window hidden, so the capture
        // shows the panel in its capture layout.
        openWhenScreenshot.SetActive(true);
        closeWhenScreenshot.SetActive(false);
        sharePlatformWindow.SetActive(false);
        // WaitForEndOfFrame lets the changed objects render before the capture; capturing at once
        // would still show the previous frame's layout.
        yield return new WaitForEndOfFrame();
        // Waiting on the nested coroutine keeps the screenshot-only objects visible until
        // CaptureScreenshot has finished.
        yield return StartCoroutine(GameCommonlyMethod.CaptureScreenshot("Screenshot.png"));
        openWhenScreenshot.SetActive(false);
        closeWhenScreenshot.SetActive(true);
        // A type outside 1 to 8 matches no case, so the image is captured but nothing is shared.
        switch (type)
        {
            case 1:
                // GetShareRewards is passed as the callback to each platform's share method, so
                // when the bonus is paid depends on ShareSystem.
                shareSystem.Share_WeChat_SharePersonalData_MyBattleResult(GetShareRewards);
                break;
            case 2:
                shareSystem.Share_WeChatMoments_SharePersonalData_MyBattleResult(GetShareRewards);
                break;
            case 3:
                shareSystem.Share_QQ_SharePersonalData_MyBattleResult(GetShareRewards);
                break;
            case 4:
                shareSystem.Share_Qzone_SharePersonalData_MyBattleResult(GetShareRewards);
                break;
            case 5:
                shareSystem.Share_Facebook_SharePersonalData_MyBattleResult(GetShareRewards);
                break;
            case 6:
                shareSystem.Share_Twitter_SharePersonalData_MyBattleResult(GetShareRewards);
                break;
            case 7:
                shareSystem.Share_Instagram_SharePersonalData_MyBattleResult(GetShareRewards);
                break;
            case 8:
                shareSystem.Share_WhatsApp_SharePersonalData_MyBattleResult(GetShareRewards);
                break;
        }
    }

    /// <summary>
    /// 获得分享带来的奖励
    /// </summary>
    private void GetShareRewards()
    {
        if (!isGetShareRewards)
        {
            isGetShareRewards = true;
            int reward_Money = 0;
            if (getMoneyCount != 0)
            {
                // The bonus is 10 percent rounded up: 95 money gives 9.5, so 10 is added and the
                // label shows 105.
                reward_Money = Mathf.CeilToInt(getMoneyCount * 0.1f);
                PlayerInformation.Money += reward_Money;
                // SetGetMoney replaces getMoneyCount with the new total, so without the flag a
                // second call would compute its bonus from the already raised amount.
                SetGetMoney(getMoneyCount + reward_Money);
            }
            if (getDiamondCount != 0)
            {
                // reward_Money is reused for diamonds; 3 diamonds give 0.3, which rounds up to 1,
                // so any nonzero total earns at least one.
                reward_Money = Mathf.CeilToInt(getDiamondCount * 0.1f);
                PlayerInformation.Diamond += reward_Money;
                SetDiamond(getDiamondCount + reward_Money);
            }
        }
    }

    #region 作弊
    /// <summary>
    /// Logs the number and, when the label is assigned, shows it on screen.
    /// </summary>
    public void Cheat(int num)
    {
        Debug.Log("Cheat " + num);
        if (cheatNum_UILabel != null)
        {
            cheatNum_UILabel.gameObject.SetActive(true);
            cheatNum_UILabel.text = num.ToString();
        }
    }
    #endregion
}
