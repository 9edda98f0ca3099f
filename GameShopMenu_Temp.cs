/*
 * Runs the character shop screen, where the player picks a character by dragging and then uses,
 * buys, shares for or earns it. LateUpdate watches the drag control's index, and UpdateUIsInfo
 * redraws the labels and buttons for that index. The redraw reads the shop data in
 * shopCharacterInfos and the player's ownership string from PlayerInformation. Buy, Get,
 * ShareSucceed and CashPay write ownership back through SetOwnCharacters_Temp and then redraw.
 * Opening the menu also starts a throttled top-10 request, and the callback can grant character 5
 * to a listed player.
 */
using UnityEngine;
using System;

public class GameShopMenu_Temp : MonoBehaviour {

    [SerializeField]
    private MessageWindow messageWindow;

    [SerializeField]
    private GameMainMenu gameMainMenu;

    [SerializeField]
    private GameObject teamCharactors;

    [SerializeField]
    private ShareSystem shareSystem;

    [SerializeField]
    private CharactersManager charactersManager;

    [SerializeField]
    private LDrag lDrag;

    [SerializeField]
    private ShopCharacterInfo[] shopCharacterInfos;

    /// <summary>
    /// Mirrors lDrag.nowIndex and indexes both shopCharacterInfos and the '/'-separated entries of
    /// the ownership string, so those two must stay in the same order.
    /// </summary>
    public int nowIndex = 0;

    [SerializeField]
    private GameObject shopCharacters;

    [SerializeField]
    private GameObject shareGO;

    [SerializeField]
    private UILabel loginDays_UILabel;

    [SerializeField]
    private GameObject useGO;

    [SerializeField]
    private GameObject getGO;

    [SerializeField]
    private GameObject usingGO;

    [SerializeField]
    private GameObject buyGO;

    [SerializeField]
    private GameObject cashBuyGO;

    [SerializeField]
    private UILabel leftUseOfDays;

    [SerializeField]
    private UILabel name_UILabel;

    [SerializeField]
    private UILabel specialEffect_UILabel;

    [SerializeField]
    private UILabel money_UILabel;

    [SerializeField]
    private UILabel cash_UILabel;

    [SerializeField]
    private UILabel myMoney_UILabel;

    [SerializeField]
    private UILabel myDiamond_UILabel;

    /// <summary>
    /// Starts at -99 so the first GetTop10FromNetwork call clears the 5 second throttle whatever
    /// Time.time is at that moment.
    /// </summary>
    private float lastGetTop10FromNetworkTime = -99f;

    /// <summary>
    /// Set by GetTop10FromNetwork and cleared in the next LateUpdate, so the network request goes
    /// out one frame after GameTime.Instance.Initialized() is called.
    /// </summary>
    private bool isGettingTop10FromNetwork = false;


    //测试用，临时寄存分享的时候的那个角色
    private int lastNum;


    [SerializeField]
    private GameObject sharePlatformWindow;

    public void OpenMenu()
    {
        // The shop's time-limited labels depend on GameTime, so the menu refuses to open and shows
        // a message until network time has synced.
        if (GameTime.Instance.isSyncNetworkTime)
        {
            gameMainMenu.CloseMenu();
            this.gameObject.SetActive(true);
            shopCharacters.SetActive(true);
            UpdateUIsInfo();
            teamCharactors.SetActive(false);
            GetTop10FromNetwork();
        }
        else
        {
            messageWindow.ShowMessage(Localization.Get("Synchronizing time，please wait"));
        }
    }

    public void CloseMenu()
    {
        this.gameObject.SetActive(false);
        shopCharacters.SetActive(false);
        teamCharactors.SetActive(true);
    }

    private void LateUpdate()
    {
        // The drag control is polled rather than sending an event, so the UI refreshes on the
        // first LateUpdate after the selection changes.
        if (lDrag.nowIndex != nowIndex)
        {
            nowIndex = lDrag.nowIndex;
            UpdateUIsInfo();
        }
        if (isGettingTop10FromNetwork == true)
            GetTop10FromNetwork2();
    }

    private void GetTop10FromNetwork()
    {
        // Example: if the last request was sent at 10 s and the menu reopens at 13 s, the
        // difference is 3, which is not above 5, so no new request is made.
        if (UnityEngine.Time.time - lastGetTop10FromNetworkTime > 5f)
        {
            isGettingTop10FromNetwork = true;
            GameTime.Instance.Initialized();
        }
    }

    private void GetTop10FromNetwork2()
    {
        isGettingTop10FromNetwork = false;
        // The throttle time is stamped when the request is actually sent in LateUpdate, not when
        // it was asked for.
        lastGetTop10FromNetworkTime = UnityEngine.Time.time;
        GameNetwork gameNetwork = GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>();
        gameNetwork.StartCoroutine(gameNetwork.GetTop10(Top10));
    }

    /// <summary>
    /// On failure nothing changes. On success, info is a list of entries split on '/', and each
    /// entry is split on '|' with the player ID as its first field.
    /// </summary>
    private void Top10(bool success, string info)
    {
        if (success == true)
        {
            PlayerInformation.IsGotTodayTop10 = true;
            string[] playerInfo = info.Split('/');
            for (int i = 0; i < playerInfo.Length; i++)
            {
                if (playerInfo[i] != string.Empty)
                {
                    string[] detail = playerInfo[i].Split('|');
                    detail[0] = detail[0].Trim();
                    // Only the first match matters. Character 5 is written with state "1" and
                    // parsing stops.
                    if (detail[0] == PlayerInformation.GetPlayerNetworkID())
                    {                         
                        PlayerInformation.SetOwnCharacters_Temp(5,"1");
                        return;
                    }
                }
            }
        }
    }


    private void UpdateUIsInfo()
    {
        // The items are indexed by character number, as Buy and Get record them.
        ShopCharacterInfo shopCharacterInfo = shopCharacterInfos[nowIndex];
        // Each '/' entry is split on '|': field 0 is the ownership state ("0" means not owned) and
        // field 1 is a time string that TimeTools.StringToDateTime parses.
        string[] ownCharacterInfo = PlayerInformation.GetOwnCharacters().Split('/')[nowIndex].Split('|');

        myMoney_UILabel.text = PlayerInformation.Money.ToString();
        myDiamond_UILabel.text = PlayerInformation.Diamond.ToString();
        name_UILabel.text = Localization.Get(shopCharacterInfo.characterName);
        specialEffect_UILabel.gameObject.SetActive(shopCharacterInfo.specialEffect != string.Empty);
        specialEffect_UILabel.text = Localization.Get(shopCharacterInfo.specialEffect);

        usingGO.SetActive(PlayerInformation.UsingCharacter == nowIndex);
        // Use shows for any state other than "0", and only when this character is not already in
        // use.
        useGO.SetActive(PlayerInformation.UsingCharacter != nowIndex && ownCharacterInfo[0] != "0");
        getGO.SetActive(false);
        shareGO.SetActive(false);
        buyGO.SetActive(false);
        cashBuyGO.SetActive(false);
        loginDays_UILabel.gameObject.SetActive(false);
        // Only states "1" and "2" carry a countdown. Any other non-zero state shows the Use button
        // with no days label.
        leftUseOfDays.gameObject.SetActive(ownCharacterInfo[0] == "1" || ownCharacterInfo[0] == "2");

        if (leftUseOfDays.gameObject.activeSelf)
        {
            // 限时7天或30天
            int hadSecond = (int)(GameTime.Instance.NowTime() - TimeTools.StringToDateTime(ownCharacterInfo[1])).TotalSeconds;
            // State "1" allows 604800 s and any other state here allows 2592000 s. Example: state
            // "1" with 100000 s elapsed gives (604800-100000)/86400 = 5.84, which rounds up to 6
            // days.
            int days = Mathf.CeilToInt(((ownCharacterInfo[0] == "1" ? 604800 : 2592000) - hadSecond) / 86400f);
            if (Localization.language == "English")
            {
                leftUseOfDays.text = "Left " + days + " days can be used";
            }
            else
            {
                leftUseOfDays.text = "还剩" + days + "天可使用";
            }
        }
        else if (ownCharacterInfo[0] == "0")
        {
            // The acquire buttons appear only for characters that are not owned, chosen by the
            // shop entry's acquisition type.
            switch (shopCharacterInfo.characterGetWays)
            {
                case CommodityGetWays.Money:
                    buyGO.SetActive(true);
                    money_UILabel.text = shopCharacterInfo.money_Forever.ToString();
                    break;
                case CommodityGetWays.Cash:
                    cashBuyGO.SetActive(true);
                    cash_UILabel.text = "$" + (Localization.language == "English" ? shopCharacterInfo.cash_Forever_USD : shopCharacterInfo.cash_Forever);
                    break;
                case CommodityGetWays.Share:
                    shareGO.SetActive(true);
                    break;
                case CommodityGetWays.TotalLogin:
                    // Until the total login days reach the target, a progress label such as (3/7)
                    // is shown. After that the Get button appears.
                    if (PlayerInformation.TotalLoginDays < shopCharacterInfo.totalLoginDays)
                    {
                        loginDays_UILabel.gameObject.SetActive(true);
                        if (Localization.language == "English")
                        {
                            loginDays_UILabel.text = "Cumulative login " + shopCharacterInfo.totalLoginDays + " days(" + PlayerInformation.TotalLoginDays + "/" + shopCharacterInfo.totalLoginDays + ")";
                        }
                        else
                        {
                            loginDays_UILabel.text = "累计登录" + shopCharacterInfo.totalLoginDays + "天获得(" + PlayerInformation.TotalLoginDays + "/" + shopCharacterInfo.totalLoginDays + ")";
                        }
                    }
                    else
                    {
                        getGO.SetActive(true);
                    }
                    break;
            }
        }
    }

    public void Use(int num)
    {
        if (PlayerInformation.UsingCharacter != num)
        {
            PlayerInformation.UsingCharacter = num;
            UpdateUIsInfo();
            charactersManager.InstantiateCharacter(num, charactersManager.myCharacterPoint);

            // When the player is in a team, teammates are told of the new character as
            // #Party_PlayerChangeCharacter/ID/character/pet/VIP level.
            if (PlayerInformation.MyTeamID != null)
            {
                ChatHandler.Instance.Client.PublishMessage(PlayerInformation.MyTeamChannel, "#Party_PlayerChangeCharacter/" + PlayerInformation.GetPlayerNetworkID() + "/" + PlayerInformation.UsingCharacter + "/" + PlayerInformation.UsingPet + "/" + PlayerInformation.VipLv, false);
            }
        }
    }

    /// <summary>
    /// The dragged index is stored in lastNum so that ShareSucceed can grant the character that was
    /// on screen when sharing began, even if the player drags away afterwards.
    /// </summary>
    public void Share()
    {
        //測試用
        lastNum = lDrag.nowIndex;
        OpenSharePlatformWindow();
    }



    public void Buy()
    {
        // The price is taken from money_Forever and subtracted only when the balance covers it.
        // Otherwise nothing happens.
        if (PlayerInformation.Money >= shopCharacterInfos[nowIndex].money_Forever)
        {
            PlayerInformation.Money -= shopCharacterInfos[nowIndex].money_Forever;
            Get(nowIndex);
        }
        else
        { 
        }
    }

    private void ShareSucceed()
    {
        Get(lastNum);
    }

    public void Get(int num)
    {
        // Every grant path ends here and writes state "1", which UpdateUIsInfo shows as the 604800
        // s limited state.
        PlayerInformation.SetOwnCharacters_Temp(num, "1");        
        UpdateUIsInfo();
    }

    public void OpenSharePlatformWindow()
    {
        sharePlatformWindow.SetActive(true);
    }

    public void GetSkin_WechatMoments()
    {

    }

    public void GetSkin_Qzone()
    {

    }

    public void CashPay()
    {
        // lastNum records the current index as Share does. A grant follows only for the indices
        // listed below, and any other index does nothing.
        lastNum = nowIndex;

        //测试用
        switch (nowIndex)
        {
            case 2:
            case 3:
            case 4:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
                Get(nowIndex);
                break;
        }
    }
}
