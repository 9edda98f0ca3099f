/*
 * Drives the parachute shop screen: opening it hides the team characters and shows a preview
 * point, and each selection rebuilds the preview model, the ownership or price buttons and the
 * stacked labels. Ownership comes from the string PlayerInformation.GetOwnParachutes returns,
 * split on '/' into one entry per parachute num and each entry on '|' into a state, an obtain time
 * and a third field that purchases carry over unchanged. State "0" means locked, "1" and "2" are
 * timed rentals of 604800 and 2592000 seconds, and "3" is written by the forever purchases with an
 * empty time. Purchase methods debit the currency, write the new state through Get and then redraw
 * the selected entry, so nowShopParachuteInfo must be set before any of them runs.
 */
using UnityEngine;
using System;

public class ParachutesShopMenu : MonoBehaviour {

    [SerializeField]
    GameShopMenu gameShopMenu;

    [SerializeField]
    GameObject teamCharactors;

    [SerializeField]
    ShareSystem shareSystem;

    [SerializeField]
    ShopParachuteInfo[] shopParachuteInfos;

    [SerializeField]
    GameObject[] parachuteInfos_Prefab;

    [SerializeField]
    Transform shopCharactersInstantiatePoint;

    [SerializeField]
    GameObject shareGO;

    [SerializeField]
    GameObject useGO;

    [SerializeField]
    GameObject getGO;

    [SerializeField]
    GameObject usingGO;

    [SerializeField]
    UILabel name_UILabel;

    [SerializeField]
    UILabel specialEffect_UILabel;

    [SerializeField]
    UILabel getCondition_UILabel;

    [SerializeField]
    GameObject moneyBuy_7DayGO;

    [SerializeField]
    GameObject moneyBuy_30DayGO;

    [SerializeField]
    GameObject diamondBuy_7DayGO;

    [SerializeField]
    GameObject diamondBuy_30DayGO;

    [SerializeField]
    GameObject cashBuy_7DayGO;

    [SerializeField]
    GameObject cashBuy_30DayGO;

    [SerializeField]
    UILabel money_7Day_UILabel;

    [SerializeField]
    UILabel money_30Day_UILabel;
    
    [SerializeField]
    UILabel diamond_7Day_UILabel;

    [SerializeField]
    UILabel diamond_30Day_UILabel;

    [SerializeField]
    UILabel cash_7Day_UILabel;

    [SerializeField]
    UILabel cash_30Day_UILabel;

    [SerializeField]
    UILabel myMoney_UILabel;

    [SerializeField]
    UILabel myDiamond_UILabel;
    
    /// <summary>
    /// The entry currently highlighted and shown; null until the first refresh selects the in-use
    /// parachute, and Use, Get and every purchase method read it.
    /// </summary>
    ShopParachuteInfo nowShopParachuteInfo;

    [SerializeField]
    GameObject parachuteSelectUI;

    /// <summary>
    /// Refreshes before swapping visibility, so the preview model and labels are already built when
    /// the selection UI appears.
    /// </summary>
    public void OpenMenu()
    {
        gameObject.SetActive(true);
        UpdateUIsInfo();
        teamCharactors.SetActive(false);
        parachuteSelectUI.SetActive(true);
        shopCharactersInstantiatePoint.gameObject.SetActive(true);
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
        teamCharactors.SetActive(true);
        parachuteSelectUI.SetActive(false);
        shopCharactersInstantiatePoint.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the remaining rental time in the coarsest unit that still fits, rounding up so a
    /// partial unit counts as whole: 3599 seconds gives 60 minutes, 5400 seconds gives ceil(1.5) =
    /// 2 hours, and 90000 seconds gives 2 days. It turns the condition label on, which pushes the
    /// other labels up in the layout step.
    /// </summary>
    void CalculateLeftTimeAndShow(int leftSeconds)
    {
        getCondition_UILabel.gameObject.SetActive(true);

        if(leftSeconds < 3600)
        {
            int leftMins = Mathf.CeilToInt((float)leftSeconds / 60);

            // Any language other than English gets the Chinese text.
            if(Localization.language == "English")
                getCondition_UILabel.text = "Left " + leftMins + " minute can be used";
            else
                getCondition_UILabel.text = "还剩" + leftMins + "分钟可使用";
        }
        else if(leftSeconds < 86400)
        {
            int leftHours = Mathf.CeilToInt((float)leftSeconds / 3600);

            if(Localization.language == "English")
                getCondition_UILabel.text = "Left " + leftHours + " hours can be used";
            else
                getCondition_UILabel.text = "还剩" + leftHours + "小时可使用";
        }
        else
        {
            int leftDays = Mathf.CeilToInt((float)leftSeconds / 86400);

            if(Localization.language == "English")
                getCondition_UILabel.text = "Left " + leftDays + " days can be used";
            else
                getCondition_UILabel.text = "还剩" + leftDays + "天可使用";
        }
    }

    /// <summary>
    /// With nothing selected yet, walks every shop entry, highlights and selects the one matching
    /// the in-use parachute, and sets each lock icon from the entry's state field; once a selection
    /// exists it only redraws that entry.
    /// </summary>
    void UpdateUIsInfo()
    {
        if(nowShopParachuteInfo == null)
        {
            for(int i = 0; i < shopParachuteInfos.Length; i++)
            {
                if(PlayerInformation.UsingParachute == shopParachuteInfos[i].num)
                {
                    shopParachuteInfos[i].ShowYellowBG();
                    UpdateUIsInfo(shopParachuteInfos[i]);
                }
                else
                {
                    shopParachuteInfos[i].HideYellowBG();
                }
                // Entries are indexed by num, so the ownership string needs at least num + 1
                // '/'-separated entries.
                if(PlayerInformation.GetOwnParachutes().Split('/')[shopParachuteInfos[i].num].Split('|')[0] == "0")
                {
                    shopParachuteInfos[i].ShowLockUI();
                }
                else
                {
                    shopParachuteInfos[i].HideLockUI();
                }
            }
        }
        else
        {
            UpdateUIsInfo(nowShopParachuteInfo);
        }
    }

    /// <summary>
    /// Selects an entry and rebuilds the whole panel for it. The three branches cover the parachute
    /// in use, one owned but not in use, and one not owned; the first two also check a timed rental
    /// for expiry. On expiry it resets the entry to state "0", makes parachute 0 the one in use and
    /// calls itself again so the panel is redrawn for the new state.
    /// </summary>
    public void UpdateUIsInfo(ShopParachuteInfo shopParachuteInfo)
    {
        // Clears the previous highlight before moving the selection, so only one entry stays
        // yellow.
        if(nowShopParachuteInfo != null)
        {
            nowShopParachuteInfo.HideYellowBG();
        }
        nowShopParachuteInfo = shopParachuteInfo;
        nowShopParachuteInfo.ShowYellowBG();

        if(shopCharactersInstantiatePoint.childCount > 0)
        {
            GameObject oldCharacter = shopCharactersInstantiatePoint.GetChild(0).gameObject;
            // Destroy only takes effect at the end of the frame, so the old model is detached
            // first; otherwise it would still count as child 0 when this method reruns in the same
            // frame after an expiry.
            oldCharacter.transform.SetParent(null);
            Destroy(oldCharacter);
        }

        GameObject ggg = Instantiate(shopParachuteInfo.character_Prefab, shopCharactersInstantiatePoint);
        ggg.transform.localPosition = Vector3.zero;
        ggg.transform.localEulerAngles = Vector3.zero;

        // Balances are redrawn on every selection, so they reflect a purchase that just ran.
        myMoney_UILabel.text = PlayerInformation.Money.ToString();
        myDiamond_UILabel.text = PlayerInformation.Diamond.ToString();
        name_UILabel.text = Localization.Get(shopParachuteInfo.parachuteName, true);

        if(PlayerInformation.UsingParachute == shopParachuteInfo.num)
        {
            useGO.SetActive(false);
            shareGO.SetActive(false);
            getGO.SetActive(false);
            usingGO.SetActive(true);
            getCondition_UILabel.gameObject.SetActive(false);
            moneyBuy_7DayGO.SetActive(false);
            moneyBuy_30DayGO.SetActive(false);
            diamondBuy_7DayGO.SetActive(false);
            diamondBuy_30DayGO.SetActive(false);
            cashBuy_7DayGO.SetActive(false);
            cashBuy_30DayGO.SetActive(false);

            // A parachute in use is shown unlocked whatever lock state was set earlier.
            shopParachuteInfo.HideLockUI();

            if(shopParachuteInfo.specialEffect != string.Empty)
            {
                specialEffect_UILabel.gameObject.SetActive(true);
                specialEffect_UILabel.text = Localization.Get(shopParachuteInfo.specialEffect, true);
            }
            else
            {
                specialEffect_UILabel.gameObject.SetActive(false);
            }
            if(shopParachuteInfo.commodityGetWays == CommodityGetWays.TodayTop10)
            {

            }
            else
            {
                // Only isLife entries go through the rental time check; others show no
                // remaining-time label.
                if(shopParachuteInfo.isLife)
                {
                    string[] pa = PlayerInformation.GetOwnParachutes().Split('/'); 
                    string[] parachute = pa[shopParachuteInfo.num].Split('|');
                    DateTime obtainTime = TimeTools.StringToDateTime(parachute[1]);
                    // Seconds elapsed since the obtain time, whatever the variable name says;
                    // bought 2 days ago gives 172800.
                    TimeSpan ts = GameTime.Instance.NowTime() - obtainTime;
                    int leftSeconds = (int)ts.TotalSeconds;
                    if(parachute[0] == "1")
                    {
                        // State "1" lasts 604800 seconds: 604800 - 172800 = 432000 seconds left,
                        // shown as 5 days.
                        int inSeconds  = 604800 - leftSeconds;
                        if(inSeconds > 0)
                        {
                            CalculateLeftTimeAndShow(inSeconds);
                        }
                        else
                        {
                            // Expired: clear the state and time, fall back to parachute 0 as the
                            // one in use, lock the entry and redraw.
                            PlayerInformation.SetOwnParachutes(shopParachuteInfo.num, "0", string.Empty, "0");
                            PlayerInformation.UsingParachute = 0;
                            shopParachuteInfo.ShowLockUI();
                            UpdateUIsInfo(shopParachuteInfo);
                        }
                    }
                    else if(parachute[0] == "2")
                    {
                        // State "2" lasts 2592000 seconds; the rest mirrors the state "1" case.
                        int inSeconds  = 2592000 - leftSeconds;
                        if(inSeconds > 0)
                        {
                            CalculateLeftTimeAndShow(inSeconds);
                        }
                        else
                        {
                            PlayerInformation.SetOwnParachutes(shopParachuteInfo.num, "0", string.Empty, "0");
                            PlayerInformation.UsingParachute = 0;
                            shopParachuteInfo.ShowLockUI();
                            UpdateUIsInfo(shopParachuteInfo);
                        }
                    }
                }
            }
        }
        else if(PlayerInformation.GetOwnParachutes().Split('/')[shopParachuteInfo.num].Split('|')[0] != "0")
        {
            // Owned but not in use: only the Use button shows, and a timed rental still gets the
            // same remaining-time display or expiry reset as the in-use branch.
            useGO.SetActive(true);
            shareGO.SetActive(false);
            getGO.SetActive(false);
            usingGO.SetActive(false);
            getCondition_UILabel.gameObject.SetActive(false);
            moneyBuy_7DayGO.SetActive(false);
            moneyBuy_30DayGO.SetActive(false);
            diamondBuy_7DayGO.SetActive(false);
            diamondBuy_30DayGO.SetActive(false);
            cashBuy_7DayGO.SetActive(false);
            cashBuy_30DayGO.SetActive(false);

            shopParachuteInfo.HideLockUI();
            if(shopParachuteInfo.specialEffect != string.Empty)
            {
                specialEffect_UILabel.gameObject.SetActive(true);
                specialEffect_UILabel.text = Localization.Get(shopParachuteInfo.specialEffect, true);
            }
            else
            {
                specialEffect_UILabel.gameObject.SetActive(false);
            }
            if(shopParachuteInfo.commodityGetWays == CommodityGetWays.TodayTop10)
            {

            }
            else
            {
                if(shopParachuteInfo.isLife)
                {
                    string[] pa = PlayerInformation.GetOwnParachutes().Split('/'); 
                    string[] parachute = pa[shopParachuteInfo.num].Split('|');
                    DateTime obtainTime = TimeTools.StringToDateTime(parachute[1]);
                    TimeSpan ts = GameTime.Instance.NowTime() - obtainTime;
                    int leftSeconds = (int)ts.TotalSeconds;
                    if(parachute[0] == "1")
                    {
                        int inSeconds  = 604800 - leftSeconds;
                        if(inSeconds > 0)
                        {
                            CalculateLeftTimeAndShow(inSeconds);
                        }
                        else
                        {
                            PlayerInformation.SetOwnParachutes(shopParachuteInfo.num, "0", string.Empty, "0");
                            PlayerInformation.UsingParachute = 0;
                            shopParachuteInfo.ShowLockUI();
                            UpdateUIsInfo(shopParachuteInfo);
                        }
                    }
                    else if(parachute[0] == "2")
                    {
                        int inSeconds  = 2592000 - leftSeconds;
                        if(inSeconds > 0)
                        {
                            CalculateLeftTimeAndShow(inSeconds);
                        }
                        else
                        {
                            PlayerInformation.SetOwnParachutes(shopParachuteInfo.num, "0", string.Empty, "0");
                            PlayerInformation.UsingParachute = 0;
                            shopParachuteInfo.ShowLockUI();
                            UpdateUIsInfo(shopParachuteInfo);
                        }
                    }
                }
            }
        }
        else
        {
            // Not owned: everything is hidden first so only the 7-day and 30-day buttons for this
            // entry's currency are turned on below; a get way with no case in the switch leaves
            // every purchase button hidden.
            useGO.SetActive(false);
            usingGO.SetActive(false);
            getGO.SetActive(false);
            shareGO.SetActive(false);
            getCondition_UILabel.gameObject.SetActive(false);
            moneyBuy_7DayGO.SetActive(false);
            moneyBuy_30DayGO.SetActive(false);
            diamondBuy_7DayGO.SetActive(false);
            diamondBuy_30DayGO.SetActive(false);
            cashBuy_7DayGO.SetActive(false);
            cashBuy_30DayGO.SetActive(false);
            if(shopParachuteInfo.specialEffect != string.Empty)
            {
                specialEffect_UILabel.gameObject.SetActive(true);
                specialEffect_UILabel.text = Localization.Get(shopParachuteInfo.specialEffect, true);
            }
            else
            {
                specialEffect_UILabel.gameObject.SetActive(false);
            }
            switch(shopParachuteInfo.commodityGetWays)
            {
                case CommodityGetWays.Money:
                    moneyBuy_7DayGO.SetActive(true);
                    moneyBuy_30DayGO.SetActive(true);
                    money_7Day_UILabel.text = shopParachuteInfo.money_7Days.ToString();
                    money_30Day_UILabel.text = shopParachuteInfo.money_30Days.ToString();
                    break;
                case CommodityGetWays.Diamond:
                    diamondBuy_7DayGO.SetActive(true);
                    diamondBuy_30DayGO.SetActive(true);
                    diamond_7Day_UILabel.text = shopParachuteInfo.diamond_7Days.ToString();
                    diamond_30Day_UILabel.text = shopParachuteInfo.diamond_30Days.ToString();
                    break;
                case CommodityGetWays.Cash:
                    cashBuy_7DayGO.SetActive(true);
                    cashBuy_30DayGO.SetActive(true);
                    // English shows the USD price fields, other languages the plain cash fields.
                    if(Localization.language == "English")
                    {
                        cash_7Day_UILabel.text = Localization.Get("7Days", true) + "\n" + "$" + shopParachuteInfo.cash_7Days_USD;
                        cash_30Day_UILabel.text = Localization.Get("30Days", true) + "\n" + "$" + shopParachuteInfo.cash_30Days_USD;
                    }
                    else
                    {
                        cash_7Day_UILabel.text = Localization.Get("7Days", true) + "\n" + "$" + shopParachuteInfo.cash_7Days;
                        cash_30Day_UILabel.text = Localization.Get("30Days", true) + "\n" + "$" + shopParachuteInfo.cash_30Days;
                    }
                    break;
            }
        }

        // Stacks the labels upward from y = -14, each visible label adding its height plus a
        // 21-unit gap: with the condition label shown at height 30, the effect label sits at -14 +
        // 30 + 21 = 37, and the name sits above whichever labels are visible; hidden labels take
        // no space.
        float currentHeight = -14;
        getCondition_UILabel.transform.localPosition = new Vector3(-185, currentHeight, 0);
        if(getCondition_UILabel.gameObject.activeSelf)
        {
            currentHeight += getCondition_UILabel.height;
            currentHeight += 21;
        }
        specialEffect_UILabel.transform.localPosition = new Vector3(-185, currentHeight, 0);
        if(specialEffect_UILabel.gameObject.activeSelf)
        {
            currentHeight += specialEffect_UILabel.height;
            currentHeight += 21;
        }
        name_UILabel.transform.localPosition = new Vector3(-185, currentHeight, 0);
    }

    /// <summary>
    /// Makes the selected parachute the one in use; the no-argument refresh then just redraws the
    /// current selection, since it is already set.
    /// </summary>
    public void Use()
    {
        if(PlayerInformation.UsingParachute != nowShopParachuteInfo.num)
        {
            PlayerInformation.UsingParachute = nowShopParachuteInfo.num;
            UpdateUIsInfo();
        }
    }

    /// <summary>
    /// Money purchases check the balance, deduct the price and record the new state through Get;
    /// with too little money they do nothing.
    /// </summary>
    public void MoneyBuy7Day()
    {
        if(PlayerInformation.Money >= nowShopParachuteInfo.money_7Days)
        {
            PlayerInformation.Money -= nowShopParachuteInfo.money_7Days;
            Get("1");
        }
        else
        {
            
        }
    }

    public void MoneyBuy30Day()
    {
        if(PlayerInformation.Money >= nowShopParachuteInfo.money_30Days)
        {
            PlayerInformation.Money -= nowShopParachuteInfo.money_30Days;
            Get("2");
        }
        else
        {

        }
    }

    /// <summary>
    /// Writes state "3", which Get stores with an empty obtain time.
    /// </summary>
    public void MoneyBuyForever()
    {
        if(PlayerInformation.Money >= nowShopParachuteInfo.money_Forever)
        {
            PlayerInformation.Money -= nowShopParachuteInfo.money_Forever;
            Get("3");
        }
        else
        {

        }
    }

    /// <summary>
    /// Diamond purchases mirror the money ones but open the diamond shop when the balance is short.
    /// </summary>
    public void DiamondBuy7Day()
    {
        if(PlayerInformation.Diamond >= nowShopParachuteInfo.diamond_7Days)
        {
            PlayerInformation.Diamond -= nowShopParachuteInfo.diamond_7Days;
            Get("1");
        }else{
            gameShopMenu.OpenDiamondShopMenu();
        }
    }

    public void DiamondBuy30Day()
    {
        if(PlayerInformation.Diamond >= nowShopParachuteInfo.diamond_30Days)
        {
            PlayerInformation.Diamond -= nowShopParachuteInfo.diamond_30Days;
            Get("2");
        }else{
            gameShopMenu.OpenDiamondShopMenu();
        }
    }

    public void DiamondBuyForever()
    {
        if(PlayerInformation.Diamond >= nowShopParachuteInfo.diamond_Forever)
        {
            PlayerInformation.Diamond -= nowShopParachuteInfo.diamond_Forever;
            Get("3");
        }else{
            gameShopMenu.OpenDiamondShopMenu();
        }
    }

    /// <summary>
    /// Writes the new state for the selected parachute: "1" and "2" get the current game time
    /// formatted as yyyy-M-d HH:mm:ss as the obtain time, any other state an empty time, and the
    /// third field is read back from the current entry so it survives. The redraw afterwards shows
    /// the owned layout.
    /// </summary>
    public void Get(string state)
    {
        PlayerInformation.SetOwnParachutes(nowShopParachuteInfo.num, 
                                           state, 
                                           (state == "1" || state == "2") ? GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss") : string.Empty, 
                                           PlayerInformation.GetOwnParachutes().Split('/')[nowShopParachuteInfo.num].Split('|')[2]);
        UpdateUIsInfo(nowShopParachuteInfo);
    }

    /// <summary>
    /// Grants a 7-day rental (state "1") stamped with the current game time, for parachute nums 1
    /// and 2 only; for any other num the switch does nothing. Unlike Get it touches no balance and
    /// does not redraw the panel.
    /// </summary>
    public void CashPay7Day()
    {
        switch(nowShopParachuteInfo.num)
        {
            case 1:
            PlayerInformation.SetOwnParachutes(1, 
                                               "1",  
                                               GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss"),
                                               PlayerInformation.GetOwnParachutes().Split('/')[1].Split('|')[2]);
                break;
            case 2:
                PlayerInformation.SetOwnParachutes(2, 
                                               "1", 
                                               GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss"),
                                               PlayerInformation.GetOwnParachutes().Split('/')[2].Split('|')[2]);
                break;
        }
    }

    /// <summary>
    /// Same as CashPay7Day but writes state "2", the 30-day rental.
    /// </summary>
    public void CashPay30Day()
    {
        switch(nowShopParachuteInfo.num)
        {
            case 1:
                PlayerInformation.SetOwnParachutes(1, 
                                               "2",  
                                               GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss"),
                                               PlayerInformation.GetOwnParachutes().Split('/')[1].Split('|')[2]);
                break;
            case 2:
                PlayerInformation.SetOwnParachutes(2, 
                                               "2", 
                                               GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss"),
                                               PlayerInformation.GetOwnParachutes().Split('/')[2].Split('|')[2]);
                break;
        }
    }
}
