/*
 * Drives the character shop panel. Each redraw highlights the selected entry, replaces the preview
 * model under the spawn point, and shows the in-use, use or acquisition controls that fit the
 * character's ownership record. Records come from PlayerInformation.GetOwnCharacters: the string
 * is split on '/' by character number, and each record on '|' into state, timestamp and fragment
 * count. The buy methods write one record back through SetOwnCharacters. Timed states 1 and 2 are
 * checked against GameTime on redraw and cleared once they run out. Opening also requests today's
 * top-10 list, whose reply may rewrite record 5.
 */
using UnityEngine;

/// <summary>
/// PlayerData里的Characters：状态/获得的时间/碎片数量
///
/// 状态：0-没拥有;1-拥有(7天);2-拥有(30天);3-拥有(永久);
/// </summary>
public class CharactersShopMenu : MonoBehaviour
{
    /// <summary>
    /// Used only to open the diamond shop when a diamond purchase cannot be afforded.
    /// </summary>
    [SerializeField]
    private GameShopMenu gameShopMenu;
    /// <summary>
    /// Hidden while this menu is open and shown again when it closes.
    /// </summary>
    [SerializeField]
    private GameObject teamCharactors;
    [SerializeField]
    private ShareSystem shareSystem;
    [SerializeField]
    private CharactersManager charactersManager;
    /// <summary>
    /// Shop entries. Each entry's num is both its index into the ownership records and the value
    /// compared with PlayerInformation.UsingCharacter.
    /// </summary>
    [SerializeField]
    private ShopCharacterInfo[] shopCharacterInfos;
    /// <summary>
    /// Parent of the preview model. Every redraw destroys its children and spawns a fresh one, and
    /// it is toggled with the menu so the model only shows while the menu is open.
    /// </summary>
    [SerializeField]
    private Transform shopCharactersInstantiatePoint;

    /// <summary>
    /// Action buttons. Each redraw switches all four off and turns on at most one, depending on
    /// whether the character is in use, owned, shareable or ready to claim.
    /// </summary>
    [SerializeField]
    private GameObject shareGO;
    [SerializeField]
    private GameObject useGO;
    [SerializeField]
    private GameObject getGO;
    [SerializeField]
    private GameObject usingGO;

    [SerializeField]
    private UILabel name_UILabel;
    [SerializeField]
    private UILabel specialEffect_UILabel;
    [SerializeField]
    private UILabel getCondition_UILabel;

    /// <summary>
    /// Each redraw hides all nine purchase buttons first. Only some branches of the not-owned case
    /// turn one or two back on and move them into place.
    /// </summary>
    [SerializeField]
    private GameObject moneyBuy_7DayGO;
    [SerializeField]
    private GameObject moneyBuy_30DayGO;
    [SerializeField]
    private GameObject moneyBuy_ForeverGO;
    [SerializeField]
    private GameObject diamondBuy_7DayGO;
    [SerializeField]
    private GameObject diamondBuy_30DayGO;
    [SerializeField]
    private GameObject diamondBuy_ForeverGO;
    [SerializeField]
    private GameObject cashBuy_7DayGO;
    [SerializeField]
    private GameObject cashBuy_30DayGO;
    [SerializeField]
    private GameObject cashBuy_ForeverGO;

    [SerializeField]
    private UILabel money_7Day_UILabel;
    [SerializeField]
    private UILabel money_30Day_UILabel;
    [SerializeField]
    private UILabel money_Forever_UILabel;
    [SerializeField]
    private UILabel diamond_7Day_UILabel;
    [SerializeField]
    private UILabel diamond_30Day_UILabel;
    [SerializeField]
    private UILabel diamond_Forever_UILabel;
    [SerializeField]
    private UILabel cash_7Day_UILabel;
    [SerializeField]
    private UILabel cash_30Day_UILabel;
    [SerializeField]
    private UILabel cash_Forever_UILabel;


    /// <summary>
    /// Currency balances, refreshed from PlayerInformation on every redraw of an entry.
    /// </summary>
    [SerializeField]
    private UILabel myMoney_UILabel;
    [SerializeField]
    private UILabel myDiamond_UILabel;

    /// <summary>
    /// Selected entry. It stays null until the first redraw picks the character in use, and the
    /// parameterless UpdateUIsInfo redraws it. Use and the buy methods read its num and prices, so
    /// it must be set before they run.
    /// </summary>
    private ShopCharacterInfo nowShopCharacterInfo;

    [SerializeField]
    private GameObject characterSelectUI;

    private bool isGettingTop10FromNetwork = false;
    /// <summary>
    /// Starts at -99 so the first request always passes the five-second gap check: Time.time is
    /// never negative, so Time.time + 99 always exceeds 5.
    /// </summary>
    private float lastGetTop10FromNetworkTime = -99f;

    /// <summary>
    /// Redraws before requesting the leaderboard, so the panel shows the stored records at once.
    /// The reply can change record 5 later without triggering a redraw.
    /// </summary>
    public void OpenMenu()
    {
        this.gameObject.SetActive(true);
        UpdateUIsInfo();
        teamCharactors.SetActive(false);

        GetTop10FromNetwork();
        characterSelectUI.SetActive(true);

        shopCharactersInstantiatePoint.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reverses the four visibility toggles made by OpenMenu. The preview model is not destroyed;
    /// it stays under the hidden spawn point until the next redraw replaces it.
    /// </summary>
    public void CloseMenu()
    {
        this.gameObject.SetActive(false);
        teamCharactors.SetActive(true);
        characterSelectUI.SetActive(false);
        shopCharactersInstantiatePoint.gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes a remaining time in the largest fitting unit, rounding up so any partial unit counts
    /// as a whole one. Any language value other than exactly "English" gets the Chinese text.
    /// </summary>
    private void CalculateLeftTimeAndShow(int leftSeconds)
    {
        if (leftSeconds < 3600)
        {
            // Below one hour the count is in minutes, for example 3599 s gives ceil(59.98) = 60
            // minutes and 61 s gives 2.
            int minutes = Mathf.CeilToInt(leftSeconds / 60f);
            if (Localization.language == "English")
            {
                getCondition_UILabel.text = "Left " + minutes + " minute can be used";
            }
            else
            {
                getCondition_UILabel.text = "还剩" + minutes + "分钟可使用";
            }
        }
        else if (leftSeconds < 86400)
        {
            // Here the value held in minutes is a count of hours: 3600 s gives exactly 1, and
            // 86399 s rounds up to 24.
            int minutes = Mathf.CeilToInt(leftSeconds / 3600f);
            if (Localization.language == "English")
            {
                getCondition_UILabel.text = "Left " + minutes + " hours can be used";
            }
            else
            {
                getCondition_UILabel.text = "还剩" + minutes + "小时可使用";
            }
        }
        else
        {
            // From 86400 s upward the count is in days: 86400 s gives 1, while 86401 s already
            // rounds up to 2.
            int days = Mathf.CeilToInt(leftSeconds / 86400f);
            if (Localization.language == "English")
            {
                getCondition_UILabel.text = "Left " + days + " days can be used";
            }
            else
            {
                getCondition_UILabel.text = "还剩" + days + "天可使用";
            }
        }
    }

    /// <summary>
    /// Skips the request unless more than five seconds have passed since the last one was sent, so
    /// reopening the menu quickly does not resend it.
    /// </summary>
    private void GetTop10FromNetwork()
    {
        if((Time.time - lastGetTop10FromNetworkTime) > 5f)
        {
            isGettingTop10FromNetwork = true;
            GetTop10FromNetwork2();
        }
    }

    /// <summary>
    /// Stamps the time when the request is sent, not when it is answered, so the five-second gap
    /// counts from the send.
    /// </summary>
    private void GetTop10FromNetwork2()
    {
        isGettingTop10FromNetwork = false;
        lastGetTop10FromNetworkTime = Time.time;

        // The GameNetwork is looked up by tag on every request. If no object carries the tag,
        // FindWithTag returns null and the GetComponent call throws.
        GameNetwork gameNetwork = GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>();
        // The coroutine runs on the GameNetwork component, so deactivating this menu does not stop
        // it. Top10 is passed in as the reply callback.
        gameNetwork.StartCoroutine(gameNetwork.GetTop10(Top10));
    }

    /// <summary>
    /// Handles the leaderboard reply. info holds entries separated by '/', each starting with a
    /// network ID before its first '|'. If the local player's ID is listed, record 5 may be set to
    /// state 1 with today's date, keeping its fragment count. A failed reply changes nothing.
    /// </summary>
    private void Top10(bool success, string info)
    {
        if (success)
        {
            // Set on any successful reply, whether or not the player is listed.
            PlayerInformation.IsGotTodayTop10 = true;
            string[] split = info.Split('/');
            for (int i = 0; i < split.Length; i++)
            {
                // Empty segments, such as the one after a trailing '/', are skipped.
                if (split[i] != string.Empty)
                {
                    string[] split2 = split[i].Split('|');
                    // Trimmed so spaces or line breaks around the ID do not prevent the match.
                    split2[0] = split2[0].Trim();
                    if (split2[0] == PlayerInformation.GetPlayerNetworkID())
                    {
                        // Record 5 is read as state, date and fragment count. Only its date and
                        // fragment count are used below.
                        string others = PlayerInformation.GetOwnCharacters().Split('/')[5];
                        string[] others_ = others.Split('|');
                        System.DateTime hadStateTime = TimeTools.StringToDateTime(others_[1]);
                        // Rewrites only when the stored date is at least a full day before now, so
                        // repeated replies within that span do not restart the 7-day window. For
                        // example, a record stamped 30 hours ago is rewritten, while one stamped
                        // 20 hours ago is left alone.
                        if ((GameTime.Instance.NowTime() - hadStateTime).TotalDays >= 1)
                        {
                            // The date is written without a time of day, unlike Get, which stores
                            // hours, minutes and seconds for timed states.
                            PlayerInformation.SetOwnCharacters(5, "1", (GameTime.Instance.NowTime().ToString("yyyy-M-d")), others_[2]);
                        }
                        // Stops at the first entry that matches the player, so the rest of the
                        // list is not read.
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// With no selection yet, walks every entry. The one in use gets the highlight and becomes the
    /// selection through the detailed overload, and each entry's lock overlay follows its record's
    /// state. Once a selection exists, only that entry is redrawn, so other entries' highlights and
    /// locks are left as they are.
    /// </summary>
    private void UpdateUIsInfo()
    {
        if (nowShopCharacterInfo == null)
        {
            for (int i = 0; i < shopCharacterInfos.Length; i++)
            {
                if (PlayerInformation.UsingCharacter == shopCharacterInfos[i].num)
                {
                    shopCharacterInfos[i].ShowYellowBG();
                    UpdateUIsInfo(shopCharacterInfos[i]);
                }
                else
                {
                    shopCharacterInfos[i].HideYellowBG();
                }

                // Checked after the detailed redraw above, so a timed record that just expired
                // there already reads "0" here and the entry is locked.
                if (PlayerInformation.GetOwnCharacters().Split('/')[shopCharacterInfos[i].num].Split('|')[0] == "0")
                {
                    shopCharacterInfos[i].ShowLockUI();
                }
                else
                {
                    shopCharacterInfos[i].HideLockUI();
                }
            }
        }
        else
        {
            UpdateUIsInfo(nowShopCharacterInfo);
        }
    }

    /// <summary>
    /// Redraws the panel for one entry and makes it the selection. It branches on in use first,
    /// then owned (any state other than "0"), then not owned. The first two branches also expire
    /// timed records, and the end stacks the text labels according to which ones are visible.
    /// </summary>
    public void UpdateUIsInfo(ShopCharacterInfo shopCharacterInfo)
    {
        // Moves the highlight so only the new selection shows it.
        if (nowShopCharacterInfo != null)
        {
            nowShopCharacterInfo.HideYellowBG();
        }
        nowShopCharacterInfo = shopCharacterInfo;
        nowShopCharacterInfo.ShowYellowBG();

        // Children are destroyed from the last index down. Object.Destroy takes effect at the end
        // of the frame, so the old model still exists alongside the new one until then.
        for (int i = shopCharactersInstantiatePoint.childCount - 1; i >= 0; i--)
        {
            Destroy(shopCharactersInstantiatePoint.GetChild(i).gameObject);
        }
        // Spawned under the spawn point and reset to its origin. The prefab must carry a
        // TweenRotation, because PlayForward is called on it directly.
        GameObject newCharactor = Instantiate(shopCharacterInfo.character_Prefab, shopCharactersInstantiatePoint);
        newCharactor.transform.localPosition = Vector3.zero;
        newCharactor.GetComponent<TweenRotation>().PlayForward();

        myMoney_UILabel.text = PlayerInformation.Money.ToString();
        myDiamond_UILabel.text = PlayerInformation.Diamond.ToString();

        name_UILabel.text = Localization.Get(shopCharacterInfo.characterName);

        // Show the UI for using or unlocking characters
        if (PlayerInformation.UsingCharacter == shopCharacterInfo.num)
        {
            // In-use is tested before ownership, so the character in use is shown as in use even
            // if its record's state is "0".
            useGO.SetActive(false);
            shareGO.SetActive(false);
            getGO.SetActive(false);
            usingGO.SetActive(true);
            getCondition_UILabel.gameObject.SetActive(false);

            moneyBuy_7DayGO.SetActive(false);
            moneyBuy_30DayGO.SetActive(false);
            moneyBuy_ForeverGO.SetActive(false);
            diamondBuy_7DayGO.SetActive(false);
            diamondBuy_30DayGO.SetActive(false);
            diamondBuy_ForeverGO.SetActive(false);
            cashBuy_7DayGO.SetActive(false);
            cashBuy_30DayGO.SetActive(false);
            cashBuy_ForeverGO.SetActive(false);

            // The special-effect label is shown only when the entry has an effect key, and the
            // text is looked up through Localization.
            shopCharacterInfo.HideLockUI();
            // 特殊效果
            if (shopCharacterInfo.specialEffect != string.Empty)
            {
                specialEffect_UILabel.gameObject.SetActive(true);
                specialEffect_UILabel.text = Localization.Get(shopCharacterInfo.specialEffect);
            }
            else
            {
                specialEffect_UILabel.gameObject.SetActive(false);
            }


            // Only entries obtained through the top-10 list, or flagged isLife, run the expiry
            // check. Other get ways show no remaining time in this branch.
            if (shopCharacterInfo.characterGetWays == CommodityGetWays.TodayTop10)
            {
                getCondition_UILabel.gameObject.SetActive(true);
                string[] ownCharacterInfo = PlayerInformation.GetOwnCharacters().Split('/')[shopCharacterInfo.num].Split('|');
                System.DateTime hadStateTime = TimeTools.StringToDateTime(ownCharacterInfo[1]);
                // Seconds elapsed since the record's timestamp, truncated to an int.
                int hadSecond = (int)(GameTime.Instance.NowTime() - hadStateTime).TotalSeconds;

                if (ownCharacterInfo[0] == "1")  // 限时7天
                {
                    // 604800 is 7 × 86400 seconds. For example, a record stamped 6 days 23 hours
                    // ago gives hadSecond 601200, leaving 3600, which is shown as 1 hour.
                    int leftSeconds_7 = 604800 - hadSecond;
                    if (leftSeconds_7 > 0)
                    {
                        CalculateLeftTimeAndShow(leftSeconds_7);
                    }
                    else // 超过7天则变为未拥有状态
                    {
                        // 修改状态，并更新界面
                        PlayerInformation.SetOwnCharacters(shopCharacterInfo.num, "0", string.Empty, "0");
                        // 换回默认恐龙
                        PlayerInformation.UsingCharacter = 0;
                        shopCharacterInfo.ShowLockUI();
                        // The record now reads "0" and UsingCharacter is 0, so unless this entry's
                        // num is 0, the re-entrant call falls through to the not-owned branch and
                        // shows how to get the character again. The write above also reset the
                        // fragment count to "0". The outer call then continues and runs the label
                        // layout again.
                        UpdateUIsInfo(shopCharacterInfo);
                    }
                }
                else if (ownCharacterInfo[0] == "2")  // 限时30天
                {
                    // 2592000 is 30 × 86400 seconds. State 2 goes through the same expiry steps as
                    // state 1.
                    int leftSeconds_30 = 2592000 - hadSecond;
                    if (leftSeconds_30 > 0)
                    {
                        CalculateLeftTimeAndShow(leftSeconds_30);
                    }
                    else  // 超过30天则变为未拥有状态
                    {
                        // 修改状态，并更新界面
                        PlayerInformation.SetOwnCharacters(shopCharacterInfo.num, "0", string.Empty, "0");
                        // 换回默认恐龙
                        PlayerInformation.UsingCharacter = 0;
                        shopCharacterInfo.ShowLockUI();
                        UpdateUIsInfo(shopCharacterInfo);
                    }
                }
            }
            else if(shopCharacterInfo.isLife == true)
            {
                // Same expiry check as the top-10 branch above, applied to entries flagged isLife.
                getCondition_UILabel.gameObject.SetActive(true);
                string[] ownCharacterInfo = PlayerInformation.GetOwnCharacters().Split('/')[shopCharacterInfo.num].Split('|');
                System.DateTime hadStateTime = TimeTools.StringToDateTime(ownCharacterInfo[1]);
                int hadSecond = (int)(GameTime.Instance.NowTime() - hadStateTime).TotalSeconds;

                if (ownCharacterInfo[0] == "1")  // 限时7天
                {
                    int leftSeconds_7 = 604800 - hadSecond;
                    if (leftSeconds_7 > 0)
                    {
                        CalculateLeftTimeAndShow(leftSeconds_7);
                    }
                    else // 超过7天则变为未拥有状态
                    {
                        // 修改状态，并更新界面
                        PlayerInformation.SetOwnCharacters(shopCharacterInfo.num, "0", string.Empty, "0");
                        // 换回默认恐龙
                        PlayerInformation.UsingCharacter = 0;
                        shopCharacterInfo.ShowLockUI();
                        UpdateUIsInfo(shopCharacterInfo);
                    }
                }
                else if (ownCharacterInfo[0] == "2")  // 限时30天
                {
                    int leftSeconds_30 = 2592000 - hadSecond;
                    if (leftSeconds_30 > 0)
                    {
                        CalculateLeftTimeAndShow(leftSeconds_30);
                    }
                    else  // 超过30天则变为未拥有状态
                    {
                        // 修改状态，并更新界面
                        PlayerInformation.SetOwnCharacters(shopCharacterInfo.num, "0", string.Empty, "0");
                        // 换回默认恐龙
                        PlayerInformation.UsingCharacter = 0;
                        shopCharacterInfo.ShowLockUI();
                        UpdateUIsInfo(shopCharacterInfo);
                    }
                }
            }
        }
        else if (PlayerInformation.GetOwnCharacters().Split('/')[shopCharacterInfo.num].Split('|')[0] != "0") // 除了默认角色，其他的角色就判断一下是否拥有
        {
            // Owned but not in use: only the use button is offered, and every purchase button
            // stays hidden.
            useGO.SetActive(true);
            shareGO.SetActive(false);
            getGO.SetActive(false);
            usingGO.SetActive(false);
            getCondition_UILabel.gameObject.SetActive(false);  // 不显示使用角色所需条件

            moneyBuy_7DayGO.SetActive(false);
            moneyBuy_30DayGO.SetActive(false);
            moneyBuy_ForeverGO.SetActive(false);
            diamondBuy_7DayGO.SetActive(false);
            diamondBuy_30DayGO.SetActive(false);
            diamondBuy_ForeverGO.SetActive(false);
            cashBuy_7DayGO.SetActive(false);
            cashBuy_30DayGO.SetActive(false);
            cashBuy_ForeverGO.SetActive(false);

            shopCharacterInfo.HideLockUI();
            if (shopCharacterInfo.specialEffect != string.Empty)
            {
                specialEffect_UILabel.gameObject.SetActive(true);
                specialEffect_UILabel.text = Localization.Get(shopCharacterInfo.specialEffect);
            }
            else
            {
                specialEffect_UILabel.gameObject.SetActive(false);
            }


            // The owned case repeats the same expiry checks, so a timed character that is owned
            // but not in use also expires when it is viewed.
            if (shopCharacterInfo.characterGetWays == CommodityGetWays.TodayTop10)
            {
                getCondition_UILabel.gameObject.SetActive(true);
                string[] ownCharacterInfo = PlayerInformation.GetOwnCharacters().Split('/')[shopCharacterInfo.num].Split('|');
                System.DateTime hadStateTime = TimeTools.StringToDateTime(ownCharacterInfo[1]);
                int hadSecond = (int)(GameTime.Instance.NowTime() - hadStateTime).TotalSeconds;

                if (ownCharacterInfo[0] == "1")  // 限时7天
                {
                    int leftSeconds_7 = 604800 - hadSecond;
                    if (leftSeconds_7 > 0)
                    {
                        CalculateLeftTimeAndShow(leftSeconds_7);
                    }
                    else // 超过7天则变为未拥有状态
                    {
                        // 修改状态，并更新界面
                        PlayerInformation.SetOwnCharacters(shopCharacterInfo.num, "0", string.Empty, "0");
                        // 换回默认恐龙
                        PlayerInformation.UsingCharacter = 0;
                        shopCharacterInfo.ShowLockUI();
                        UpdateUIsInfo(shopCharacterInfo);
                    }
                }
                else if (ownCharacterInfo[0] == "2")  // 限时30天
                {
                    int leftSeconds_30 = 2592000 - hadSecond;
                    if (leftSeconds_30 > 0)
                    {
                        CalculateLeftTimeAndShow(leftSeconds_30);
                    }
                    else  // 超过30天则变为未拥有状态
                    {
                        // 修改状态，并更新界面
                        PlayerInformation.SetOwnCharacters(shopCharacterInfo.num, "0", string.Empty, "0");
                        // 换回默认恐龙
                        PlayerInformation.UsingCharacter = 0;
                        shopCharacterInfo.ShowLockUI();
                        UpdateUIsInfo(shopCharacterInfo);
                    }
                }
            }
            else if (shopCharacterInfo.isLife == true)
            {
                getCondition_UILabel.gameObject.SetActive(true);
                string[] ownCharacterInfo = PlayerInformation.GetOwnCharacters().Split('/')[shopCharacterInfo.num].Split('|');
                System.DateTime hadStateTime = TimeTools.StringToDateTime(ownCharacterInfo[1]);
                int hadSecond = (int)(GameTime.Instance.NowTime() - hadStateTime).TotalSeconds;

                if (ownCharacterInfo[0] == "1")  // 限时7天
                {
                    int leftSeconds_7 = 604800 - hadSecond;
                    if (leftSeconds_7 > 0)
                    {
                        CalculateLeftTimeAndShow(leftSeconds_7);
                    }
                    else // 超过7天则变为未拥有状态
                    {
                        // 修改状态，并更新界面
                        PlayerInformation.SetOwnCharacters(shopCharacterInfo.num, "0", string.Empty, "0");
                        // 换回默认恐龙
                        PlayerInformation.UsingCharacter = 0;
                        shopCharacterInfo.ShowLockUI();
                        UpdateUIsInfo(shopCharacterInfo);
                    }
                }
                else if (ownCharacterInfo[0] == "2")  // 限时30天
                {
                    int leftSeconds_30 = 2592000 - hadSecond;
                    if (leftSeconds_30 > 0)
                    {
                        CalculateLeftTimeAndShow(leftSeconds_30);
                    }
                    else  // 超过30天则变为未拥有状态
                    {
                        // 修改状态，并更新界面
                        PlayerInformation.SetOwnCharacters(shopCharacterInfo.num, "0", string.Empty, "0");
                        // 换回默认恐龙
                        PlayerInformation.UsingCharacter = 0;
                        shopCharacterInfo.ShowLockUI();
                        UpdateUIsInfo(shopCharacterInfo);
                    }
                }
            }
        }
        else
        {
            // Not owned: everything is hidden first, then the get way decides which button or
            // condition text comes back.
            useGO.SetActive(false);
            usingGO.SetActive(false);
            getGO.SetActive(false);
            moneyBuy_7DayGO.SetActive(false);
            moneyBuy_30DayGO.SetActive(false);
            moneyBuy_ForeverGO.SetActive(false);
            diamondBuy_7DayGO.SetActive(false);
            diamondBuy_30DayGO.SetActive(false);
            diamondBuy_ForeverGO.SetActive(false);
            cashBuy_7DayGO.SetActive(false);
            cashBuy_30DayGO.SetActive(false);
            cashBuy_ForeverGO.SetActive(false);

            shareGO.SetActive(false);

            getCondition_UILabel.gameObject.SetActive(false);
            if (shopCharacterInfo.specialEffect != string.Empty)
            {
                specialEffect_UILabel.gameObject.SetActive(true);
                specialEffect_UILabel.text = Localization.Get(shopCharacterInfo.specialEffect);
            }
            else
            {
                specialEffect_UILabel.gameObject.SetActive(false);
            }

            // Get ways not listed in this switch leave only the name and special effect visible.
            switch (shopCharacterInfo.characterGetWays)
            {
                case CommodityGetWays.Share:
                    shareGO.SetActive(true);
                    break;
                case CommodityGetWays.ChiJiCount:
                    // For example, with 3 wins and 10 required, the label ends in (3/10) and no
                    // get button shows. At 10 or more wins, the get button replaces the text.
                    if (PlayerInformation.TotalChiJiCount < shopCharacterInfo.totalChijiCount)
                    {
                        getCondition_UILabel.gameObject.SetActive(true);
                        // 显示条目解锁条目
                        if (Localization.language == "English")
                        {
                            getCondition_UILabel.text = "After winning " + shopCharacterInfo.totalChijiCount + " times(" + PlayerInformation.TotalChiJiCount + "/" + shopCharacterInfo.totalChijiCount + ")";
                        }
                        else
                        {
                            getCondition_UILabel.text = "吃鸡" + shopCharacterInfo.totalChijiCount + "次后获得(" + PlayerInformation.TotalChiJiCount + "/" + shopCharacterInfo.totalChijiCount + ")";
                        }

                        // A nonzero diamond price adds a centred diamond button as a paid
                        // alternative to meeting the condition. A price of 0 offers no
                        // alternative.
                        if (shopCharacterInfo.diamond_Forever != 0)
                        {
                            diamondBuy_ForeverGO.transform.localPosition = new Vector3(0, -79, 0);
                            diamondBuy_ForeverGO.SetActive(true);
                            diamond_Forever_UILabel.text = shopCharacterInfo.diamond_Forever.ToString();
                        }
                    }
                    else
                    {
                        getGO.SetActive(true);
                    }
                    break;
                case CommodityGetWays.TotalLogin:
                    // Same pattern as the wins case, counting login days instead.
                    if (PlayerInformation.TotalLoginDays < shopCharacterInfo.totalLoginDays)
                    {
                        getCondition_UILabel.gameObject.SetActive(true);
                        if (Localization.language == "English")
                        {
                            getCondition_UILabel.text = "Cumulative login " + shopCharacterInfo.totalLoginDays + " days(" + PlayerInformation.TotalLoginDays + "/" + shopCharacterInfo.totalLoginDays + ")";
                        }
                        else
                        {
                            getCondition_UILabel.text = "累计登录" + shopCharacterInfo.totalLoginDays + "天获得(" + PlayerInformation.TotalLoginDays + "/" + shopCharacterInfo.totalLoginDays + ")";
                        }

                        if (shopCharacterInfo.diamond_Forever != 0)
                        {
                            diamondBuy_ForeverGO.transform.localPosition = new Vector3(0, -79, 0);
                            diamondBuy_ForeverGO.SetActive(true);
                            diamond_Forever_UILabel.text = shopCharacterInfo.diamond_Forever.ToString();
                        }
                    }
                    else
                    {
                        getGO.SetActive(true);
                    }
                    break;
                case CommodityGetWays.TodayTop10:
                    // Only the condition text is shown; no button is offered for this get way.
                    getCondition_UILabel.gameObject.SetActive(true);
                    // 显示排行榜前10
                    if (Localization.language == "English")
                    {
                        getCondition_UILabel.text = "0:00 every day, TODAY LEADERBORAD top 10 players can get, valid for 7 days";
                    }
                    else
                    {
                        getCondition_UILabel.text = "每天0点时，今日吃鸡榜前10玩家即可获得，有效期7天";
                    }
                    break;
                case CommodityGetWays.SkinFragments:
                    int s = 0;
                    // The third field of the record is the fragment count. int.Parse throws a
                    // FormatException if that field is empty or not a number.
                    s = int.Parse(PlayerInformation.GetOwnCharacters().Split('/')[shopCharacterInfo.num].Split('|')[2]);
                    // For example, 4 of 10 fragments shows (4/10). At 10 or more, the get button
                    // appears instead.
                    if (s < shopCharacterInfo.skinFragments)
                    {
                        getCondition_UILabel.gameObject.SetActive(true);
                        if (Localization.language == "English")
                        {
                            getCondition_UILabel.text = "Collect " + shopCharacterInfo.skinFragments + " fragment(from the box) can get(" + s + "/" + shopCharacterInfo.skinFragments + ")";
                        }
                        else
                        {
                            getCondition_UILabel.text = "集齐该皮肤" + shopCharacterInfo.skinFragments + "块碎片(开箱可获得)即可获得(" + s + "/" + shopCharacterInfo.skinFragments + ")";
                        }

                        if (shopCharacterInfo.diamond_Forever != 0)
                        {
                            diamondBuy_ForeverGO.transform.localPosition = new Vector3(0, -79, 0);
                            diamondBuy_ForeverGO.SetActive(true);
                            diamond_Forever_UILabel.text = shopCharacterInfo.diamond_Forever.ToString();
                        }
                    }
                    else
                    {
                        getGO.SetActive(true);
                    }
                    break;
                case CommodityGetWays.Money:
                    moneyBuy_ForeverGO.SetActive(true);
                    // The money button is switched on in every case, but its price and position
                    // are set only when isLife is false.
                    if (shopCharacterInfo.isLife == false)
                    {
                        money_Forever_UILabel.text = shopCharacterInfo.money_Forever.ToString();

                        if (shopCharacterInfo.diamond_Forever != 0)
                        {
                            // With both prices set, the two buttons sit side by side at x -104 and
                            // x 98. With a money price only, the money button is centred at x 0.
                            moneyBuy_ForeverGO.transform.localPosition = new Vector3(-104, -79, 0);
                            diamondBuy_ForeverGO.transform.localPosition = new Vector3(98, -79, 0);
                            diamondBuy_ForeverGO.SetActive(true);
                            diamond_Forever_UILabel.text = shopCharacterInfo.diamond_Forever.ToString();
                        }
                        else
                        {
                            moneyBuy_ForeverGO.transform.localPosition = new Vector3(0, -79, 0);
                        }
                    }
                    break;
                case CommodityGetWays.Diamond:
                    // As in the money case, the price and the centred position are set only when
                    // isLife is false.
                    diamondBuy_ForeverGO.SetActive(true);
                    if (shopCharacterInfo.isLife == false)
                    {
                        diamondBuy_ForeverGO.transform.localPosition = new Vector3(0, -79, 0);
                        diamond_Forever_UILabel.text = shopCharacterInfo.diamond_Forever.ToString();
                    }
                    break;
            }
        }

        // 排列属性文本
        float labelY = -14;
        // 1.任务描述放到最下面
        getCondition_UILabel.transform.localPosition = new Vector3(-185, labelY, 0);
        // Labels stack upward from y -14: condition text lowest, then special effect, then name.
        // Each is raised by the heights of the visible labels below it plus a 21-unit gap, and a
        // hidden label takes no space. For example, with the condition visible and 30 high and the
        // effect hidden, the condition sits at -14 and the effect and name both at 37.
        if (getCondition_UILabel.gameObject.activeSelf)
        {
            labelY += getCondition_UILabel.height;
            labelY += 21;
        } // 2.特殊效果放在中间
        specialEffect_UILabel.transform.localPosition = new Vector3(-185, labelY, 0);
        if (specialEffect_UILabel.gameObject.activeSelf)
        {
            labelY += specialEffect_UILabel.height;
            labelY += 21;
        } // 3.最后是名字
        // The name ends up above whatever is shown. With both other labels hidden, it sits at -14.
        name_UILabel.transform.localPosition = new Vector3(-185, labelY, 0);
    }

    /// <summary>
    /// Makes the selection the character in use; does nothing if it already is.
    /// </summary>
    public void Use()
    {
        if (PlayerInformation.UsingCharacter != nowShopCharacterInfo.num)
        {
            PlayerInformation.UsingCharacter = nowShopCharacterInfo.num;
            // Redraws after the change, so the selection falls into the in-use branch and shows
            // the using badge.
            UpdateUIsInfo();

            // Spawns the chosen character at the player's own character point through
            // CharactersManager.
            charactersManager.InstantiateCharacter(nowShopCharacterInfo.num, charactersManager.myCharacterPoint);
            // 同时改变所有的自己的角色，以及同步队友的角色
            if(PlayerInformation.MyTeamID != null)
            {
                // When in a team, sends the team channel the message tag followed by '/'-separated
                // fields: network ID, character, pet and VIP level.
                ChatHandler.Instance.Client.PublishMessage (PlayerInformation.MyTeamChannel, 
                    "#Party_PlayerChangeCharacter/" + PlayerInformation.GetPlayerNetworkID () + "/" + PlayerInformation.UsingCharacter + "/" + PlayerInformation.UsingPet + "/" + PlayerInformation.VipLv, false);
            }
        }
    }

    /// <summary>
    /// Deducts the price and grants 7-day ownership only when the balance covers it. Otherwise
    /// nothing happens and no shop opens, unlike the diamond methods.
    /// </summary>
    public void MoneyBuy7Day()
    {
        if (PlayerInformation.Money >= nowShopCharacterInfo.money_7Days)
        {
            PlayerInformation.Money -= nowShopCharacterInfo.money_7Days;
            Get("1");
        }
    }

    public void MoneyBuy30Day()
    {
        if (PlayerInformation.Money >= nowShopCharacterInfo.money_30Days)
        {
            PlayerInformation.Money -= nowShopCharacterInfo.money_30Days;
            Get("2");
        }
    }

    /// <summary>
    /// State 3 is permanent, so Get stores no timestamp for it and it never goes through the expiry
    /// checks.
    /// </summary>
    public void MoneyBuyForever()
    {
        if (PlayerInformation.Money >= nowShopCharacterInfo.money_Forever)
        {
            PlayerInformation.Money -= nowShopCharacterInfo.money_Forever;
            Get("3");
        }
    }

    /// <summary>
    /// For example, with 50 diamonds and a price of 60, nothing is deducted and the diamond shop
    /// opens instead. A price of 0 always passes and grants the character for free.
    /// </summary>
    public void DiamondBuy7Day()
    {
        if (PlayerInformation.Diamond >= nowShopCharacterInfo.diamond_7Days)
        {
            PlayerInformation.Diamond -= nowShopCharacterInfo.diamond_7Days;
            Get("1");
        }
        else
        {
            gameShopMenu.OpenDiamondShopMenu();
        }
    }

    public void DiamondBuy30Day()
    {
        if (PlayerInformation.Diamond >= nowShopCharacterInfo.diamond_30Days)
        {
            PlayerInformation.Diamond -= nowShopCharacterInfo.diamond_30Days;
            Get("2");
        }
        else
        {
            gameShopMenu.OpenDiamondShopMenu();
        }
    }

    public void DiamondBuyForever()
    {
        if (PlayerInformation.Diamond >= nowShopCharacterInfo.diamond_Forever)
        {
            PlayerInformation.Diamond -= nowShopCharacterInfo.diamond_Forever;
            Get("3");
        }
        else
        {
            gameShopMenu.OpenDiamondShopMenu();
        }
    }

    /// <summary>
    /// Grants permanent ownership without any currency check or cost.
    /// </summary>
    public void FreeGet()
    {
        Get("3");
    }

    /// <summary>
    /// Writes the selected character's record with the given state, then redraws it. States 1 and 2
    /// get the current time as the start of their expiry window; any other state gets an empty
    /// timestamp. The fragment count is carried over unchanged.
    /// </summary>
    public void Get(string state)
    {
        PlayerInformation.SetOwnCharacters(nowShopCharacterInfo.num, state, (state == "1" || state == "2") ? (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")) : string.Empty,
            PlayerInformation.GetOwnCharacters().Split('/')[nowShopCharacterInfo.num].Split('|')[2]);
        // The redraw shows the use button, or the in-use badge if the selection is already the
        // character in use.
        UpdateUIsInfo(nowShopCharacterInfo);
    }

    /// <summary>
    /// Paied with Cash
    /// </summary>
    public void CashPayForever()
    {
        // Sets the selected character to permanent state 3 with the current timestamp, keeping its
        // fragment count, for numbers 2 to 4 and 6 to 18. Other numbers, including 0, 1 and 5,
        // change nothing. No currency is deducted and the panel is not redrawn here.
        switch (nowShopCharacterInfo.num)
        {
            case 2:
                PlayerInformation.SetOwnCharacters(2, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[2].Split('|')[2]);
                break;
            case 3:
                PlayerInformation.SetOwnCharacters(3, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[3].Split('|')[2]);
                break;
            case 4:
                PlayerInformation.SetOwnCharacters(4, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[4].Split('|')[2]);
                break;
            case 6:
                PlayerInformation.SetOwnCharacters(6, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[6].Split('|')[2]);
                break;
            case 7:
                PlayerInformation.SetOwnCharacters(7, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[7].Split('|')[2]);
                break;
            case 8:
                PlayerInformation.SetOwnCharacters(8, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[8].Split('|')[2]);
                break;
            case 9:
                PlayerInformation.SetOwnCharacters(9, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[9].Split('|')[2]);
                break;
            case 10:
                PlayerInformation.SetOwnCharacters(10, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[10].Split('|')[2]);
                break;
            case 11:
                PlayerInformation.SetOwnCharacters(11, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[11].Split('|')[2]);
                break;
            case 12:
                PlayerInformation.SetOwnCharacters(12, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[12].Split('|')[2]);
                break;
            case 13:
                PlayerInformation.SetOwnCharacters(13, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[13].Split('|')[2]);
                break;
            case 14:
                PlayerInformation.SetOwnCharacters(14, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[14].Split('|')[2]);
                break;
            case 15:
                PlayerInformation.SetOwnCharacters(15, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[15].Split('|')[2]);
                break;
            case 16:
                PlayerInformation.SetOwnCharacters(16, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[16].Split('|')[2]);
                break;
            case 17:
                PlayerInformation.SetOwnCharacters(17, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[17].Split('|')[2]);
                break;
            case 18:
                PlayerInformation.SetOwnCharacters(18, "3", (GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss")),
                    PlayerInformation.GetOwnCharacters().Split('/')[18].Split('|')[2]);
                break;
        }
    }
}
