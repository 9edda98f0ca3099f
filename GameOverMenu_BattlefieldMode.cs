/*
 * Drives the battlefield-mode results screen. Setters fill the labels and store the per-match
 * numbers, OpenMenu shows the panel and starts a one-time rank countdown, and the ShareResult_
 * buttons take a screenshot before handing off to the share system. Each count animation moves a
 * label toward a stored value over about one second, playing a click and a scale tween whenever
 * the shown whole number changes. GetShareRewards reads the stored money and diamond counts again,
 * so the setters must run before a share starts for the bonus to match the match result. A rate
 * window is offered one second after Start.
 */
using UnityEngine;
using System.Collections;
#pragma warning disable 0414

public class GameOverMenu_BattlefieldMode : MonoBehaviour
{
    /// <summary>
    /// Target rank for the countdown; with the default 0 the label counts all the way from 100 down
    /// to 0.
    /// </summary>
    private int scoreRank = 0;
    private int killCount = 0;
    private int getMoneyCount = 0;
    private int getDiamondCount = 0;
    private int damage = 0;
    private int score = 0;
    private bool isNewScore = false;

    [SerializeField]
    private UILabel playerName_UILabel;
    [SerializeField]
    private UILabel scoreRank_UILabel;
    [SerializeField]
    private UILabel encourage_UILabel;
    [SerializeField]
    private UILabel kill_UILabel;
    [SerializeField]
    private UILabel death_UILabel;
    [SerializeField]
    private UILabel damage_UILabel;
    [SerializeField]
    private UILabel score_UILabel;
    [SerializeField]
    private UILabel getMoney_UILabel;
    [SerializeField]
    private UILabel diamond_UILabel;
    [SerializeField]
    private UILabel achievement_UILabel;
    [SerializeField]
    private GameObject waterVideo;
    [SerializeField]
    private UIButtonEffect watchVideo_UIButtonEffect;
    [SerializeField]
    private UILabel watchVideoMoney_UILabel;
    [SerializeField]
    private GameManager gameManager;
    [SerializeField]
    private AudioClip di_AudioClip;

    [SerializeField]
    private ShareSystem shareSystem;
    [SerializeField]
    private GameObject openWhenScreenshot;
    [SerializeField]
    private GameObject closeWhenScreenshot;
    [SerializeField]
    private UILabel cheatNum_UILabel;
    [SerializeField]
    private RateWindow rateWindow;

    [SerializeField]
    private GameObject sharePlatformWindow;
    
    /// <summary>
    /// Makes OpenMenu start the rank countdown only on its first call, so reopening the panel
    /// leaves the final rank on screen.
    /// </summary>
    private bool wasPlayAnimation = false;
    /// <summary>
    /// Set by the first GetShareRewards call, so a match's share bonus is paid once per instance
    /// however many platforms the player shares to.
    /// </summary>
    private bool isGetShareRewards = false;

    void Start()
    {
        // Invoke looks the method up by name, so renaming ShowRate silently stops the rate prompt.
        Invoke("ShowRate", 1f);   
    }

    void ShowRate()
    {
        // The rate window decides whether it should appear, and it is opened only when IsShow
        // returns true.
        if (rateWindow.IsShow())
        {
            rateWindow.OpenMenu();
        }
    }

    public void OpenMenu()
    {
        gameObject.SetActive(true);

        PlayAnimation();
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    void PlayAnimation()
    {
        if (!wasPlayAnimation)
        {
            wasPlayAnimation = true;

            // Started by name, so this string must stay in step with the coroutine's method name.
            StartCoroutine("PlayScoreRankAnimation");
        }
    }

    IEnumerator PlayScoreRankAnimation()
    {	
        if(Localization.language == "English")
            scoreRank_UILabel.text = 100 + "th";
        else
            scoreRank_UILabel.text = "全场第" + 100;
        // The starting value of 100 stays visible for a quarter second before counting begins.
        yield return new WaitForSeconds(0.25f);

        float nowScoreRank = 100;
        // Speed is distance per second, so the countdown lasts about one second whatever the rank:
        // rank 40 gives 60 per second, ticking 100 down to 40. A rank of 100 or more skips the
        // loop and leaves 100 shown.
        float speed = (100 - scoreRank) / 1f;
        int oldNum = (int)nowScoreRank;
        TweenScale ts = scoreRank_UILabel.GetComponent<TweenScale>();

        while (nowScoreRank > scoreRank)
        {
            nowScoreRank -= Time.deltaTime * speed;
            // Clamping makes the last frame land exactly on scoreRank instead of overshooting it.
            if (nowScoreRank < scoreRank) nowScoreRank = scoreRank;

            // Ceiling is used while counting down, so the label drops to 99 only once the value
            // falls below 99. If several whole numbers pass in one frame, one click plays and the
            // label jumps.
            if (oldNum != Mathf.CeilToInt(nowScoreRank))
            {
                AudioSource.PlayClipAtPoint(di_AudioClip, Vector3.zero, 0.5f);
                oldNum = Mathf.CeilToInt(nowScoreRank);
                if(Localization.language == "English")
                    scoreRank_UILabel.text = oldNum.ToString () + "th";
                else
                    scoreRank_UILabel.text = "全场第" + oldNum.ToString();
                ts.ResetToBeginning();
                ts.Play();
            }
            yield return null;
        }
    }

    /// <summary>
    /// Counts the kill label up from 0 to killCount in about one second and replaces the prefixed
    /// text SetKill wrote with a bare number. Zero kills skip the loop and leave 0 shown.
    /// </summary>
    IEnumerator PlayKillAnimation()
    {
        kill_UILabel.text = 0 + "";
        yield return new WaitForSeconds(0.25f);

        float nowCount = 0;
        // The rate per second equals the total: 12 kills means 12 per second, about one step every
        // 5 frames at 60 frames a second.
        float speed = killCount / 1f;
        int oldNum = (int)nowCount;
        TweenScale ts = kill_UILabel.GetComponent<TweenScale>();

        while (nowCount < killCount)
        {
            nowCount += Time.deltaTime * speed;
            if (nowCount > killCount) nowCount = killCount;

            // Floor is used while counting up, so each whole number appears only once it is fully
            // reached.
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
    /// Same one-second count-up as the kill animation, driven by getMoneyCount.
    /// </summary>
    IEnumerator PlayGetMoneyAnimation()
    {
        getMoney_UILabel.text = 0 + "";
        yield return new WaitForSeconds(0.25f);

        float nowCount = 0;
        float speed = getMoneyCount / 1f;
        int oldNum = (int)nowCount;
        TweenScale ts = getMoney_UILabel.GetComponent<TweenScale>();

        while (nowCount < getMoneyCount)
        {
            nowCount += Time.deltaTime * speed;
            if (nowCount > getMoneyCount) nowCount = getMoneyCount;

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
    /// Same count-up for damage. Large totals advance many units per frame: 5000 at 60 frames a
    /// second moves about 83 per frame, so the label jumps and only one click sounds per frame.
    /// </summary>
    IEnumerator PlayDamageAnimation()
    {
        damage_UILabel.text = 0 + "";
        yield return new WaitForSeconds(0.25f);

        float nowCount = 0;
        float speed = damage / 1f;
        int oldNum = (int)nowCount;
        TweenScale ts = damage_UILabel.GetComponent<TweenScale>();

        while (nowCount < damage)
        {
            nowCount += Time.deltaTime * speed;
            if (nowCount > damage) nowCount = damage;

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
    /// Same one-second count-up, driven by score.
    /// </summary>
    IEnumerator PlayScoreAnimation()
    {
        score_UILabel.text = 0 + "";
        yield return new WaitForSeconds(0.25f);

        float nowCount = 0;
        float speed = score / 1f;
        int oldNum = (int)nowCount;
        TweenScale ts = score_UILabel.GetComponent<TweenScale>();

        while (nowCount < score)
        {
            nowCount += Time.deltaTime * speed;
            if (nowCount > score) nowCount = score;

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

    public void SetPlayerName(string _playerName)
    {
        playerName_UILabel.text = _playerName;
    }

    public void SetEncourage(string _encourage)
    {
        encourage_UILabel.text = _encourage;
    }

    /// <summary>
    /// Only stores the rank; the countdown writes the label.
    /// </summary>
    public void SetScoreRank(int _scoreRank)
    {
        scoreRank = _scoreRank; 
    }

    /// <summary>
    /// Stores the count for the kill animation and writes a language-dependent prefixed label
    /// straight away.
    /// </summary>
    public void SetKill(int kill)
    {
        killCount = kill;
        if(Localization.language == "English")
            kill_UILabel.text = "Kills：" + killCount;
        else
            kill_UILabel.text = "击败：" + killCount;
    }

    public void SetDeath(int death)
    {
        if(Localization.language == "English")
            death_UILabel.text = "Deaths：" + death;
        else
            death_UILabel.text = "被击败：" + death;
    }

    /// <summary>
    /// getMoneyCount is also the base for the share bonus, and GetShareRewards calls this again
    /// with the raised amount.
    /// </summary>
    public void SetGetMoney(int money)
    {
        getMoneyCount = money;
        if(Localization.language == "English")
            getMoney_UILabel.text = "Money：" + getMoneyCount;
        else
            getMoney_UILabel.text = "获得金钱：" + getMoneyCount;
    }

    public void SetDamage(int _damage)
    {
        damage = _damage;
        if(Localization.language == "English")
            damage_UILabel.text ="Damage：" + damage;
        else
            damage_UILabel.text ="伤害：" + damage;
    }

    public void SetScore(int _score)
    {
        score = _score;
        if(Localization.language == "English")
            score_UILabel.text = "Score：" + score;
        else
            score_UILabel.text = "得分：" + score;
    }

    /// <summary>
    /// Makes the diamond label visible as well as setting it; getDiamondCount is the base for the
    /// diamond share bonus.
    /// </summary>
    public void SetDiamond(int _diamond)
    {
        getDiamondCount = _diamond;
        diamond_UILabel.gameObject.SetActive(true);
        if(Localization.language == "English")
            diamond_UILabel.text = "Diamond：" + _diamond;
        else
            diamond_UILabel.text = "获得钻石：" + _diamond;
    }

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
    /// Each ShareResult_ button passes a platform code from 1 to 8, which Screenshot maps to one
    /// share method.
    /// </summary>
    public void ShareResult_Wechat()
    {
        StartCoroutine(Screenshot(1));
    }

    public void ShareResult_WechatMoments()
    {
        StartCoroutine(Screenshot(2));
    }

    public void ShareResult_QQ()
    {
        StartCoroutine(Screenshot(3));
    }

    public void ShareResult_Qzone()
    {
        StartCoroutine(Screenshot(4));
    }

    public void ShareResult_Facebook()
    {
        StartCoroutine(Screenshot(5));
    }

    public void ShareResult_Twitter()
    {
        StartCoroutine(Screenshot(6));
    }

    public void ShareResult_Instagram()
    {
        StartCoroutine(Screenshot(7));
    }

    public void ShareResult_Whatsapp()
    {
        StartCoroutine(Screenshot(8));
    }

    IEnumerator Screenshot(int type)
    {
        // Swaps in the screenshot layout and hides the platform picker, so the picker and the
        // closeWhenScreenshot objects stay out of the image.
        openWhenScreenshot.SetActive(true);
        closeWhenScreenshot.SetActive(false);
        sharePlatformWindow.SetActive(false);

        // Waiting for the end of the frame lets the swapped layout render before the capture runs.
        yield return new WaitForEndOfFrame();
        // Waits for the capture coroutine to finish, so sharing starts only after the capture has
        // completed.
        yield return StartCoroutine(GameCommonlyMethod.CaptureScreenshot(
            "Screenshot.png"));

        // Restores the normal layout once the capture is done.
        openWhenScreenshot.SetActive(false);
        closeWhenScreenshot.SetActive(true);

        // A code outside 1 to 8 still takes the screenshot but starts no share.
        switch (type)
        {
            case 1:
                // GetShareRewards is passed as the callback; ShareSystem decides when it runs.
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
    /// Adds a bonus of 10% rounded up to the player's money and diamonds. For example, 25 money
    /// gives ceil(2.5) = 3, so PlayerInformation.Money rises by 3 and the label shows 28. Zero
    /// counts are skipped.
    /// </summary>
    void GetShareRewards()
    {
        if (!isGetShareRewards)
        {
            isGetShareRewards = true;

            int addN = 0;
            if (getMoneyCount != 0)
            {
                addN = Mathf.CeilToInt(getMoneyCount * 0.1f);

                PlayerInformation.Money += addN;
                // This also raises getMoneyCount itself to the new total.
                SetGetMoney(getMoneyCount + addN);
            }
            if (getDiamondCount != 0)
            {
                addN = Mathf.CeilToInt(getDiamondCount * 0.1f);
                PlayerInformation.Diamond += addN;
                SetDiamond(getDiamondCount + addN);
            }
        }
    }

    /// <summary>
    /// Logs the number and shows it on cheatNum_UILabel only when that label is assigned in the
    /// inspector.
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
}
