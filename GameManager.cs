/*
 * Runs one networked match on each client. It keeps lists of the human players and vehicles that
 * register with it, counts the survivors, and decides win or loss as players die. It then carries
 * out the end-of-match bookkeeping for score, achievements, pet friendliness, coins and diamonds,
 * and opens the result menus. Awake reads the Photon room properties and, outside the waiting
 * room, charges the entry score and schedules a master-client heartbeat. Each end flow checks that
 * gameState is not already End, slows time, and then uses delayed Invoke calls to move to the next
 * stage. Photon callbacks handle leaving the room, dropped players, master-client switches and
 * vehicle ownership transfers, and static fields share state, mode and seed with other scripts.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Derives from Photon.PunBehaviour, so photonView and the Photon callback methods near the bottom
/// (OnLeftRoom, OnMasterClientSwitched and others) are available by name without registering them.
/// </summary>
public class GameManager : Photon.PunBehaviour
{
    [SerializeField] private GameObject logo;
    [SerializeField] private GameMainMenu gameMainMenu;
    /// <summary>
    /// Public, unlike the other menus, so other scripts can reach the in-match HUD directly as well
    /// as through the forwarding methods below.
    /// </summary>
    public GamePlayingMenu gamePlayingMenu;
    /// <summary>
    /// A plain GameObject rather than a menu script, so GamePause and GameResume only toggle it
    /// active or inactive.
    /// </summary>
    [SerializeField] private GameObject gameResumeMenu;//游戏暂停Menu
    [SerializeField] private GameOverMenu gameOverMenu;//游戏结束菜单
    [SerializeField] private GameOverMenu_BattlefieldMode gameOverMenu_BattlefieldMode;//游戏结束菜单
    [SerializeField] private GameWinMenu gameWinMenu;//游戏胜利菜单
    [SerializeField] private GameTestPassMenu gameTestPassMenu;//游戏测试关卡通过菜单
    [SerializeField] private UILabel nowSurvivorCount_UIlabel;//幸存者人数

    [SerializeField] private GameResetSystem gameResetSystem;//游戏重制系统
    [SerializeField] private GameBGM gameBGM;//背景音乐
    [SerializeField] private GameCamera gameCamera;//游戏摄像机
    [SerializeField] private PlantAndStoneCreater plantAndStoneCreater;//地图物资生成者
    [SerializeField] private AudioClip gameOverSound;//游戏结束音效
    [SerializeField] private AudioClip getMoneySound;//获得游戏币音效
    [SerializeField] private PoisonGas poisonGas;//毒气
    [SerializeField] private GameTutorial gameTutorial;//游戏教学
    [SerializeField] private BroadcastSystem broadcastSystem;//广播系统
    [SerializeField] private Helicopter helicopter;//直升机
    [SerializeField] private AmbientSystem ambientSystem;//主题系统
    [SerializeField] private CloudSystem cloudSystem;//云朵系统
    [SerializeField] private GetBoxWindows getBoxWindows;//获得宝箱窗口
    [SerializeField] private GameObserverMenu gameObserverMenu;//游戏观战菜单
    /// <summary>
    /// Both minimap roots are switched off in every end flow (GameOver2, Disconnect, Win,
    /// BattlefieldMode_GameOver) so the map does not draw over the result screens.
    /// </summary>
    [SerializeField] private GameObject miniMapTextureRoot1;//小地图根物体1
    [SerializeField] private GameObject miniMapTextureRoot2;//小地图根物体2
    [SerializeField] private TeammateManager teammateManager;//队友管理器
    [SerializeField] private SycManager sycManager;//同步管理器
    [SerializeField] private GameSyncTimer gameSyncTimer;//游戏同步计时器
    [SerializeField] private GameTeamMatchSystem gameTeamMatchSystem;//游戏组队匹配系统
    /// <summary>
    /// Hidden at every win or loss; the observer-mode group below is hidden as well, and also when
    /// the local player starts spectating.
    /// </summary>
    [SerializeField] private GameObject messages_WhenWinOrGameOverClose;//获胜或出局时关闭的消息
    [SerializeField] private GameObject messages_WhenObserverModeClose;//观察者模式时关闭的消息
    [SerializeField] private GameObject teammateStatusUIRoot;//队友状态UI根物体
    [SerializeField] private ArmyGroupManager armyGroupManager;//组队系统
    [SerializeField] private CountDownUI respawnCountDownUI;//复活倒计时UI
    [SerializeField] private CountDownUI forceJumpCountDownUI;//强制跳伞倒计时UI
    [SerializeField] private PlayerBattleDataSystem playerBattleDataSystem;//玩家战斗数据系统
    [SerializeField] private BattlefielModeVictoryOrDefeatMenu battlefielModeVectoryOrDefeatMenu;//战地模式胜利或失败菜单
    [SerializeField] private GameObject tryingToReconnect_UILabel;//试图重新连接UILabel

    /// <summary>
    /// Static, so the value carries across scenes and is shared by every script that reads
    /// GameManager.gameState. Awake branches on WaittingRoom, and each end flow checks for End so
    /// that it runs only once.
    /// </summary>
    public static GameState gameState;//游戏状态
    public static GameMode gameMode;//游戏模式
    /// <summary>
    /// Written by SetGameRandomSeed on the master and by RPCSetGameRandomSeed on the other clients;
    /// wasInitializedRandomSeed tells readers whether either has run yet.
    /// </summary>
    public static int gameRandomSeed;//游戏随机种子
    public static bool wasInitializedRandomSeed;//随机种子被初始化

    /// <summary>
    /// Despite the note, SurvivorDie removes a human on death and sweeps destroyed (null) entries,
    /// so the list holds the players still alive and its Count serves as the survivor count.
    /// </summary>
    List<Human> humanList = new List<Human>();//游戏中所有玩家列表（包括死亡的）  最初为一百多个人
    /// <summary>
    /// Only ever added to, with one entry per id, so names and VIP levels of dead players can still
    /// be looked up through FindHumanInfoByID.
    /// </summary>
    List<HumanInfo> humanInfoList = new List<HumanInfo>();//游戏中所有玩家信息列表  最初为全部人（百人以上）
    /// <summary>
    /// Set to humanList.Count after every login and every death, and shown through
    /// nowSurvivorCount_UIlabel at the same time.
    /// </summary>
    public static int leftSurvivorCount;//游戏中未死亡的玩家  最初为游戏类型对应的人数，如正常模式下的100人，暂时用于向大家显示人数
    /// <summary>
    /// Only appended to by LoginCar; destroyed entries are pruned the next time
    /// OnOwnershipTransfered walks the list.
    /// </summary>
    List<CarRigidbodyIsKinematicControl> carRigidbodyIsKinematicControlList = new List<CarRigidbodyIsKinematicControl>();//载具物体列表
    private int gameScore;//游戏参考分数
    /// <summary>
    /// Coins earned in this match for display on the result menus: 20 per kill, 300 from
    /// WinAddMoney, plus score/100 in battlefield mode. The same amounts are added to
    /// PlayerInformation.Money as they are earned.
    /// </summary>
    private int getMoney;//获得的游戏币
    private float gameStartTime;//游戏开始时间
    private string gamePassTime;//游戏通过时间
    private int idIndex;//索引id，赋值给玩家，自身id

    private int myID;//自己的id
    private bool playerIsGameOver;//玩家是否游戏结束
    public static bool playerIsIndoor;//玩家是否在室内
    public static int playerFloorNum;//玩家所在楼层

    /// <summary>
    /// Built in Awake only when the match is not in the waiting room. It collects kills, score,
    /// damage, heals, rescues and similar counters that the Calculate methods and result menus read
    /// at the end.
    /// </summary>
    public GamePlayerDatas myGamePlayerDatas;//自己的玩家游戏数据结构体

    /// <summary>
    /// True only when the room property "IsCustomRoom" exists and is true. Custom rooms skip
    /// persistent rewards: coins, boxes, score totals, active values and pet friendliness.
    /// </summary>
    private bool isCustomRoom;//是否是自定义房间
    /// <summary>
    /// Set only in battle royale mode from the room's PlayerCount. CalculateScore divides by it to
    /// get the placement percentage.
    /// </summary>
    private int gameStartPlayerCount;//游戏开始时的玩家数
    /// <summary>
    /// Filled by CalculateScore as humanList.Count + 1 and shown as the survivor figure on the loss
    /// screens.
    /// </summary>
    private int gameOverPlayerCount;//游戏结束时的玩家数
    /// <summary>
    /// Set when the local human dies. A win without a death lets CalculateScore take back the death
    /// that Awake pre-counted.
    /// </summary>
    private bool isDeath;//游戏时是否自己死亡

    //战地模式专用数据----------
    private bool isBattlefieldModeWin;//是否战地模式获胜
    //战地模式专用数据----------

    private bool forceLeaveRoom;//是否强制离开房间
    /// <summary>
    /// Counts consecutive heartbeats sent to the master without a reply. A reply, a master switch
    /// or becoming master resets it to 0, and at 3 this client hands the master role on.
    /// </summary>
    private int sendToMasterServerCount;//向主客户端发送检查的次数

    public static int gameDifficultyLevel = 1;//游戏难度等级

    private void Awake()
    {
        // Reset on each load because the match manager is recreated with the scene.
        playerIsGameOver = false;

        // Despite its name, RandomBornPoint only presets the cloud system, one second after the
        // scene starts.
        Invoke("RandomBornPoint", 1);
        // Repeats for the lifetime of this component, but only the master client acts on it.
        // Invoke timers run on scaled time, so they stall while GamePause holds timeScale at 0.
        InvokeRepeating("CheckHumanIsDisconnect", 30, 5);//30秒后每5秒检查是否有玩家掉线了

        // A missing key counts as not custom, the same as an explicit false.
        Hashtable roomHt = PhotonNetwork.room.CustomProperties;
        if (roomHt.ContainsKey("IsCustomRoom") && (bool)roomHt["IsCustomRoom"])
        {
            isCustomRoom = true;
        }
        else
        {
            isCustomRoom = false;
        }

        // In the waiting room, if this client's network id is still in the room's ExpectedUsers
        // reservation list it is removed and Awake returns at once, which also skips scheduling
        // the heartbeat below.
        if (gameState == GameState.WaittingRoom)
        {
            if (PhotonNetwork.room.ExpectedUsers != null)
            {
                for (int i = 0; i < PhotonNetwork.room.ExpectedUsers.Length; i++)
                {
                    if (PlayerInformation.GetPlayerNetworkID() == PhotonNetwork.room.ExpectedUsers[i])
                    {
                        Debug.Log("找到自己的id，去除预留");
                        PhotonNetwork.room.RemoveExpectedUsers(PlayerInformation.GetPlayerNetworkID());
                        return;
                    }
                }
            }
            // Custom waiting rooms get no heartbeat. The random 10 to 60 second delay staggers
            // each client's first check.
            if (!isCustomRoom)
            {
                Invoke("MasterServerActivityCheck", UnityEngine.Random.Range(10f, 60f));//防止出现主客户端自动分配失败的情况
            }
        }
        else
        {
            // Created only outside the waiting room, from this client's network id and name.
            myGamePlayerDatas = new GamePlayerDatas(PlayerInformation.GetPlayerNetworkID(), PlayerInformation.MyName);

            switch (gameMode)
            {
                case GameMode.BattleRoyaleMode:
                    // Taken once at match start; CalculateScore later compares the finishing count
                    // against it.
                    gameStartPlayerCount = PhotonNetwork.room.PlayerCount;

                    myGamePlayerDatas.level = PlayerInformation.Level;

                    if (!isCustomRoom)
                    {
                        // The entry score and one death and one play are charged to the persistent
                        // totals at the start, so a match that is abandoned still counts.
                        // CalculateScore later adds score minus takeOffScore. Example: if the
                        // start value is -20 and the final score is 50, TotalScore moves -20 now
                        // and +70 at the end, a net +50. The disconnect path adds only the 50, a
                        // net +30.
                        myGamePlayerDatas.takeOffScore = PlayerInformation.TakeOffScoreOnStart(PlayerInformation.Level);
                        PlayerInformation.TotalScore = PlayerInformation.TotalScore + PlayerInformation.TakeOffScoreOnStart(PlayerInformation.Level);
                        PlayerInformation.TotalDeath = PlayerInformation.TotalDeath + 1;
                        PlayerInformation.TotalPlayCount = PlayerInformation.TotalPlayCount + 1;
                    }
                    break;
                // Battlefield mode records only the level; it has no entry charge and no play or
                // death pre-count.
                case GameMode.BattlefieldMode:
                    myGamePlayerDatas.level = PlayerInformation.Level;
                    break;
            }

            // Outside the waiting room the heartbeat is scheduled for every mode, custom rooms
            // included.
            Invoke("MasterServerActivityCheck", UnityEngine.Random.Range(10f, 60f));//防止出现主客户端自动分配失败的情况
        }
    }

    //还在这个界面调试专用
    private void DebugExpectedUsers()
    {
        // Builds one log line listing each reserved id followed by '|', then the reserved total
        // and the current player count.
        if (PhotonNetwork.room.ExpectedUsers != null)
        {
            string debugStr = string.Empty;
            for (int i = 0; i < PhotonNetwork.room.ExpectedUsers.Length; i++)
            {
                debugStr = debugStr + PhotonNetwork.room.ExpectedUsers[i] + "|";
            }
            debugStr = debugStr + "总预留人数：" + PhotonNetwork.room.ExpectedUsers.Length + "|现在房间人数：" + PhotonNetwork.room.PlayerCount;
            Debug.Log(debugStr);
        }
        else
        {
            Debug.Log("没有预留");
        }
    }

    //玩家登陆
    /// <summary>
    /// <para>玩家登陆</para>
    /// </summary>
    /// <param name="_human">根据要求转入human脚本</param> 
    public void LoginHuman(Human _human)
    {
        // Both lists are searched linearly to avoid duplicates: humanList by object reference,
        // humanInfoList by id. A Human that logs in twice therefore does not raise the survivor
        // count.
        bool isSameHuman = false;
        for (int i = 0; i < humanList.Count; i++)
        {
            if (humanList[i] == _human)
            {
                isSameHuman = true;
                break;
            }
        }
        if (!isSameHuman)
        {
            humanList.Add(_human);
        }

        // The flag is reused for the second search, so it must be cleared here or an earlier match
        // would block the info entry.
        isSameHuman = false;
        for (int i = 0; i < humanInfoList.Count; i++)
        {
            if (humanInfoList[i].id == _human.id)
            {
                isSameHuman = true;
                break;
            }
        }
        if (!isSameHuman)
        {
            // Each info record is a snapshot of id, name and VIP level at login, and it is not
            // updated later.
            humanInfoList.Add(new HumanInfo(_human.id, _human.playerName, _human.vipLv));
        }

        // The count is recomputed from the list rather than incremented, so it stays correct when
        // a duplicate login adds nothing.
        leftSurvivorCount = humanList.Count;
        nowSurvivorCount_UIlabel.text = humanList.Count.ToString();
    }

    //车辆的登陆
    /// <summary>
    /// <para>载具的登陆</para>
    /// </summary>
    /// <param name="_carRigidbodyIsKinematicControl">根据要求脚本转入</param> 
    public void LoginCar(CarRigidbodyIsKinematicControl _carRigidbodyIsKinematicControl)
    {
        // No duplicate check here, so registering the same vehicle twice gives two entries, and
        // both are handled together in OnOwnershipTransfered.
        carRigidbodyIsKinematicControlList.Add(_carRigidbodyIsKinematicControl);
    }

    //根据id查找玩家
    /// <summary>
    /// <para>根据唯一id查找玩家</para>
    /// </summary>
    /// <param name="_id"></param> 
    public Human FindHumanByID(string _id)
    {
        // Returns the first living match or null. Humans removed by SurvivorDie are not found, and
        // destroyed entries are skipped by Unity's null comparison.
        for (int i = 0; i < humanList.Count; i++)
        {
            if (humanList[i] != null)
            {
                if (humanList[i].id == _id)
                {
                    return humanList[i];
                }
            }
        }
        return null;
    }

    //根据id查找玩家信息
    /// <summary>
    /// <para>根据唯一id查找玩家信息</para>
    /// </summary>
    /// <param name="_id"></param> 
    public HumanInfo FindHumanInfoByID(string _id)
    {
        // Searches the info list, which keeps entries after death, so this can resolve players
        // that FindHumanByID no longer returns.
        for (int i = 0; i < humanInfoList.Count; i++)
        {
            if (humanInfoList[i] != null)
            {
                if (humanInfoList[i].id == _id)
                {
                    return humanInfoList[i];
                }
            }
        }
        return null;
    }

    //设置游戏随机种子（单人不需要设置）
    /// <summary>
    /// <para>设置游戏随机种子</para>
    /// </summary>
    [PunRPC]
    public void SetGameRandomSeed()
    {
        // Only the master picks the seed, from the wall-clock second, so it is one of 60 values
        // from 0 to 59. The master stores its own copy directly because OthersBuffered excludes
        // the sender. Buffering also delivers the seed to clients that join later.
        if (PhotonNetwork.isMasterClient)
        {
            wasInitializedRandomSeed = true;
            gameRandomSeed = DateTime.Now.Second;

            photonView.RPC("RPCSetGameRandomSeed", PhotonTargets.OthersBuffered, gameRandomSeed);
        }
    }
    /// <summary>
    /// <para>RPC设置游戏随机种子</para>
    /// </summary>
    /// <param name="_gameRandomSeed"></param> 
    [PunRPC]
    public void RPCSetGameRandomSeed(int _gameRandomSeed)
    {
        // Runs on non-master clients when the master's buffered call arrives, marking the seed as
        // ready.
        wasInitializedRandomSeed = true;
        gameRandomSeed = _gameRandomSeed;
    }

    //随机出生点
    /// <summary>
    /// <para>生成出生点</para>
    /// </summary>
    private void RandomBornPoint()
    {
        // Scheduled once from Awake, one second after load.
        cloudSystem.PersetCloud();//  云朵系统
    }

    //显现开始界面
    /// <summary>
    /// <para>显现开始界面</para>
    /// </summary>
    public void StartGameButtonOpen()
    {
    }

    //删除Logo物体
    /// <summary>
    /// <para>删除Logo物体</para>
    /// </summary>
    public void DestroyLogo()
    {
        // Unity's bool conversion of the object is false once the logo has been destroyed, so a
        // second call does nothing.
        if (logo)
        {
            Destroy(logo);
        }
    }

    //房间出现空人位置时，进行检查
    /// <summary>
    /// <para>检查掉线玩家</para>
    /// </summary>
    private void CheckHumanIsDisconnect()
    {
        //必须由主客户端进行检查
        if (PhotonNetwork.isMasterClient)
        {
            // Walks backwards so that RemoveAt does not shift an unvisited entry into the current
            // index.
            for (int i = humanList.Count - 1; i >= 0; i--)
            {
                if (humanList[i] == null)
                {
                    humanList.RemoveAt(i);
                }
                else
                {
                    if ((!humanList[i].isMine) && humanList[i].photonView.isMine)//判断当前的human是否不是我的human，但确实是现有的human
                    {//如果当前的human并不是我的human，但现在却属于我，那么这一定是掉线后遗留下来的物体
                        // ForceDie on the abandoned Human is expected to feed back into
                        // SurvivorDie, where the usual removal and win or loss checks run.
                        humanList[i].ForceDie();//  强制死亡，来进行检查相关元素的清除
                    }
                }
            }
        }
    }

    //死亡
    /// <summary>
    /// <para>死亡</para>
    /// </summary>
    /// <param name="isMine">是否是自己</param> 
    /// <param name="_human">玩家脚本</param> 
    public void SurvivorDie(bool isMine, Human _human)
    {
        // Scans the whole list backwards, removing the dying Human and sweeping destroyed entries
        // in the same pass.
        bool findHuman = false;
        for (int i = humanList.Count - 1; i >= 0; i--)
        {
            if (humanList[i] == _human)//当前human匹配
            {
                humanList.RemoveAt(i);
                findHuman = true;
            }
            else if (humanList[i] == null)//当前human已经被删除了
            {
                humanList.RemoveAt(i);
                continue;
            }
        }

        // A Human that is not in the list, because it already died or never logged in, stops here
        // before counters or win or loss logic run, so a repeated death report is ignored.
        if (!findHuman)
        {
            return;
        }

        leftSurvivorCount = humanList.Count;
        nowSurvivorCount_UIlabel.text = humanList.Count.ToString();

        // Win and loss are decided only in Playing. While paused or after End, a death updates the
        // count but nothing else.
        if (gameState == GameState.Playing)
        {
            // Teammates are told apart by comparing teamID with the local team id. Logging them
            // out lets TeammateAllDeath see the team shrink.
            if (_human.teamID == PlayerInformation.MyTeamID)
            {
                teammateManager.Logout(_human);//当前human与自己属于同一队伍，那么就是队友
            }

            // When the local player dies, the match ends only if the whole team is down; otherwise
            // the player watches as a spectator.
            if (isMine)
            {
                isDeath = true;
                if (teammateManager.TeammateAllDeath())//所有队友都死了
                {
                    GameOver();
                }
                else
                {
                    EnterObserverMode();
                }
            }
            else
            {
                // With 10 or fewer left, the remaining teams are compared against the first entry.
                // Example: three survivors all in team "A" give Win if the local team is "A" and
                // GameOver if it is "B". With mixed teams the match ends only on a full team wipe.
                if (humanList.Count <= 10)//少于两个小队，判断获胜或失败
                {
                    bool hasDifferentTeam = false;
                    string allPlayerTeamID = humanList[0].teamID;//第一个登录的玩家的teamID
                    for (int i = 0; i < humanList.Count; i++)
                    {
                        if (allPlayerTeamID != humanList[i].teamID)
                        {
                            hasDifferentTeam = true;
                            break;
                        }
                    }

                    if (hasDifferentTeam)//两个以上队伍存活
                    {
                        if (teammateManager.TeammateAllDeath())//所有队友都死了
                        {
                            GameOver();
                        }
                    }
                    else//当前所有存活者都是同一队伍的
                    {
                        if (allPlayerTeamID == PlayerInformation.MyTeamID)//与自己队伍相同
                        {
                            Win();
                        }
                        else
                        {
                            GameOver();
                        }
                    }
                }
                else//大于等于十个人存活
                {
                    // With more than 10 alive, another player's death can end the local match only
                    // when the local team is fully dead.
                    if (teammateManager.TeammateAllDeath())//所有队友都死了
                    {
                        GameOver();
                    }
                }
            }
        }
    }

    //判断当前游戏中登陆的玩家队伍是否存在不同
    /// <summary>
    /// <para>判断当前游戏中登陆的玩家队伍是否存在不同</para>
    /// </summary>
    public bool HasDifferentTeam()
    {
        // Checks only when 5 or fewer remain; above that it returns false even when teams differ.
        // The first non-null entry sets the baseline team and any later different team returns
        // true.
        if (humanList.Count <= 5)//当前存活玩家小于等于五个
        {
            string beforTeamID = null;
            for (int i = 0; i < humanList.Count; i++)
            {
                if (humanList[i] != null)
                {
                    if (beforTeamID == null)
                    {
                        beforTeamID = humanList[i].teamID;
                    }
                    else if (beforTeamID != humanList[i].teamID)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    //玩家击杀
    /// <summary>
    /// <para>玩家击杀</para>
    /// </summary>
    public void PlayerKill()
    {
        // A kill adds 1 kill and 5 score. Outside custom rooms it also adds 20 coins straight to
        // persistent Money and to this match's getMoney.
        myGamePlayerDatas.kill += 1;
        myGamePlayerDatas.score += 5;
        if (!isCustomRoom)
        {
            PlayerInformation.Money = PlayerInformation.Money + 20;
            getMoney = getMoney + 20;
        }
    }

    //玩家看到物资
    /// <summary>
    /// <para>玩家看到物资</para>
    /// </summary>
    /// <param name="gameItemName">物资名字</param> 
    public void GetItem(GameItemName gameItemName)
    {
        // This and the next four methods forward HUD requests to gamePlayingMenu, so other scripts
        // only need a reference to GameManager.
        gamePlayingMenu.GetItem(gameItemName);
    }

    //武器换弹
    /// <summary>
    /// <para>武器换弹</para>
    /// </summary>
    public void WeaponReloading()
    {
        gamePlayingMenu.WeaponReloading();
    }

    //隐藏武器换弹UI
    /// <summary>
    /// <para>隐藏武器换弹UI</para>
    /// </summary>
    public void HideWeaponReloadingUI()
    {
        gamePlayingMenu.HideWeaponReloadingUI();
    }

    //显示离开毒气区域的警告UI
    /// <summary>
    /// <para>显示离开毒气区域的警告UI</para>
    /// </summary>
    public void ShowWarning_LeaveThePoisonGas()
    {
        gamePlayingMenu.ShowWarning_LeaveThePoisonGas();
    }

    //隐藏离开毒气区域的警告UI
    /// <summary>
    /// <para>隐藏离开毒气区域的警告UI</para>
    /// </summary>
    public void HideWarning_LeaveThePoisonGas()
    {
        gamePlayingMenu.HideWarning_LeaveThePoisonGas();
    }

    //按下暂停按钮响应
    /// <summary>
    /// <para>按下暂停按钮响应</para>
    /// </summary>
    public void GamePause()
    {
        // A timeScale of 0 also freezes Invoke timers, so the heartbeat and disconnect checks wait
        // until GameResume.
        Time.timeScale = 0;//时间暂停

        // Pause also makes SurvivorDie skip win or loss decisions, and OnLeftRoom takes no action
        // in this state.
        gameState = GameState.Pause;

        gameCamera.OpenBlur();//  打开模糊

        gamePlayingMenu.CloseMenu();//关闭游戏Menu

        gameResumeMenu.SetActive(true);//打开暂停Menu
    }

    //按下继续按钮响应
    /// <summary>
    /// <para>按下继续按钮响应</para>
    /// </summary>
    public void GameResume()
    {
        // Restores timeScale to 1 and the state to Playing unconditionally, whatever state the
        // match was in before the pause.
        Time.timeScale = 1;//时间恢复

        gameState = GameState.Playing;

        gameCamera.CloseBlur();//  关闭模糊

        gameResumeMenu.SetActive(false);//关闭暂停Menu

        gamePlayingMenu.OpenMenu();//打开游戏Menu
    }

    //游戏结束
    /// <summary>
    /// <para>游戏结束</para>
    /// </summary>
    public void GameOver()
    {
        // The End check lets several death reports call this while only the first one takes
        // effect.
        if (gameState != GameState.End)
        {
            UnityEngine.Debug.Log("你死了，游戏结束");

            gameState = GameState.End;
            playerIsGameOver = true;

            // Scores are calculated before GameOver3 reads them, because CalculateScore adds the
            // end-of-match score into myGamePlayerDatas.score.
            CalculateScore(false);//计算分数（是否赢得游戏）
            CalculateAchievement(false);//计算成就
            CalculatePetFriendly(false);//计算宠物亲密度

            // Invoke delays use scaled time, so 0.25 at a timeScale of 0.25 is about one real
            // second of slow motion before normal speed and the loss screens return.
            CloseUpTimeStart();

            Invoke("CloseUpTimeCancel", 0.25f);

            Invoke("GameOver2", 0.25f);//  调用游戏失败窗口
        }
    }

    //掉线断线
    /// <summary>
    /// <para>掉线，游戏自动结束</para>
    /// </summary>
    private void Disconnect()
    {
        // Reached from OnLeftRoom when the room is left during Playing outside the tutorial.
        // Unlike GameOver, it opens the result menu at once with no slow-motion delay or box
        // window.
        if (gameState != GameState.End)
        {
            UnityEngine.Debug.Log("掉线，游戏结束");

            gameState = GameState.End;
            playerIsGameOver = true;

            if (gameMode == GameMode.BattlefieldMode)//战地模式
            {
                CalculateScore(false);//计算分数（是否赢得游戏）
                CalculateAchievement(false);//计算成就
                CalculatePetFriendly(false);//计算宠物亲密度

                gamePlayingMenu.CloseMenu();
                messages_WhenWinOrGameOverClose.SetActive(false);
                messages_WhenObserverModeClose.SetActive(false);
                miniMapTextureRoot1.SetActive(false);
                miniMapTextureRoot2.SetActive(false);
                teammateStatusUIRoot.SetActive(false);

                gameOverMenu_BattlefieldMode.SetPlayerName(PlayerInformation.MyName);
                gameOverMenu_BattlefieldMode.SetEncourage(Localization.Get("Disconnect from server"));

                // Battlefield kills, deaths, score and rank come from playerBattleDataSystem.
                // Damage still comes from myGamePlayerDatas.
                PlayerBattleData playerBattleData = playerBattleDataSystem.GetPlayerBattleData(PlayerInformation.GetPlayerNetworkID());

                gameOverMenu_BattlefieldMode.SetScoreRank(playerBattleDataSystem.GetPlayerRank(PlayerInformation.GetPlayerNetworkID()));
                gameOverMenu_BattlefieldMode.SetKill(playerBattleData.kill);
                gameOverMenu_BattlefieldMode.SetDeath(playerBattleData.death);
                gameOverMenu_BattlefieldMode.SetDamage(myGamePlayerDatas.damage);
                gameOverMenu_BattlefieldMode.SetScore(playerBattleData.score);

                if (!isCustomRoom)
                {
                    // Score is truncated to an int, then one coin is given per 100 points, rounded
                    // up. Example: score 250 gives 2.5, rounded up to 3 coins.
                    int scoreMoney = Mathf.CeilToInt((int)playerBattleData.score * 0.01f);
                    getMoney += scoreMoney;
                    PlayerInformation.Money += scoreMoney;
                }
                gameOverMenu_BattlefieldMode.SetGetMoney(getMoney);
                int diamond = 0;
                // Diamonds are given only when UsingPet is 0, and the tier reads field 3 of the
                // first '/' entry of the pet string, split by '|', which is the same field
                // CalculatePetFriendly raises earlier in every end flow.
                if (PlayerInformation.UsingPet == 0)
                {
                    int localSecond = (int)gameSyncTimer.localTime;
                    // Battlefield time comes from localTime and is clamped to 0 to 300 seconds.
                    localSecond = localSecond > 300 ? 300 : (localSecond < 0 ? 0 : localSecond);
                    int petLevel = int.Parse(PlayerInformation.GetOwnPets().Split(new char[] { '/' }).GetValue(0).ToString().Split(new char[] { '|' }).GetValue(3).ToString());
                    // The divisor is the minutes needed per diamond, falling from 10 to 5 as the
                    // level rises, and 2 at exactly 101. Levels above 101 or below 0 fall into no
                    // branch except the first. Example: 300 s at level 45 gives 300/60/8 = 0.625,
                    // floored to 0. At level 101 it gives 2.5, floored to 2 and doubled to 4.
                    if (petLevel < 20)
                    {
                        diamond = Mathf.FloorToInt(localSecond / 60f / 10f);
                    }
                    else if (petLevel < 40)
                    {
                        diamond = Mathf.FloorToInt(localSecond / 60f / 9f);
                    }
                    else if (petLevel < 60)
                    {
                        diamond = Mathf.FloorToInt(localSecond / 60f / 8f);
                    }
                    else if (petLevel < 80)
                    {
                        diamond = Mathf.FloorToInt(localSecond / 60f / 7f);
                    }
                    else if (petLevel < 100)
                    {
                        diamond = Mathf.FloorToInt(localSecond / 60f / 6f);
                    }
                    else if (petLevel == 100)
                    {
                        diamond = Mathf.FloorToInt(localSecond / 60f / 5f);
                    }
                    else if (petLevel == 101)
                    {
                        diamond = Mathf.FloorToInt(localSecond / 60f / 2f);
                    }
                    diamond = diamond * 2;
                    gameOverMenu_BattlefieldMode.SetDiamond(diamond);
                    PlayerInformation.Diamond += Mathf.FloorToInt(diamond);
                }

                gameOverMenu_BattlefieldMode.OpenMenu();
            }
            else//非战地模式
            {
                // isDisconnect makes CalculateScore add the raw score to TotalScore, with no
                // placement bonus and no takeOffScore subtraction.
                CalculateScore(false, true);//计算分数（是否赢得游戏）
                CalculateAchievement(false);//计算成就
                CalculatePetFriendly(false);//计算宠物亲密度

                gameCamera.OpenBlur();//  打开模糊

                gamePlayingMenu.CloseMenu();
                messages_WhenWinOrGameOverClose.SetActive(false);
                messages_WhenObserverModeClose.SetActive(false);
                miniMapTextureRoot1.SetActive(false);
                miniMapTextureRoot2.SetActive(false);
                teammateStatusUIRoot.SetActive(false);
                gameObserverMenu.CloseMenu();

                gameOverMenu.SetPlayerName(PlayerInformation.MyName);
                gameOverMenu.SetEncourage(Localization.Get("Disconnect from server"));
                gameOverMenu.SetSurvivor(gameOverPlayerCount);
                gameOverMenu.SetKill(myGamePlayerDatas.kill);
                gameOverMenu.SetGetMoney(getMoney);
                gameOverMenu.SetDamage(myGamePlayerDatas.damage);
                // This screen shows score plus takeOffScore; GameOver3 and Win3 show the score
                // alone.
                gameOverMenu.SetScore((int)(myGamePlayerDatas.score + myGamePlayerDatas.takeOffScore));
                int diamond = 0;
                if (PlayerInformation.UsingPet == 0)
                {
                    // Battle royale time uses totalPassTime clamped to 0 to 1500 seconds. Example:
                    // 1500 s at level 10 gives 25/10 = 2.5, floored to 2. This branch does not
                    // double the result.
                    int gameSecond = (int)gameSyncTimer.totalPassTime;
                    gameSecond = gameSecond > 1500 ? 1500 : (gameSecond < 0 ? 0 : gameSecond);
                    int petLevel = int.Parse(PlayerInformation.GetOwnPets().Split(new char[] { '/' }).GetValue(0).ToString().Split(new char[] { '|' }).GetValue(3).ToString());
                    if (petLevel < 20)
                    {
                        diamond = Mathf.FloorToInt(gameSecond / 60f / 10f);
                    }
                    else if (petLevel < 40)
                    {
                        diamond = Mathf.FloorToInt(gameSecond / 60f / 9f);
                    }
                    else if (petLevel < 60)
                    {
                        diamond = Mathf.FloorToInt(gameSecond / 60f / 8f);
                    }
                    else if (petLevel < 80)
                    {
                        diamond = Mathf.FloorToInt(gameSecond / 60f / 7f);
                    }
                    else if (petLevel < 100)
                    {
                        diamond = Mathf.FloorToInt(gameSecond / 60f / 6f);
                    }
                    else if (petLevel == 100)
                    {
                        diamond = Mathf.FloorToInt(gameSecond / 60f / 5f);
                    }
                    else if (petLevel == 101)
                    {
                        diamond = Mathf.FloorToInt(gameSecond / 60f / 2f);
                    }
                    gameOverMenu.SetDiamond(diamond);
                    PlayerInformation.Diamond += Mathf.FloorToInt(diamond);
                }
                gameOverMenu.OpenMenu();
            }
        }
    }

    //进入观察者模式
    /// <summary>
    /// <para>进入观察者模式</para>
    /// </summary>
    private void EnterObserverMode()
    {
        // Spectating removes only the player's controls and the observer-hidden messages; the rest
        // of the HUD stays as it was.
        gamePlayingMenu.CloseControlButton();
        gamePlayingMenu.CloseHumanJoystickController();
        messages_WhenObserverModeClose.SetActive(false);
        gameObserverMenu.OpenMenu();
    }

    //游戏获胜
    /// <summary>
    /// <para>游戏获胜</para>
    /// </summary>
    public void Win()
    {
        // Unlike GameOver, this does not set playerIsGameOver. It opens the win menu immediately
        // and keeps slow motion for 0.5 scaled seconds, about 2 real seconds at a timeScale of
        // 0.25.
        if (gameState != GameState.End)
        {
            gameState = GameState.End;

            CalculateScore(true);//计算分数（是否赢得游戏）
            CalculateAchievement(true);//计算成就
            CalculatePetFriendly(true);//计算宠物亲密度

            gamePlayingMenu.CloseMenu();
            gameObserverMenu.CloseMenu();
            messages_WhenWinOrGameOverClose.SetActive(false);
            messages_WhenObserverModeClose.SetActive(false);
            miniMapTextureRoot1.SetActive(false);
            miniMapTextureRoot2.SetActive(false);
            teammateStatusUIRoot.SetActive(false);
            gameWinMenu.OpenMenu();

            CloseUpTimeStart();
            // The helicopter appears and the gas stops closing in while the win menu shows.
            helicopter.Active();//  运输机出现
            poisonGas.Pause();//毒气

            Invoke("CloseUpTimeCancel", 0.5f);
        }
    }

    /// <summary>
    /// Continues the win flow: blur, close the win menu, then either a tier-4 box window in normal
    /// rooms or Win3 directly in custom rooms.
    /// </summary>
    public void Win2()
    {
        gameCamera.OpenBlur();//  打开模糊

        gameWinMenu.CloseMenu();

        if (!isCustomRoom)
        {
            getBoxWindows.GetBox(4);//获得宝箱
            getBoxWindows.OpenWindow(true);
        }
        else
        {
            Win3();
        }
    }

    /// <summary>
    /// Win results: the survivor figure is fixed at 1, the score excludes takeOffScore, and
    /// diamonds from totalPassTime are doubled, but only outside custom rooms. The menu is opened
    /// before its fields are filled.
    /// </summary>
    public void Win3()
    {
        gameOverMenu.OpenMenu();
        gameOverMenu.SetPlayerName(PlayerInformation.MyName);
        gameOverMenu.SetEncourage(Localization.Get("Winner winner Chicken dinner"));
        gameOverMenu.SetSurvivor(1);
        gameOverMenu.SetKill(myGamePlayerDatas.kill);
        gameOverMenu.SetGetMoney(getMoney);
        gameOverMenu.SetDamage(myGamePlayerDatas.damage);
        gameOverMenu.SetScore((int)myGamePlayerDatas.score);
        if (!isCustomRoom)
        {
            if (PlayerInformation.UsingPet == 0)
            {
                int gameSecond = (int)gameSyncTimer.totalPassTime;
                gameSecond = gameSecond > 1500 ? 1500 : (gameSecond < 0 ? 0 : gameSecond);
                int diamond = 0;
                int petLevel = int.Parse(PlayerInformation.GetOwnPets().Split(new char[] { '/' }).GetValue(0).ToString().Split(new char[] { '|' }).GetValue(3).ToString());
                if (petLevel < 20)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 10f);
                }
                else if (petLevel < 40)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 9f);
                }
                else if (petLevel < 60)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 8f);
                }
                else if (petLevel < 80)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 7f);
                }
                else if (petLevel < 100)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 6f);
                }
                else if (petLevel == 100)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 5f);
                }
                else if (petLevel == 101)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 2f);
                }
                diamond = diamond * 2;
                gameOverMenu.SetDiamond(diamond);
                PlayerInformation.Diamond += Mathf.FloorToInt(diamond);
            }
        }
    }

    //战地模式游戏结束
    /// <summary>
    /// <para>战地模式游戏结束</para>
    /// </summary>
    public void BattlefieldMode_GameOver(int blueForceScore, int redForceScore, bool isWin)
    {
        // Shared by victory and defeat; isWin chooses the encourage text, the score and
        // achievement inputs, and the box tier in BattlefieldMode_GameOver2.
        if (gameState != GameState.End)
        {
            UnityEngine.Debug.Log("战地模式_胜利");

            gameState = GameState.End;
            // Stored so that BattlefieldMode_GameOver2, which takes no arguments, can choose the
            // box.
            isBattlefieldModeWin = isWin;

            CalculateScore(isWin);//计算分数（是否赢得游戏）
            CalculateAchievement(isWin);//计算成就
            CalculatePetFriendly(isWin);//计算宠物亲密度

            gamePlayingMenu.CloseMenu();
            messages_WhenWinOrGameOverClose.SetActive(false);
            messages_WhenObserverModeClose.SetActive(false);
            miniMapTextureRoot1.SetActive(false);
            miniMapTextureRoot2.SetActive(false);
            teammateStatusUIRoot.SetActive(false);

            gameOverMenu_BattlefieldMode.SetPlayerName(PlayerInformation.MyName);
            gameOverMenu_BattlefieldMode.SetEncourage(isWin ? Localization.Get("Winner winner Chicken dinner") : Localization.Get("Good luck next time"));

            PlayerBattleData playerBattleData = playerBattleDataSystem.GetPlayerBattleData(PlayerInformation.GetPlayerNetworkID());

            gameOverMenu_BattlefieldMode.SetScoreRank(playerBattleDataSystem.GetPlayerRank(PlayerInformation.GetPlayerNetworkID()));
            gameOverMenu_BattlefieldMode.SetKill(playerBattleData.kill);
            gameOverMenu_BattlefieldMode.SetDeath(playerBattleData.death);
            gameOverMenu_BattlefieldMode.SetDamage(myGamePlayerDatas.damage);
            gameOverMenu_BattlefieldMode.SetScore(playerBattleData.score);

            if (!isCustomRoom)
            {
                int scoreMoney = Mathf.CeilToInt((int)playerBattleData.score * 0.01f);
                getMoney += scoreMoney;
                PlayerInformation.Money += scoreMoney;
            }
            gameOverMenu_BattlefieldMode.SetGetMoney(getMoney);
            int diamond = 0;
            if (PlayerInformation.UsingPet == 0)
            {
                int localSecond = (int)gameSyncTimer.localTime;
                localSecond = localSecond > 300 ? 300 : (localSecond < 0 ? 0 : localSecond);
                int petLevel = int.Parse(PlayerInformation.GetOwnPets().Split(new char[] { '/' }).GetValue(0).ToString().Split(new char[] { '|' }).GetValue(3).ToString());
                if (petLevel < 20)
                {
                    diamond = Mathf.FloorToInt(localSecond / 60f / 10f);
                }
                else if (petLevel < 40)
                {
                    diamond = Mathf.FloorToInt(localSecond / 60f / 9f);
                }
                else if (petLevel < 60)
                {
                    diamond = Mathf.FloorToInt(localSecond / 60f / 8f);
                }
                else if (petLevel < 80)
                {
                    diamond = Mathf.FloorToInt(localSecond / 60f / 7f);
                }
                else if (petLevel < 100)
                {
                    diamond = Mathf.FloorToInt(localSecond / 60f / 6f);
                }
                else if (petLevel == 100)
                {
                    diamond = Mathf.FloorToInt(localSecond / 60f / 5f);
                }
                else if (petLevel == 101)
                {
                    diamond = Mathf.FloorToInt(localSecond / 60f / 2f);
                }
                diamond = diamond * 2;
                gameOverMenu_BattlefieldMode.SetDiamond(diamond);
                PlayerInformation.Diamond += Mathf.FloorToInt(diamond);
            }

            // The team scores are handed to the victory or defeat menu now, but the menu opens
            // only after 0.5 scaled seconds, together with the end of slow motion.
            battlefielModeVectoryOrDefeatMenu.SetScore(blueForceScore, redForceScore, isWin);

            CloseUpTimeStart();

            Invoke("CloseUpTimeCancel", 0.5f);

            Invoke("OpenBattlefielModeVectoryOrDefeatMenu", 0.5f);

            // Closes the live leaderboard so it does not overlap the end screens;
            // BattlefieldMode_GameOver3 opens the game-over version.
            playerBattleDataSystem.playerBattleScoreLeaderboardMenu.CloseMenu();
        }
    }

    /// <summary>
    /// Battlefield box reward: tier 3 for a win and tier 2 for a loss, given in every battlefield
    /// match because no custom-room check is made here.
    /// </summary>
    public void BattlefieldMode_GameOver2()
    {
        if (isBattlefieldModeWin)
        {
            getBoxWindows.GetBox(3);//获得宝箱
            getBoxWindows.OpenWindow(false);
        }
        else
        {
            getBoxWindows.GetBox(2);//获得宝箱
            getBoxWindows.OpenWindow(false);
        }
    }

    public void BattlefieldMode_GameOver3()
    {
        // Opens the leaderboard's game-over variant, separate from the live one closed in
        // BattlefieldMode_GameOver.
        playerBattleDataSystem.OpenPlayerBattleScoreLeaderboardMenu_GameOver();
    }

    //打开战地模式胜利或失败菜单
    /// <summary>
    /// <para>打开战地模式胜利或失败菜单</para>
    /// </summary>
    private void OpenBattlefielModeVectoryOrDefeatMenu()
    {
        battlefielModeVectoryOrDefeatMenu.OpenMenu();
    }

    //游戏测试关卡通过
    /// <summary>
    /// <para>游戏测试关卡通过</para>
    /// </summary>
    public void TestPass()
    {
        // Sets a persistent flag but leaves gameState alone, so the End checks in the other flows
        // are not set by a test pass.
        PlayerInformation.TestPass = 1;
        gamePlayingMenu.CloseMenu();
        messages_WhenWinOrGameOverClose.SetActive(false);
        messages_WhenObserverModeClose.SetActive(false);
        gameTestPassMenu.OpenMenu();

        CloseUpTimeStart();
        helicopter.Active();//  运输机出现

        Invoke("CloseUpTimeCancel", 0.5f);
    }

    //播放游戏结束音效
    /// <summary>
    /// <para>播放游戏结束音效</para>
    /// </summary>
    private void PlayGameOverSound()
    {
        // PlayClipAtPoint creates a temporary audio source at the world origin that is removed
        // when the clip ends.
        AudioSource.PlayClipAtPoint(gameOverSound, Vector3.zero);
    }

    //播放获得游戏币音效
    /// <summary>
    /// <para>播放获得游戏币音效</para>
    /// </summary>
    public void PlayGetMoneySound()
    {
        // Same as above at half volume.
        AudioSource.PlayClipAtPoint(getMoneySound, Vector3.zero, 0.5f);
    }

    //游戏结束2
    /// <summary>
    /// <para>游戏结束2</para>
    /// </summary>
    private void GameOver2()
    {
        // Runs after GameOver's 0.25 scaled-second delay and hides the in-match UI, including the
        // observer menu a dead player may have open.
        gameCamera.OpenBlur();//  打开模糊

        gamePlayingMenu.CloseMenu();
        messages_WhenWinOrGameOverClose.SetActive(false);
        messages_WhenObserverModeClose.SetActive(false);
        miniMapTextureRoot1.SetActive(false);
        miniMapTextureRoot2.SetActive(false);
        teammateStatusUIRoot.SetActive(false);
        gameObserverMenu.CloseMenu();

        if (!isCustomRoom)
        {
            // The box tier depends on match length: 600 s or more gives box 3, 300 s or more gives
            // box 2, and anything shorter goes straight to GameOver3. Example: 450 s gives box 2.
            if ((int)gameSyncTimer.totalPassTime >= 600)
            {
                getBoxWindows.GetBox(3);//获得宝箱
                getBoxWindows.OpenWindow(false);
            }
            else if ((int)gameSyncTimer.totalPassTime >= 300)
            {
                getBoxWindows.GetBox(2);//获得宝箱
                getBoxWindows.OpenWindow(false);
            }
            else
            {
                GameOver3();
            }
        }
        else
        {
            GameOver3();
        }
    }

    //游戏结束3
    /// <summary>
    /// <para>游戏结束3</para>
    /// </summary>
    public void GameOver3()
    {
        // Loss results; the survivor figure is gameOverPlayerCount as set in CalculateScore. The
        // diamond tiers match Disconnect's non-battlefield branch, without doubling.
        gameOverMenu.SetPlayerName(PlayerInformation.MyName);
        gameOverMenu.SetEncourage(Localization.Get("Good luck next time"));
        gameOverMenu.SetSurvivor(gameOverPlayerCount);
        gameOverMenu.SetKill(myGamePlayerDatas.kill);
        gameOverMenu.SetGetMoney(getMoney);
        gameOverMenu.SetDamage(myGamePlayerDatas.damage);
        gameOverMenu.SetScore((int)myGamePlayerDatas.score);
        if (!isCustomRoom)
        {
            if (PlayerInformation.UsingPet == 0)
            {
                int gameSecond = (int)gameSyncTimer.totalPassTime;
                gameSecond = gameSecond > 1500 ? 1500 : (gameSecond < 0 ? 0 : gameSecond);
                int diamond = 0;
                int petLevel = int.Parse(PlayerInformation.GetOwnPets().Split(new char[] { '/' }).GetValue(0).ToString().Split(new char[] { '|' }).GetValue(3).ToString());
                if (petLevel < 20)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 10f);
                }
                else if (petLevel < 40)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 9f);
                }
                else if (petLevel < 60)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 8f);
                }
                else if (petLevel < 80)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 7f);
                }
                else if (petLevel < 100)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 6f);
                }
                else if (petLevel == 100)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 5f);
                }
                else if (petLevel == 101)
                {
                    diamond = Mathf.FloorToInt(gameSecond / 60f / 2f);
                }
                gameOverMenu.SetDiamond(diamond);
                PlayerInformation.Diamond += Mathf.FloorToInt(diamond);
            }
        }
        gameOverMenu.OpenMenu();
    }

    //开始关闭时间
    /// <summary>
    /// <para>开始关闭时间</para>
    /// </summary>
    private void CloseUpTimeStart()
    {
        // fixedDeltaTime is scaled with timeScale so physics still steps about 50 times per real
        // second. At 0.25 each step covers 0.005 scaled seconds, which keeps slow motion smooth.
        Time.timeScale = 0.25f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }

    //取消关闭时间
    /// <summary>
    /// <para>取消关闭时间</para>
    /// </summary>
    private void CloseUpTimeCancel()
    {
        // Restores the defaults of 1 and 0.02. This also clears a pause, since timeScale is
        // overwritten.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
    }

    //计算分数
    /// <summary>
    /// <para>计算分数</para>
    /// </summary>
    /// <param name="isWin">是否胜利</param> 
    private void CalculateScore(bool isWin, bool isDisconnect = false)
    {
        // One is added to the current list size. Example: 11 in the list gives 12; against a start
        // count of 60 the placement passed to GetScoreWhenEnd is round(12/60*100) = 20.
        gameOverPlayerCount = humanList.Count + 1;
        if (!isCustomRoom)
        {
            // Daily active-value counters are updated for every non-custom match in any mode.
            if (PlayerActiveValueInformation.IsPlayingWithFriend)
            {
                PlayerActiveValueInformation.PlayWithFriendsTimes_ActiveValue += 1;
            }
            if (myGamePlayerDatas.kill >= 5 && PlayerActiveValueInformation.IsKill5EnemiesInOneGame_ActiveValue == 0)
            {
                PlayerActiveValueInformation.IsKill5EnemiesInOneGame_ActiveValue = 1;
            }
            // Survival time is clamped to 0 to 1500 seconds, the same clamp used by the diamond
            // and pet calculations.
            int gameSecond = (int)gameSyncTimer.totalPassTime;
            gameSecond = gameSecond > 1500 ? 1500 : (gameSecond < 0 ? 0 : gameSecond);
            PlayerActiveValueInformation.TodaySurvivalTime_ActiveValue += gameSecond;

            // Uses the device's local 24-hour clock; both windows include their end hours, so
            // 15:59 and 22:59 still count.
            int localHour = int.Parse(DateTime.Now.ToString("HH"));
            if (localHour >= 11 && localHour <= 15 && PlayerActiveValueInformation.IsCompleteAGameBetween11To15_ActiveValue == 0)
            {
                PlayerActiveValueInformation.IsCompleteAGameBetween11To15_ActiveValue = 1;
            }
            if (localHour >= 16 && localHour <= 22 && PlayerActiveValueInformation.IsCompleteAGameBetween16To22_ActiveValue == 0)
            {
                PlayerActiveValueInformation.IsCompleteAGameBetween16To22_ActiveValue = 1;
            }

            PlayerActiveValueInformation.TodayKills_ActiveValue += myGamePlayerDatas.kill;

            PlayerActiveValueInformation.PoisonDamagCausedByToday_ActiveValue += myGamePlayerDatas.poisonDamage;
            PlayerActiveValueInformation.BurningDamageCausedByToday_ActiveValue += myGamePlayerDatas.burningDamage;
            PlayerActiveValueInformation.CritDamageCausedByToday_ActiveValue += myGamePlayerDatas.critDamage;

            // The career totals below change only in battle royale; battlefield matches affect
            // only the daily values above.
            if (gameMode == GameMode.BattleRoyaleMode)
            {
                PlayerInformation.TotalKills = PlayerInformation.TotalKills + myGamePlayerDatas.kill;
                PlayerInformation.SetMeanSurvivalTime(gameSecond);
                PlayerInformation.TotalHeals = PlayerInformation.TotalHeals + myGamePlayerDatas.heals;
                PlayerInformation.TotalRescues = PlayerInformation.TotalRescues + myGamePlayerDatas.rescues;
                PlayerInformation.TotalDamage = PlayerInformation.TotalDamage + myGamePlayerDatas.damage;
                PlayerInformation.MostKills = myGamePlayerDatas.kill;
                PlayerInformation.TotalTimePlayed = PlayerInformation.TotalTimePlayed + gameSecond;
                // On a disconnect only the raw score is added. Otherwise the placement bonus is
                // added to the score first and takeOffScore is subtracted, cancelling the entry
                // charge from Awake.
                if (isDisconnect)
                {
                    PlayerInformation.TotalScore = PlayerInformation.TotalScore + myGamePlayerDatas.score;
                }
                else
                {
                    myGamePlayerDatas.score += PlayerInformation.GetScoreWhenEnd(Mathf.RoundToInt((float)gameOverPlayerCount / (float)gameStartPlayerCount * 100), myGamePlayerDatas.level, isWin);
                    PlayerInformation.TotalScore = PlayerInformation.TotalScore + myGamePlayerDatas.score - myGamePlayerDatas.takeOffScore;
                }

                // Awake counted a death in advance; a win where the local player never died takes
                // it back.
                if (isWin)
                {
                    if (!isDeath)
                    {
                        PlayerInformation.TotalDeath = PlayerInformation.TotalDeath - 1;
                    }

                    AddTodayBestChiJiScore();//添加今日最佳吃鸡記錄分数
                    AddTotalChiJiCount();//添加总吃鸡数、月吃鸡数
                }
            }
        }
    }

    //计算成就
    /// <summary>
    /// <para>计算成就</para>
    /// </summary>
    /// <param name="isWin">是否胜利</param> 
    private void CalculateAchievement(bool isWin)
    {
        // The first matching rule wins, so exactly one achievement is set. Example: 3 kills and
        // 350 damage misses King of survival and Berserker, which need 4 kills or 400 damage. If
        // the checks between find nothing, it lands on Sharpshooter.
        if (myGamePlayerDatas.kill >= 8 || myGamePlayerDatas.damage >= 800)
        {//快速成长：击败8人或者造成800以上伤害判定成立
            #region 成就 - 生存之王
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("King of survival");
            }
            else
            {
                gameOverMenu.SetAchievement("King of survival");
            }
            #endregion
        }
        else if (myGamePlayerDatas.kill >= 4 || myGamePlayerDatas.damage >= 400)
        {//热血小子：击败四人或者造成400以上伤害判定成立
            #region 成就 - 狂战士
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("Berserker");
            }
            else
            {
                gameOverMenu.SetAchievement("Berserker");
            }
            #endregion
        }
        else if (myGamePlayerDatas.killKing > 0)
        {//神枪手：击败百人之上玩家判定成立
            #region 成就 - 生存之王终结者
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("King Of Survival Terminator");
            }
            else
            {
                gameOverMenu.SetAchievement("King Of Survival Terminator");
            }
            #endregion
        }
        else if (myGamePlayerDatas.heals >= 500)
        {//铁人：治疗量过五百
            #region 成就 - 钢铁侠
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("Iron Boy");
            }
            else
            {
                gameOverMenu.SetAchievement("Iron Boy");
            }
            #endregion
        }
        else if (myGamePlayerDatas.killTeammate > 0)
        {//自相残杀：击败过同队友判定成立
            #region 成就 - 自相残杀
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("Teammate Killer");
            }
            else
            {
                gameOverMenu.SetAchievement("Teammate Killer");
            }
            #endregion
        }
        else if (myGamePlayerDatas.rescues >= 3)
        {//带领队伍救活三次以上队友判定成立
            #region 成就 - 军队外科医生
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("Army Surgeon");
            }
            else
            {
                gameOverMenu.SetAchievement("Army Surgeon");
            }
            #endregion
        }
        else if (myGamePlayerDatas.destroyCars >= 6)
        {//悍匪：破坏过六辆汽车判定成立
            #region 成就 - 车辆破坏者
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("Vehicle Destroyer");
            }
            else
            {
                gameOverMenu.SetAchievement("Vehicle Destroyer");
            }
            #endregion
        }
        else if (myGamePlayerDatas.kill >= 2 || myGamePlayerDatas.damage >= 300)
        {//狙击手：击败两人或者造成300以上伤害判定成立
            #region 成就 - 神枪手
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("Sharpshooter");
            }
            else
            {
                gameOverMenu.SetAchievement("Sharpshooter");
            }
            #endregion
        }
        else if (myGamePlayerDatas.kill >= 1 || myGamePlayerDatas.damage >= 200)
        {//精英：击败一人或者造成200以上伤害判定成立
            #region 成就 - 精英战士
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("Elite");
            }
            else
            {
                gameOverMenu.SetAchievement("Elite");
            }
            #endregion
        }
        else if (myGamePlayerDatas.damage < 200 && isWin)
        {
            #region 成就 - 吃鸡早餐
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("Chicken Breakfast");
            }
            else
            {
                gameOverMenu.SetAchievement("Chicken Breakfast");
            }
            #endregion
        }
        else if (myGamePlayerDatas.ownItemsCountWhenDie >= 15)
        {
            #region 成就 - 金快递员
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("Gold Courier");
            }
            else
            {
                gameOverMenu.SetAchievement("Gold Courier");
            }
            #endregion
        }
        else if (myGamePlayerDatas.ownItemsCountWhenDie >= 12)
        {
            #region 成就 - 银快递员
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("Silver Courier");
            }
            else
            {
                gameOverMenu.SetAchievement("Silver Courier");
            }
            #endregion
        }
        else if (myGamePlayerDatas.ownItemsCountWhenDie >= 9)
        {
            #region 成就 - 铜快递员
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("Bronze Courier");
            }
            else
            {
                gameOverMenu.SetAchievement("Bronze Courier");
            }
            #endregion
        }
        else if (myGamePlayerDatas.damage < 200 && !isWin)
        {
            #region 成就 - 弱不禁风
            if (gameMode == GameMode.BattlefieldMode)
            {
                gameOverMenu_BattlefieldMode.SetAchievement("Newbie");
            }
            else
            {
                gameOverMenu.SetAchievement("Newbie");
            }
            #endregion
        }
    }

    //计算宠物亲密度
    /// <summary>
    /// <para>计算宠物亲密度</para>
    /// </summary>
    /// <param name="isWin">是否胜利</param> 
    private void CalculatePetFriendly(bool isWin)
    {
        if (!isCustomRoom)
        {
            // A negative UsingPet means no pet is in use. Otherwise the active pet's entry is
            // parsed and field 3 is its friendliness.
            if (PlayerInformation.UsingPet >= 0)
            {
                string[] petAttribute = PlayerInformation.GetOwnPets().Split(new char[] { '/' }).GetValue(PlayerInformation.UsingPet).ToString().Split(new char[] { '|' });
                int friendly = int.Parse(petAttribute.GetValue(3).ToString());
                if (friendly < 100)
                {
                    int gameSecond = (int)gameSyncTimer.totalPassTime;
                    gameSecond = gameSecond > 1500 ? 1500 : (gameSecond < 0 ? 0 : gameSecond);
                    // The gain is one point per five clamped minutes plus one for a win, capped at
                    // 100. Example: 1200 s and a win give 4 + 1; starting from 98 that reaches 103
                    // and is capped to 100. Fields 0 to 2 are written back unchanged.
                    friendly += Mathf.FloorToInt(gameSecond / 60f / 5f) + (isWin ? 1 : 0);
                    friendly = friendly > 100 ? 100 : friendly;
                    PlayerInformation.SetOwnPets(
                        PlayerInformation.UsingPet,
                        petAttribute.GetValue(0).ToString(),
                        petAttribute.GetValue(1).ToString(),
                        petAttribute.GetValue(2).ToString(),
                        friendly.ToString());
                }
            }
        }
    }

    //获得胜利游戏币
    /// <summary>
    /// <para>获得胜利游戏币</para>
    /// </summary>
    public void WinAddMoney()
    {
        // Adds a flat 300 coins outside custom rooms. Nothing in the Win flow here calls it.
        if (!isCustomRoom)
        {
            PlayerInformation.Money = PlayerInformation.Money + 300;
            getMoney = getMoney + 300;
        }
    }

    //添加今日最佳吃鸡記錄分数
    /// <summary>
    /// <para>添加今日最佳吃鸡記錄分数</para>
    /// </summary>
    private void AddTodayBestChiJiScore()
    {
        // The date is stamped only when network time has synced; the daily counter is incremented
        // either way.
        if (GameTime.Instance.isSyncNetworkTime)
        {
            PlayerInformation.SetTodayDateTime(GameTime.Instance.NowTime());
        }

        PlayerInformation.TodayBestChiJiScore = PlayerInformation.TodayBestChiJiScore + 1;
    }

    //添加总吃鸡数、月吃鸡数
    /// <summary>
    /// <para>添加总吃鸡数、月吃鸡数</para>
    /// </summary>
    private void AddTotalChiJiCount()
    {
        // Total and monthly counts rise together; both are reached only through a battle royale
        // win in CalculateScore.
        PlayerInformation.TotalChiJiCount = PlayerInformation.TotalChiJiCount + 1;
        PlayerInformation.MonthChiJiCount = PlayerInformation.MonthChiJiCount + 1;
    }

    //强制离开房间
    /// <summary>
    /// <para>强制离开房间</para>
    /// </summary>
    public void ForceLeaveRoom()
    {
        // The flag tells OnLeftRoom to load the main menu directly instead of treating the exit as
        // a mid-match disconnect.
        forceLeaveRoom = true;
        if (PhotonNetwork.room != null)
        {
            PhotonNetwork.LeaveRoom();
        }
        else
        {
            SceneManager.LoadScene("MainMenu");
        }
    }

    //离开房间
    /// <summary>
    /// <para>离开房间</para>
    /// </summary>
    public void LeaveRoom()
    {
        // Without the force flag, OnLeftRoom decides what follows. Leaving during Playing outside
        // the tutorial leads into Disconnect and its result screen.
        if (PhotonNetwork.room != null)
        {
            PhotonNetwork.LeaveRoom();
        }
        else
        {
            SceneManager.LoadScene("MainMenu");
        }
    }

    //作弊

    [PunRPC]
    public void Cheat(int i)
    {
        // Passes the code to the game-over menu, then leaves the room. Because forceLeaveRoom is
        // not set, OnLeftRoom still chooses the next step from gameState.
        if (PhotonNetwork.room != null)
        {
            UnityEngine.Debug.Log("----------------作弊---------------- " + i);
            if (gameOverMenu)
            {
                gameOverMenu.Cheat(i);
            }

            PhotonNetwork.LeaveRoom();
        }
        else
        {
            SceneManager.LoadScene("MainMenu");
        }
    }

    //PhotonNetwork回调函数
    private void OnLeftRoom()
    {
        UnityEngine.Debug.Log("已经离开房间，时间：" + Time.time);

        // An ended match and a forced exit load the main menu. A waiting-room or tutorial exit
        // does the same. Leaving during Playing in other modes goes through Disconnect, and a
        // paused state takes no action.
        if (forceLeaveRoom)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else
        {
            if (gameState == GameState.End)
            {
                SceneManager.LoadScene("MainMenu");
            }
            else if (gameState == GameState.Playing || gameState == GameState.WaittingRoom)
            {
                if (gameState == GameState.WaittingRoom || gameMode == GameMode.Tutorial)
                {
                    SceneManager.LoadScene("MainMenu");//  返回首页
                }
                else
                {
                    Disconnect();
                }
            }
        }
    }

    private void OnDisconnectedFromPhoton()
    {
        UnityEngine.Debug.Log("OnDisconnectedFromPhoton 断开与Photon连接");
    }

    private void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        // A pending heartbeat was aimed at the old master, so it is cancelled and the miss count
        // cleared before a new check is scheduled 2.01 to 5.01 seconds later.
        UnityEngine.Debug.Log("OnMasterClientSwitched 主客户端发生改变，改为 " + newMasterClient.NickName + "   " + newMasterClient.ID);
        //主客户端改变之后，之前在方法“MasterServerActivityCheck”里设置下的下次调用方法“MasterServerActivityCheck”停止
        CancelInvoke("MasterServerActivityCheck");

        sendToMasterServerCount = 0;

        // A custom room that is still in its waiting room skips the heartbeat, matching Awake.
        if (gameState == GameState.WaittingRoom && isCustomRoom)//游戏准备时，如果是自定义房间就不用开启心跳检查
        {

        }
        else//其他情况下，需要开启心跳检查
        {
            Invoke("MasterServerActivityCheck", UnityEngine.Random.Range(2.01f, 5.01f));
        }
    }

    private void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        // Only the master scans for the dropped player's Human, found by photonView owner id. It
        // force-kills the first match, so every client sees that player leave through the usual
        // death path.
        if (PhotonNetwork.isMasterClient)//必须是主客户端
        {
            for (int i = 0; i < humanList.Count; i++)
            {
                if (humanList[i] != null)
                {
                    if (humanList[i].photonView.ownerId == otherPlayer.ID)
                    {
                        UnityEngine.Debug.Log("有人掉线了！！！photonView.ownerId : " + photonView.ownerId + "   photonView.isMine : " + photonView.isMine);

                        UnityEngine.Debug.Log("发送到所有客户端，玩家已死亡，我是主客户端");
                        humanList[i].ForceDie();

                        break;
                    }
                }
            }
        }
    }

    private void OnOwnershipTransfered(object[] viewAndPlayers)
    {
        // The ownership event carries the view in slot 0 and the new owner in slot 1; only the
        // view is used to find the vehicle.
        PhotonView targetPhotonView = viewAndPlayers[0] as PhotonView;
        PhotonPlayer targetPhotonPlayer = viewAndPlayers[1] as PhotonPlayer;
        // Walks backwards so that removing destroyed vehicles does not skip entries.
        for (int i = carRigidbodyIsKinematicControlList.Count - 1; i >= 0; i--)
        {
            if (carRigidbodyIsKinematicControlList[i] != null)
            {
                if (carRigidbodyIsKinematicControlList[i].photonView == targetPhotonView)
                {
                    // The new owner simulates the car: physics is enabled, it is marked as its
                    // own, and a once-a-second CheckVelocity starts unless one is already running,
                    // which prevents stacked repeats.
                    if (carRigidbodyIsKinematicControlList[i].photonView.isMine)
                    {
                        carRigidbodyIsKinematicControlList[i].myRig.isKinematic = false;
                        carRigidbodyIsKinematicControlList[i].car.IsMine = true;
                        if (!carRigidbodyIsKinematicControlList[i].IsInvoking("CheckVelocity"))
                        {
                            carRigidbodyIsKinematicControlList[i].InvokeRepeating("CheckVelocity", 1f, 1f);
                        }
                    }
                    else
                    {
                        // Every other client makes the rigidbody kinematic so it follows network
                        // updates, and stops its velocity checks.
                        carRigidbodyIsKinematicControlList[i].myRig.isKinematic = true;
                        carRigidbodyIsKinematicControlList[i].car.IsMine = false;
                        carRigidbodyIsKinematicControlList[i].CancelInvoke("CheckVelocity");
                    }
                }
            }
            else
            {
                carRigidbodyIsKinematicControlList.RemoveAt(i);
            }
        }
    }

    /////////////////////////////////////////////////////////

    private void MasterServerActivityCheck()
    {
        // Each non-master call counts a miss before sending the ping, and a reply arriving in time
        // resets the count. Example: misses 1 and 2 send pings; a third miss in a row hands the
        // master role to the next player.
        if (!PhotonNetwork.isMasterClient)
        {
            sendToMasterServerCount += 1;
            if (sendToMasterServerCount >= 3)//检查失败三次，认为主客户端已经离开游戏了
            {
                PhotonNetwork.SetMasterClient(PhotonNetwork.masterClient.GetNext());
            }
            else
            {
                photonView.RPC("AreYouOkMasterServer", PhotonTargets.MasterClient);
            }
        }
        else
        {
            // The master clears its own count so that it starts fresh if it later loses the role.
            sendToMasterServerCount = 0;
        }

        // The method reschedules itself every 2.01 to 5.01 seconds, so once started it runs until
        // it is cancelled or the component is destroyed.
        Invoke("MasterServerActivityCheck", UnityEngine.Random.Range(2.01f, 5.01f));
    }

    [PunRPC]
    private void AreYouOkMasterServer(PhotonMessageInfo info)
    {
        // Only the current master answers, and the reply goes only to the client that asked.
        if (PhotonNetwork.isMasterClient)
        {
            photonView.RPC("MasterServerIsOk", info.sender);
        }
    }

    [PunRPC]
    private void MasterServerIsOk()
    {
        // Clears the miss count on the asking client, so the next check starts again from one.
        sendToMasterServerCount = 0;
    }

    //开始复活倒计时
    public void StartRespawnCountDown(int time)
    {
        // Forwards the duration to the respawn countdown widget; RespawnFinish below has no
        // effect.
        respawnCountDownUI.StartCountDown(time);
    }

    //复活结束
    public void RespawnFinish()
    {

    }

    //开始强制跳伞倒计时
    public void StartForceJumpCountDown(int time)
    {
        forceJumpCountDownUI.StartCountDown(time);
    }

    //停止强制跳伞倒计时
    public void StopForceJumpCountDown()
    {
        // Stopping only deactivates the widget's GameObject; its own countdown state is not reset
        // here.
        forceJumpCountDownUI.gameObject.SetActive(false);
    }
}
