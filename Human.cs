/*
 * Drives one player or AI character in a Photon room. Awake finds the scene-wide managers, and
 * Initialized then sets the character up differently for the owning client, remote copies, AI and
 * each game mode. From then on it routes damage, healing, poison gas, burning, knock-down, death,
 * respawn, vehicle seats, item pickup and firing. Most changes follow one pattern: the deciding
 * client (usually the owner, sometimes the attacker or the master client) computes a value,
 * applies it, then sends an RPC so other clients apply the same number without recomputing it.
 * Health has two pools on HumanProperty, nowHp while standing and fellDownNowHp while knocked
 * down; isFellDown and dead choose which one each path touches. Timers run through
 * Invoke/InvokeRepeating by method name, and the per-frame entry points are public methods rather
 * than Unity messages, with the instance registering itself with UpdateSystem in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Derives from Photon.PunBehaviour, which supplies photonView and PunRPC dispatch. Many methods
/// here are both called directly and invoked as RPCs by name, so a method's name and parameter list
/// must keep matching every photonView.RPC call that names it.
/// </summary>
public class Human : Photon.PunBehaviour
{
    /// <summary>
    /// Assigned in the inspector rather than looked up. Initialized calls its Initialize with this
    /// Human and the ownership flag, then keeps its GameObject active only on the owning side.
    /// </summary>
    public HumanFireControlSystem humanFireControlSystem;
    [HideInInspector]
    public HumanUIs humanUIs;

    [HideInInspector]
    public HumanControl humanControl;
    [HideInInspector]
    public Backpack backpack;
    [HideInInspector]
    public HumanProperty humanProperty;
    [HideInInspector]
    public HumanStatus humanStatus;

    /// <summary>
    /// Set only by Initialized: true on the client that spawned and controls this character,
    /// whether player or AI. Some paths check photonView.isMine instead, and the two agree on the
    /// owner.
    /// </summary>
    public bool isMine;
    /// <summary>
    /// Only meaningful together with isMine. An owned AI skips the player-only setup: the HCC
    /// component, camera, voice, HUD buttons and the roof trigger flag.
    /// </summary>
    public bool isAI;
    public bool test;
    
    /// <summary>
    /// Network player ID filled by SetIDAndName. It is compared with attacker IDs to award kills,
    /// score and stats; environment deaths use "-1" as the attacker instead.
    /// </summary>
    public string id; 
    /// <summary>
    /// Starts empty and is set through SetIDAndName and FindMyTeam. Outside Capture and Battlefield
    /// modes, FindMyTeam copies teamID into armyGroupID, so the two match in those modes.
    /// </summary>
    public string teamID = string.Empty;
    public string armyGroupID = string.Empty;   
    public string playerName;
    public int vipLv;
    public int usingCharacter;
    public int usingParachute;
    public int usingPet;
    public int teammateIndex;
    public int level;

    private bool canControl = false;
    private bool isFreezeRig = false;   
    
    public Transform coreTrigger;
    public bool dead;
    public HumanAudio humanAudio;
    [HideInInspector]
    public GameManager gameManager;

    [SerializeField]
    private HumanSprayOfWaterTrigger humanSprayOfWaterTrigger;
    [SerializeField]
    private Rigidbody myRig;
    CharacterController characterController;
    [SerializeField]
    private BoxCollider myBodyTrigger;
    public GameObject bodys;
    [HideInInspector]
    public HumanActionTrigger humanActionTrigger;
    /// <summary>
    /// Seat index inside nowCar, kept so GetOffCar_Request and ForceGetOffCar can ask the car for
    /// the same seat again.
    /// </summary>
    int seatIndex;
    CarSeatAndTurret nowCarSeatAndTurret;
    /// <summary>
    /// Non-null exactly while seated. CloseBodyRenderer, CloseUI and OpenUI all do nothing while it
    /// is set, and poison gas checks skip a human in a car.
    /// </summary>
    public Car nowCar;

    [HideInInspector]
    public Transform miniMap_Sign_Player;
    
    GameTeamMatchSystem gameTeamMatchSystem;
    [HideInInspector]
    public NetworkHuman networkHuman;
    HumanPhotonVoice humanPhotonVoice;
    [HideInInspector]
    public CreateManager createManager;
    [HideInInspector]
    public GameCamera gameCamera;
    [HideInInspector]
    public BroadcastSystem broadcastSystem;
    [HideInInspector]
    public HumanPlayerControl humanPlayerControl;
    [SerializeField]
    private GameObject parachuteInstantiatePoint;
        
    private TeammateManager teammateManager;

    [HideInInspector]
    public HumanAnimation humanAnimation;
    private PoisonGas poisonGas;
    /// <summary>
    /// Edge flag, so EnterPoisonGas and ExitPoisonGas act only on a change: the warning shows once
    /// and the damage timer is started or cancelled once.
    /// </summary>
    private bool isEnterPoisionGas;
    /// <summary>
    /// Proxy object obtained from SycManager and parented under this human. In Tutorial and default
    /// modes Die unparents it so it outlives the destroyed human.
    /// </summary>
    private SycObj mySycObj;
    
    /// <summary>
    /// Refreshed by CheckVisible for AI and remote humans. It gates the floating damage and heal
    /// numbers and the per-frame grounded check; the local player's copy stays true.
    /// </summary>
    bool visible;
    /// <summary>
    /// Timestamp used by UnityFixedUpdate to limit remote humans' run/idle animation calls to one
    /// every 0.1 seconds.
    /// </summary>
    float time;

    private GameAnomalyStatisticsSystem gameAnomalyStatisticsSystem;

    /// <summary>
    /// Together with lastBeHitTime, these record the most recent hit. When the character later
    /// bleeds out, is force-killed or is knocked down, a hit within the last 70 seconds credits
    /// this attacker and cause; an older one gives the death to "-1".
    /// </summary>
    private string lastAttackerID;
    private DeathCauses lastDeathCauses;

    public bool isForceHpUI = false;

    public HumanEffect humanEffect;

    private PlayerBattleDataSystem playerBattleDataSystem;  

    private ScoreBroadcastSystem scoreBroadcastSystem;

    private ArmyGroupManager armyGroupManager;

    private ForceKillsSystem forceKillsSystem;

    private float lastBeHitTime = 0.0f;
    private int lastBeHitAttackEffect = 0;

    /// <summary>
    /// Switches every damage path from nowHp to fellDownNowHp. Set by FellDown and cleared by
    /// BeRescued, Respawn and RPCRespawn.
    /// </summary>
    public bool isFellDown = false;
    /// <summary>
    /// Countdown and per-tick percentage for the RepeatHeal series, which RepeatHeal2 consumes one
    /// tick per second.
    /// </summary>
    int leftRepeatCount;
    int repeatHealValue; 

    /// <summary>
    /// Cached render and UI states, so repeated close/open calls do not walk every renderer or
    /// toggle the HUD again.
    /// </summary>
    public bool isShowBody;
    public bool isShowUI;

    /// <summary>
    /// Scratch vectors for UnityFixedUpdate's horizontal movement test, with lastPosition as the
    /// previous fixed step's position.
    /// </summary>
    Vector3 tempPosition1;
    Vector3 tempposition2;

    float distanceSqr;
    Vector3 lastPosition;
    
    /// <summary>
    /// Position snapshot taken in UnityLateUpdate; GetVelocityAndDirection measures movement since
    /// this snapshot.
    /// </summary>
    Vector3 anticipationPosition;   

    /// <summary>
    /// onPlane blocks OpenBodyRenderer while riding the plane or helicopter. isParachuting makes
    /// UnityFixedUpdate scale the body and open the parachute.
    /// </summary>
    public bool onPlane;
    public bool isParachuting;

    /// <summary>
    /// Chooses which client computes incoming damage. When true, only the victim's owner applies
    /// BeHit and poison gas. When false, the attacker's client applies BeHit and the master client
    /// runs poison gas for remote humans. It is synced through SetSelfJudgmentDamage.
    /// </summary>
    public bool selfJudgmentDamage;
    /// <summary>
    /// Wires references before Initialized runs. Several managers are fetched only in certain
    /// states or modes and stay null otherwise, so code that uses them is guarded by the same mode
    /// checks. The test flag skips every scene lookup.
    /// </summary>
    void Awake()
    {
        // These two are fetched even in test mode, because later health and status code reads them
        // unconditionally.
        humanProperty = GetComponent<HumanProperty>();
        humanStatus = GetComponent<HumanStatus>();

        if (!test)
        {
            createManager = GameObject.FindWithTag("CreateManager").GetComponent<CreateManager>();
            // In the waiting room only the team-match system is needed. In Capture and Battlefield
            // modes the army-group and force-kill systems are fetched as well, and later code uses
            // them only in those modes.
            if (GameManager.gameState == GameState.WaittingRoom)
            {
                gameTeamMatchSystem = GameObject.FindWithTag("GameTeamMatchSystem").GetComponent<GameTeamMatchSystem>();
            }
            else if (GameManager.gameMode == GameMode.CaptureMode || GameManager.gameMode == GameMode.BattlefieldMode)
            {
                gameTeamMatchSystem = GameObject.FindWithTag("GameTeamMatchSystem").GetComponent<GameTeamMatchSystem>();
                armyGroupManager = GameObject.FindWithTag("ArmyGroupManager").GetComponent<ArmyGroupManager>();
                forceKillsSystem = GameObject.FindWithTag("ForceKillsSystem").GetComponent<ForceKillsSystem>();
            } 
            gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();    
            humanControl = GetComponent<HumanControl>();            
            backpack = GetComponent<Backpack>();
            humanAudio = GetComponent<HumanAudio>();
            
            characterController = GetComponent<CharacterController>();
            networkHuman = GetComponent<NetworkHuman>();            
            gameCamera = GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>();           
            broadcastSystem = GameObject.FindWithTag("BroadcastSystem").GetComponent<BroadcastSystem>(); 

            // Registers this human so the externally driven UnityUpdate, UnityFixedUpdate and
            // UnityLateUpdate entry points can be called for it.
            GameObject.FindWithTag("UpdateSystem").GetComponent<UpdateSystem>().LoginHuman(this);

            if (GameManager.gameState == GameState.Playing)
            {
                gameAnomalyStatisticsSystem = GameObject.FindWithTag("GameAnomalyStatisticsSystem").GetComponent<GameAnomalyStatisticsSystem>();
                teammateManager = GameObject.FindWithTag("TeammateManager").GetComponent<TeammateManager>();
            }

            if (GameManager.gameMode == GameMode.BattlefieldMode)
            {
                playerBattleDataSystem = GameObject.FindWithTag("PlayerBattleDataSystem").GetComponent<PlayerBattleDataSystem>();
                scoreBroadcastSystem = GameObject.FindWithTag("ScoreBroadcastSystem").GetComponent<ScoreBroadcastSystem>();
            }
                        
            // A remote copy initializes itself at once as not-mine and not-AI. The owning client's
            // instance waits for an outside Initialized(true, isAI) call, which is the only way
            // isMine becomes true.
            if (photonView.isMine == false)
            {   
                Initialized(false,false);
            }
        }
    }
    
    /// <summary>
    /// Sets the character up once per client, branching on owner versus remote, player versus AI,
    /// game state and mode. Order matters: individuality is instantiated before the HP UI and
    /// SycObj exist, SetIDAndName needs humanUIs, and the default backpack is created before the
    /// Battlefield loadout replaces parts of it.
    /// </summary>
    public void Initialized(bool _isMine,bool _isAI)
    {               
        isMine = _isMine;
        isAI = _isAI;
                
        if (isMine)
        {
            if (isAI==false)
            {
                // Only the local player gets HCC. The pet friendliness value is read from
                // PlayerInformation.GetOwnPets(): the entry at index usingPet after splitting on
                // '/', then the fourth field after splitting that entry on '|'.
                gameObject.AddComponent<HCC>();
                InitializedHumanIndividuality(PlayerInformation.UsingCharacter,
                    PlayerInformation.UsingParachute,
                    PlayerInformation.UsingPet, 
                    int.Parse(PlayerInformation.GetOwnPets().Split('/')[usingPet].Split('|')[3]));
            }
            else
            {
                // AI uses character 0, parachute 0, pet -1 and friendliness 0. A pet of -1 fails
                // the usingPet >= 0 check in InitializedHumanIndividuality, so no pet bonus is
                // read.
                InitializedHumanIndividuality(0, 0, -1, 0);
            }
        }

        humanFireControlSystem.Initialize(this, isMine, false, 30);

        humanUIs = GetComponent<HumanUIs>();
        // Health bars use the ratio 1 / maxHp * nowHp with both values cast to int. For example,
        // maxHp 120 and nowHp 90 give 0.75.
        humanUIs.InstantiateHpUI(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);
        
        isShowBody = true;

        visible = true;

        // The SycObj starts at the human's position and is parented to it, so it follows until Die
        // detaches it.
        mySycObj = GameObject.FindWithTag("SycManager").GetComponent<SycManager>().Login(this);
        mySycObj.transform.position = transform.position;
        mySycObj.transform.parent = transform;

        // Every human gets a HumanRoofTrigger, but only the local non-AI player's is initialized
        // with true.
        if (isMine)
        {
            if (isAI)
            {
                gameObject.AddComponent<HumanRoofTrigger>().Initialized(false);
            }
            else
            {
                gameObject.AddComponent<HumanRoofTrigger>().Initialized(true);
            }
        }
        else
        {
            gameObject.AddComponent<HumanRoofTrigger>().Initialized(false);
        }

        isShowUI = true;

        // Owner AI and remote humans both start the CheckVisible polling loop. The local player
        // never does, so its visible flag stays at the true set above.
        if (isMine)
        {
            if (isAI)
            {
                gameObject.name = "AIHuman";
                humanActionTrigger.gameObject.SetActive(false);
                CheckVisible();

            }
            else
            {
                gameObject.name = "MyHuman";
                if (gameTeamMatchSystem)
                {
                    gameTeamMatchSystem.myHuman = this;
                }

                // In Playing, the local player outside Capture/Battlefield creates its own team
                // info when it has no team ID, gets a minimap sign (except in Tutorial) and is
                // registered with the BackgroundManager.
                if (GameManager.gameState == GameState.Playing)
                {
                    if (GameManager.gameMode != GameMode.CaptureMode && GameManager.gameMode != GameMode.BattlefieldMode)
                    {
                        if (string.IsNullOrEmpty(PlayerInformation.MyTeamID))
                        {
                            TeamInfosManager.MyTeamInfo_Create();
                        }
                    }

                    if (GameManager.gameMode != GameMode.Tutorial)
                    {
                        miniMap_Sign_Player = GameObject.FindWithTag("MiniMapSystem").GetComponent<MiniMapSystem>().GetPlayerSign(this).transform;
                    }

                    GameObject.FindWithTag("BackgroundManager").GetComponent<BackgroundManager>().LoginMyHuman(this);
                    // CheckHeight runs each second only for the local player during a match, so
                    // falling below the map is detected by its owner only.
                    InvokeRepeating("CheckHeight", 1, 1);
                }

                // SetIDAndName broadcasts buffered to the others and then calls FindMyTeam, which
                // needs humanPlayerControl and humanPhotonVoice to be null-safe at this point.
                SetIDAndName(PlayerInformation.GetPlayerNetworkID(), PlayerInformation.MyTeamID, PlayerInformation.MyArmyGroupID, PlayerInformation.MyName, PlayerInformation.Level, PlayerInformation.VipLv);

                humanPlayerControl = gameObject.AddComponent<HumanPlayerControl>();
                humanPlayerControl.Initialized(isMine);

                gameCamera.SetTarget(transform);
                gameObject.AddComponent<RoofCheck>();

                // The voice object is created with PhotonNetwork.Instantiate, so it exists on
                // every client; Die destroys it in the modes where the human goes away.
                humanPhotonVoice = PhotonNetwork.Instantiate("HumanPhotonVoice", Vector3.zero, Quaternion.identity, 0).GetComponent<HumanPhotonVoice>();
                humanPhotonVoice.Initialized(this);

                humanActionTrigger.gameObject.SetActive(true);
            }
            humanFireControlSystem.gameObject.SetActive(true);
        }
        else
        {
            // A remote copy never drives its CharacterController. The fire-control and
            // action-trigger objects are disabled too, because the owner's RPCs move and fire it
            // instead.
            characterController.enabled = false;
            humanFireControlSystem.gameObject.SetActive(false);
            humanActionTrigger.gameObject.SetActive(false);            
            CheckVisible();
        }
        
        // In Battle Royale every human starts attached to the airplane with its body hidden;
        // Parachuting later detaches it and shows the body.
        if (GameManager.gameState == GameState.Playing && GameManager.gameMode == GameMode.BattleRoyaleMode)
        {
            GetOnPlane();
            CloseBodyRenderer();
        }

        // Only Battle Royale and Battlefield have a gas zone. The check runs each second on every
        // client, and CheckIsEnterPoisonGas itself decides which client acts.
        if (GameManager.gameState == GameState.Playing)
        {
            if (GameManager.gameMode == GameMode.BattleRoyaleMode || GameManager.gameMode == GameMode.BattlefieldMode)
            {
                InvokeRepeating("CheckIsEnterPoisonGas", 1, 1);
                poisonGas = GameObject.FindWithTag("PoisonGas").GetComponent<PoisonGas>();
            }
        }

        if (isMine)
        {
            // Starting backpack: slot 0 is an infinite Pistol with a count of 99, and slots 1 to 3
            // are None. RandomGet3Weapons later relies on exactly this shape, a Pistol at 0 and
            // None elsewhere.
            GameBackpackItemInfo[] itemArray = new GameBackpackItemInfo[4];
            itemArray[0].gameItemName = GameItemName.Pistol;
            itemArray[0].isInfinite = true;
            itemArray[0].itemCountOrAmmo = 99;
            itemArray[1].gameItemName = GameItemName.None;
            itemArray[2].gameItemName = GameItemName.None;
            itemArray[3].gameItemName = GameItemName.None;
            GetComponent<Backpack>().Initialized(itemArray);

            // Battlefield owners, player or AI, start with random equipment and weapons, refilled
            // ammo and at least two of each healing item.
            if (GameManager.gameMode == GameMode.BattlefieldMode)
            {
                RandomGet3Equipments();
                RandomGet3Weapons();
                WeaponsSupply();
                MedicineSupply();                
            }
        }
        else
        {
            // In Capture and Battlefield, Die is sent to All without buffering, so a client that
            // joins late would not learn about past deaths or damage. The remote copy therefore
            // asks the owner for its current position, equipment and HP.
            if (GameManager.gameMode == GameMode.CaptureMode || GameManager.gameMode == GameMode.BattlefieldMode)
            {
                photonView.RPC("SyncHumanData_Request", photonView.owner);
            }
        }
    }

    /// <summary>
    /// Runs on the owner. It packs equipment slots as GameItemName integers joined by '|', with
    /// empty slots left blank. For example, slots [5, null, 7] give "5||7", whose split keeps three
    /// entries so slot indices line up. The reply goes only to the requesting client.
    /// </summary>
    [PunRPC]
    void SyncHumanData_Request(PhotonMessageInfo info)
    {     
        string equipmentsData = string.Empty;
        for (int i = 0; i < backpack.equipments.Length; i++)
        {
            if (backpack.equipments[i] != null)
            {               
                equipmentsData += (int)backpack.equipments[i].gameItemName;
            }            
            if (i != backpack.equipments.Length - 1)
            {             
                equipmentsData += "|";
            }            
        }        
        photonView.RPC("SyncHumanData_Reply", info.sender, transform.position,equipmentsData, (int)humanProperty.nowHp, (int)humanProperty.fellDownNowHp, dead, isFellDown);
    }

    /// <summary>
    /// Applies the owner's snapshot on the requesting client. Blank entries and items the depot
    /// cannot find are skipped, but the loop index stays the slot index, so equipment lands in its
    /// original slot.
    /// </summary>
    [PunRPC]
    void SyncHumanData_Reply(Vector3 position,  string _equipmentsData , int _nowHp , int _fellDownNowHp, bool _dead , bool _isFellDown)
    {
        transform.position = position;
        mySycObj.Sync_Human(transform.position);
        WeaponsAndItemsDepot weaponsAndItemsDepot = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>();

        string[] equipmentsArray = _equipmentsData.Split('|');
        for (int i = 0; i < equipmentsArray.Length; i++)
        {
            if (equipmentsArray[i] == string.Empty)
            {
                continue;
            }

            if (weaponsAndItemsDepot.FindEquipment((GameItemName)int.Parse(equipmentsArray[i])) == null)
            {
                continue;
            }
            backpack.GetEquipment(i, weaponsAndItemsDepot.FindEquipment((GameItemName)int.Parse(equipmentsArray[i])));
        }

        humanProperty.nowHp = _nowHp;
        humanProperty.fellDownNowHp = _fellDownNowHp;

        // The bar shows the knocked-down pool when knocked. Standing health is still copied above,
        // so a later rescue or respawn starts from accurate numbers.
        if (_isFellDown)
        {
            isFellDown = true;
            humanUIs.hpUI.OrangeColor();
            humanUIs.SetHpPercent(1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp);
        }
        else
        {
            humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);
        }

        // A dead human in Capture/Battlefield stays in the scene for respawn, so the late joiner
        // hides it the same way Die's non-disconnect branch does.
        if (_dead)
        {
            dead = true;
            switch (GameManager.gameMode)
            {
                case GameMode.CaptureMode: 
                case GameMode.BattlefieldMode:
                    humanControl.Dead();
                    humanFireControlSystem.Dead();
                    CloseBodyRenderer();
                    CloseUI();
                    break;
            }
        }
    }

    /// <summary>
    /// RPC调用给其他玩家，使其他玩家实例化相应个性。
    /// 获取宠物属性，给玩家添加属性。   
    /// 实例化伞
    /// </summary>
    [PunRPC]
    void InitializedHumanIndividuality(int _usingCharacter,int _usingParachute,int _usingPet,int _usingPetFriendly)
    {
        // Runs on the owner from Initialized, then on every other client through the buffered RPC
        // at the end. The isMine guard on that RPC keeps remote copies from re-broadcasting. Each
        // client instantiates the character model and pet and applies the same bonuses itself.
        usingCharacter = _usingCharacter;
        usingParachute = _usingParachute;
        usingPet = _usingPet;
        HumanIndividuality humanIndividuality = GetComponent<HumanIndividuality>();
        humanIndividuality.InstantiateCharacter(usingCharacter, bodys.transform);

        humanIndividuality.InstantiatePet(usingPet, transform, this);
        // The owner re-reads friendliness from PlayerInformation, and that value is what gets
        // broadcast. Remote copies use the value they received.
        int usingPetFriendly = _usingPetFriendly;
        if (isMine && usingPet >= 0)
        {
            usingPetFriendly = int.Parse(PlayerInformation.GetOwnPets().Split('/')[usingPet].Split('|')[3]);
        }

        // Pet 1 adds a bonus, passed as the ninth AddProperty argument, that rises by friendliness
        // tier: below 20 gives 1, below 40 gives 1.5, below 60 gives 2, below 80 gives 2.5, below
        // 100 gives 3, exactly 100 gives 3.5 and exactly 101 gives 6. Any value above 101 adds
        // nothing. For example, friendliness 45 fails the first two tests and gets 2.
        if (usingPet == 1)
        {
            if (usingPetFriendly < 20)
            {
                humanProperty.AddProperty(0, 0, 0, 0, 0, 0, 0, 0, 1f, 0);
            }
            else if (usingPetFriendly < 40)
            {
                humanProperty.AddProperty(0, 0, 0, 0, 0, 0, 0, 0, 1.5f, 0);
            }
            else if (usingPetFriendly < 60)
            {
                humanProperty.AddProperty(0, 0, 0, 0, 0, 0, 0, 0, 2f, 0);
            }
            else if (usingPetFriendly < 80)
            {
                humanProperty.AddProperty(0, 0, 0, 0, 0, 0, 0, 0, 2.5f, 0);
            }
            else if (usingPetFriendly < 100)
            {
                humanProperty.AddProperty(0, 0, 0, 0, 0, 0, 0, 0, 3f, 0);
            }
            else if (usingPetFriendly == 100)
            {
                humanProperty.AddProperty(0, 0, 0, 0, 0, 0, 0, 0, 3.5f, 0);
            }
            else if (usingPetFriendly == 101)
            {
                humanProperty.AddProperty(0, 0, 0, 0, 0, 0, 0, 0, 6f, 0);
            }
        }

        // Character 15 gets extra move speed of 3 through HumanProperty.
        if (usingCharacter == 15)
        {
            humanProperty.AddMoveSpeedExtra(3);
        }

        // Parachutes exist only during a Battle Royale or Battlefield match. Parachute 2 needs a
        // much larger CharacterController: center y -0.14, radius 2.6, height 8.55. Ground and
        // Ground_Apollo restore it to 0.85, 0.5 and 1.7.
        if (GameManager.gameState == GameState.Playing && (GameManager.gameMode == GameMode.BattleRoyaleMode || GameManager.gameMode == GameMode.BattlefieldMode))
        {
            humanIndividuality.InstantiateParachute(usingParachute, parachuteInstantiatePoint.transform);
            if (usingParachute == 2)
            {
                characterController.center = new Vector3(0, -0.14f, 0);
                characterController.radius = 2.6f;
                characterController.height = 8.55f;
            }
        }

        // HumanIndividuality is kept only for Battlefield with parachute 2, because Respawn and
        // RPCRespawn call it again to rebuild that parachute. In every other case it is removed
        // once its one-time work is done.
        if (GameManager.gameMode == GameMode.BattlefieldMode && usingParachute == 2)
        {
        }
        else
        {
            Destroy(humanIndividuality);
        }

        if (isMine)
        {
            photonView.RPC("InitializedHumanIndividuality", PhotonTargets.OthersBuffered, usingCharacter, usingParachute,usingPet, usingPetFriendly);
        }
    }

    /// <summary>
    /// Self-rescheduling visibility poll, every 0.1 s while visible and every 1 s while not.
    /// Objects that are off-screen are sampled less often, and the first visible check can be up to
    /// a second late.
    /// </summary>
    void CheckVisible()
    {
        visible = GameCommonlyMethod.CheckVisible(transform);
        if (visible)
        {
            Invoke("CheckVisible", 0.1f);
        }
        else
        {
            Invoke("CheckVisible", 1);
        }
    }

    [PunRPC]
    public void SetIDAndName(string _id, string _teamID, string _armyGroupID, string _playerName, int _level, int _vipLv)
    {        
        // Runs on the owner and, through the buffered RPC below, on every client. Each copy
        // updates the name, rank and VIP labels, joins the army-group and battle-data registries
        // in the matching modes, and finally registers with GameManager.
        id = _id;
        teamID = _teamID;
        armyGroupID = _armyGroupID;
        playerName = _playerName;
        vipLv = _vipLv;
        level = _level;

        humanUIs.SetName(playerName);
        humanUIs.ShowName();
        humanUIs.SetRank(level);
        humanUIs.SetVIP(vipLv);

        // armyGroupManager exists only in Capture/Battlefield (see Awake), which is why the mode
        // check wraps this Login.
        if(armyGroupID != null && armyGroupID != string.Empty)
        {
            if(GameManager.gameMode == GameMode.CaptureMode || GameManager.gameMode == GameMode.BattlefieldMode)
            {
                armyGroupManager.Login(this);
            }
        }

        if (GameManager.gameMode == GameMode.BattlefieldMode)
        {
            playerBattleDataSystem.Login(this);
        }

        // Only the owner broadcasts and starts the team lookup. A remote copy of a non-AI human on
        // the local player's team is remembered in PlayerInformation.LastTeammate as "id|name"
        // during a match.
        if (isMine)
        {
            photonView.RPC("SetIDAndName", PhotonTargets.OthersBuffered, id, teamID, armyGroupID, playerName, level, vipLv);
            
            FindMyTeam(teamID, armyGroupID); 
        }
        else
        {           

            if (!isAI)
            {
                if (GameManager.gameState == GameState.Playing)
                {
                    if (teamID == PlayerInformation.MyTeamID)
                    {
                        PlayerInformation.LastTeammate = (id + "|" + playerName);
                    }
                }
            }                         
        }

        gameManager.LoginHuman(this);
    }

    /// <summary>
    /// Returns the seated car's id, or -1 on foot.
    /// </summary>
    public int GetCarID()
    {        
        if (nowCar)
        {
            return nowCar.id;
        }
        return -1;
    }

    [PunRPC]
    public void FindMyTeam(string _teamID, string _armyGroupID)
    {
        // The owner adopts a non-empty team, applies team voice, teammate registration and minimap
        // colour, then broadcasts buffered. Remote copies take the same IDs and then work out how
        // they relate to the local player through FindMyTeam_Delay.
        if (isMine)
        {            
            if (_teamID != string.Empty)
            {

                // Capture and Battlefield keep a separate army group. Other modes treat the team
                // itself as the army group and store it in PlayerInformation, which
                // FindMyTeam_Delay on other humans compares against.
                if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                {
                    teamID = _teamID;
                    armyGroupID = _armyGroupID;
                }
                else
                {
                    teamID = _teamID;
                    armyGroupID = teamID;
                    PlayerInformation.MyArmyGroupID = armyGroupID;
                }

                if (humanPhotonVoice != null)
                {
                    humanPhotonVoice.SetTeamVoice();
                }

                if (GameManager.gameState == GameState.Playing)
                {
                    teammateManager.Login(this);

                    if (miniMap_Sign_Player)
                    {
                        miniMap_Sign_Player.GetComponent<MiniMap_Sign>().SetColor(new Color(1, 1, 1));
                    }
                }                

                if (GameManager.gameMode == GameMode.BattlefieldMode)
                {
                    playerBattleDataSystem.Login(this);
                }
                photonView.RPC("FindMyTeam", PhotonTargets.OthersBuffered, teamID, armyGroupID);
            }
            else
            {
                // 没有队伍, Leave了队伍
            }
        }
        else
        {
            if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
            {
                teamID = _teamID;
                armyGroupID = _armyGroupID;
            }
            else
            {
                teamID = _teamID;
                armyGroupID = teamID;                
            }

            // The local player's own team may not be known yet when a remote human's RPC arrives.
            // In that case the classification is retried every second. CancelInvoke first stops a
            // second FindMyTeam call from stacking another repeating timer.
            if (PlayerInformation.MyArmyGroupID == string.Empty || PlayerInformation.MyTeamID == string.Empty)
            {
                CancelInvoke("FindMyTeam_Delay");
                InvokeRepeating("FindMyTeam_Delay", 1, 1);
            }
            else
            {
                FindMyTeam_Delay();
            }

            if (GameManager.gameMode == GameMode.BattlefieldMode)
            {
                playerBattleDataSystem.Login(this);
            }
        }
    }

    void FindMyTeam_Delay()
    {
        // Returns early, leaving any repeating invoke running, until the local player's army group
        // and team are both known; then it stops the retry and classifies this human. Same army
        // group and team gives a blue bar and teammate sign; same army group only gives deep blue
        // and the army-group sign; otherwise a red bar and no sign. The old sign is destroyed
        // before any replacement so at most one exists.
        if (PlayerInformation.MyArmyGroupID == string.Empty || PlayerInformation.MyTeamID == string.Empty)
        {
            return;
        }
        CancelInvoke("FindMyTeam_Delay");

        if (armyGroupID == PlayerInformation.MyArmyGroupID)
        {
            if (teamID == PlayerInformation.MyTeamID)
            {
                if (humanUIs)
                {
                    humanUIs.hpUI.BlueColor();
                }

                if (miniMap_Sign_Player)
                {
                    Destroy(miniMap_Sign_Player.gameObject);
                }

                if (GameManager.gameState == GameState.Playing)
                {
                    miniMap_Sign_Player = GameObject.FindWithTag("MiniMapSystem").GetComponent<MiniMapSystem>().GetTeammateSign(this).transform;
                }
                
                if (GameManager.gameState == GameState.Playing)
                {
                    teammateManager.Login(this);

                    // If this human's ID is in the local team list, the new minimap sign takes the
                    // teammate's assigned colour from TeammateManager.
                    string[] myTeamInfoIDArray = TeamInfosManager.myTeamInfo.PlayerIDListToString();
                    for (int i = 0; i < myTeamInfoIDArray.Length; i++)
                    {
                        if (myTeamInfoIDArray[i] == id)
                        {
                            miniMap_Sign_Player.GetComponent<MiniMap_Sign>().SetColor(teammateManager.FindHumanIdNameColorByID(id).signColor);
                        }
                    }
                }                    
            }
            else
            {
                if (humanUIs)
                {
                    humanUIs.hpUI.DeepBlueColor();
                }

                if (miniMap_Sign_Player)
                {
                    Destroy(miniMap_Sign_Player.gameObject);
                }

                if (GameManager.gameState == GameState.Playing)
                {
                    miniMap_Sign_Player = GameObject.FindWithTag("MiniMapSystem").GetComponent<MiniMapSystem>().GetMyArmyGroupSign(this).transform;
                }                
                
            }
        }
        else
        {
            if (humanUIs)
            {
                humanUIs.hpUI.RedColor();
            }

            if (miniMap_Sign_Player)
            {
                Destroy(miniMap_Sign_Player.gameObject);
            }
        }       
    }

    /// <summary>
    /// Entry point for weapon hits. Exactly one client computes the damage: with selfJudgmentDamage
    /// the victim's owner does, otherwise the client whose player ID equals attackerID does and all
    /// others return. That client applies it and broadcasts the final number through RPCHit. The
    /// four branches repeat the same steps for the standing and knocked-down pools.
    /// </summary>
    public void BeHit(int damage,string attackerID,DeathCauses deathCauses,bool isCrit,int poison, int slowDownPercent,int attackEffect ,Vector3 direction)
    {        
        if (!dead)
        {
            if (selfJudgmentDamage)
            {
                if (photonView.isMine)
                {
                    if (isFellDown == false)
                    {
                        // Every hit records time, attacker, cause and effect first, so a later
                        // knock-down, bleed-out or forced death within 70 s credits this attacker.
                        lastBeHitTime = Time.time;
                        this.lastAttackerID = attackerID;
                        this.lastDeathCauses = deathCauses;
                        this.lastBeHitAttackEffect = attackEffect;
                        if (humanAudio != null)
                        {
                            humanAudio.PlayBeHit();
                        }

                        // Character 14 takes 1 less damage. Attack effect 2 adds 1 unless the
                        // character is 1, 9, 10 or 15.
                        if (usingCharacter == 14)
                        {
                            damage -= 1;
                        }

                        if (attackEffect == 2)
                        {
                            if (usingCharacter != 1 && usingCharacter != 9 && usingCharacter != 10 && usingCharacter != 15)
                            {
                                damage += 1;
                            }
                        }
                               
                        // Defense removes a truncated percentage, and the result is floored at 1.
                        // For example, damage 20 with defensePercent 25 gives 20 - (int)5.0 = 15;
                        // damage 7 with 30% gives 7 - (int)2.1 = 5; damage 1 with 90% gives 1 - 0
                        // = 1.
                        damage = damage - (int)(damage * (int)humanProperty.defensePercent * 0.01f);

                        if(damage < 1)
                        {
                            damage = 1;
                        }

                        humanProperty.nowHp -= damage;
                        if (humanProperty.nowHp < 0)
                        {
                            humanProperty.nowHp = 0;
                        }

                        humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);


                        // Floating numbers spawn 1 unit above the human at a random horizontal
                        // offset within a unit circle, so repeated hits do not stack on one spot.
                        Vector2 randVector = Random.insideUnitCircle;
                        if (isCrit == false)
                        {
                            GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Damage(damage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y), direction);
                        }
                        else
                        {
                            GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().CritDamage(damage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y), direction);
                        }

                        if (poison != 0)
                        {
                            humanStatus.Poison(poison, attackerID, lastBeHitAttackEffect );
                        }

                        if (slowDownPercent != 0)
                        {
                            humanStatus.Ice(slowDownPercent);
                        }

                        if (GameManager.gameMode == GameMode.BattlefieldMode)
                        {
                            playerBattleDataSystem.SetPlayerScore(attackerID, damage);
                            if (attackerID == PlayerInformation.GetPlayerNetworkID())
                            {
                                scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.DamageEnemy, damage);
                            }
                        }
             
                        // Remote clients receive the already-modified damage and subtract it
                        // directly, so character and defense modifiers are applied only once.
                        photonView.RPC("RPCHit", PhotonTargets.Others, damage, attackerID, isCrit,poison, slowDownPercent, isFellDown, (int)deathCauses, attackEffect, direction);

                        // Reaching 0 standing HP in a match knocks the character down locally and
                        // on the others through separate calls; RPCHit itself never triggers a
                        // knock-down.
                        if (GameManager.gameState == GameState.Playing)
                        {
                            if (humanProperty.nowHp == 0)
                            {
                                FellDown();
                                photonView.RPC("FellDown", PhotonTargets.Others);
                            }
                        }
                    }
                    else
                    {
                        lastBeHitTime = Time.time;
                        this.lastAttackerID = attackerID;
                        this.lastDeathCauses = deathCauses;
                        this.lastBeHitAttackEffect = attackEffect;
                        if (humanAudio != null)
                        {
                            humanAudio.PlayBeHit();
                        }

                        // While knocked down a hit always deals a flat 6 before character
                        // modifiers, ignoring incoming damage, defense and crit. For example,
                        // character 14 hit with effect 2 takes 6 - 1 + 1 = 6, because 14 is not in
                        // the exception list.
                        damage = 6;
                        //特征2 攻击力减少
                        if (usingCharacter == 14)
                        {
                            damage -= 1;
                        }

                        //特征2 攻击力增加
                        if (attackEffect == 2)
                        {
                            if (usingCharacter != 1 && usingCharacter != 9 && usingCharacter != 10 && usingCharacter != 15)
                            {
                                damage += 1;
                            }
                        }

                        humanProperty.fellDownNowHp -= damage;
                        if (humanProperty.fellDownNowHp < 0)
                        {
                            humanProperty.fellDownNowHp = 0;
                        }
                        humanUIs.SetHpPercent(1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp);
                        Vector2 randVector = Random.insideUnitCircle;                        
                        GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Damage(damage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y), direction);

                        if (slowDownPercent != 0)
                        {
                            humanStatus.Ice(slowDownPercent);
                        }

                        if (GameManager.gameMode == GameMode.BattlefieldMode)
                        {
                            playerBattleDataSystem.SetPlayerScore(attackerID, damage);
                            if (attackerID == PlayerInformation.GetPlayerNetworkID())
                            {
                                scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.DamageEnemy, damage);
                            }
                        }

                        photonView.RPC("RPCHit", PhotonTargets.Others, 6, attackerID, isCrit,poison, slowDownPercent, isFellDown, (int)deathCauses, attackEffect, direction);

                        if (GameManager.gameState == GameState.Playing)
                        {

                            // In Capture and Battlefield, Die goes to All without buffering,
                            // because those modes respawn the character and a buffered Die would
                            // be replayed to late joiners; Initialized's sync request covers them
                            // instead. Other modes buffer Die so late joiners see the death.
                            if (humanProperty.fellDownNowHp == 0)
                            {
                                if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                                {
                                    photonView.RPC("Die", PhotonTargets.All, attackerID,(int)deathCauses, attackEffect, false);
                                }
                                else
                                {
                                    photonView.RPC("Die", PhotonTargets.AllBuffered, attackerID,(int)deathCauses, attackEffect, false);
                                }                                
                            }
                        }
                    }
                }
            }
            else
            {
                // Without self-judgment, only the attacker's own client computes the hit. Every
                // other client, including the victim's owner, waits for RPCHit.
                if (attackerID != PlayerInformation.GetPlayerNetworkID())
                {
                    return;
                }
                if (isFellDown == false)
                {
                    lastBeHitTime = Time.time;
                    this.lastAttackerID = attackerID;
                    this.lastDeathCauses = deathCauses;
                    this.lastBeHitAttackEffect = attackEffect;
                    if (humanAudio != null)
                    {
                        humanAudio.PlayBeHit();
                    }

                    if (usingCharacter == 14)
                    {
                        damage -= 1;
                    }

                    if (attackEffect == 2)
                    {
                        if (usingCharacter != 1 && usingCharacter != 9 && usingCharacter != 10 && usingCharacter != 15)
                        {
                            damage += 1;
                        }
                    }

                    damage = damage - (int)(damage * (int)humanProperty.defensePercent * 0.01f);
                    if (damage < 1)
                    {
                        damage = 1;
                    }

                    humanProperty.nowHp -= damage;
                    if (humanProperty.nowHp < 0)
                    {
                        humanProperty.nowHp = 0;
                    }

                    humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);


                    Vector2 randVector = Random.insideUnitCircle;
                    if (isCrit == false)
                    {
                        GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Damage(damage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y), direction);
                    }
                    else
                    {
                        GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().CritDamage(damage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y), direction);
                    }

                    if (poison != 0)
                    {
                        humanStatus.Poison(poison, attackerID, attackEffect);
                    }

                    if (slowDownPercent != 0)
                    {
                        humanStatus.Ice(slowDownPercent);
                    }

                    if (GameManager.gameMode == GameMode.BattlefieldMode)
                    {
                        playerBattleDataSystem.SetPlayerScore(attackerID, damage);
                        if (attackerID == PlayerInformation.GetPlayerNetworkID())
                        {
                            scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.DamageEnemy, damage);
                        }
                    }

                    photonView.RPC("RPCHit", PhotonTargets.Others, damage, attackerID, isCrit,poison, slowDownPercent, isFellDown, (int)deathCauses, attackEffect, direction);

                    if (GameManager.gameState == GameState.Playing)
                    {
                        if (humanProperty.nowHp == 0)
                        {
                            FellDown();
                            photonView.RPC("FellDown", PhotonTargets.Others);
                        }
                    }
                }
                else
                {
                    lastBeHitTime = Time.time;
                    this.lastAttackerID = attackerID;
                    this.lastDeathCauses = deathCauses;
                    this.lastBeHitAttackEffect = attackEffect;
                    if (humanAudio != null)
                    {
                        humanAudio.PlayBeHit();
                    }

                    damage = 6;
                    //特征2 攻击力减少
                    if (usingCharacter == 14)
                    {
                        damage -= 1;
                    }

                    //特征2 攻击力增加
                    if (attackEffect == 2)
                    {
                        if (usingCharacter != 1 && usingCharacter != 9 && usingCharacter != 10 && usingCharacter != 15)
                        {
                            damage += 1;
                        }
                    }

                    humanProperty.fellDownNowHp -= damage;
                    if (humanProperty.fellDownNowHp < 0)
                    {
                        humanProperty.fellDownNowHp = 0;
                    }
                    humanUIs.SetHpPercent(1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp);
                    Vector2 randVector = Random.insideUnitCircle;

                    GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Damage(damage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y), direction);

                    if (slowDownPercent != 0)
                    {
                        humanStatus.Ice(slowDownPercent);
                    }

                    if (GameManager.gameMode == GameMode.BattlefieldMode)
                    {
                        playerBattleDataSystem.SetPlayerScore(attackerID, damage);
                        if (attackerID == PlayerInformation.GetPlayerNetworkID())
                        {
                            scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.DamageEnemy, damage);
                        }
                    }

                    photonView.RPC("RPCHit", PhotonTargets.Others, 6, attackerID, isCrit,poison, slowDownPercent, isFellDown, (int)deathCauses, attackEffect, direction);

                    if (GameManager.gameState == GameState.Playing)
                    {
                        if (humanProperty.fellDownNowHp == 0)
                        {
                            if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                            {
                                photonView.RPC("Die", PhotonTargets.All, attackerID,(int)deathCauses, attackEffect, false);
                            }
                            else
                            {
                                photonView.RPC("Die", PhotonTargets.AllBuffered, attackerID,(int)deathCauses, attackEffect,false);
                            }                            
                        }
                    }
                }
            }


        }
    }

    [PunRPC]
    public void RPCHit(int damage,string attackerID,bool isCrit,int poison, int slowDownPercent , bool _isFellDown,int deathCauses,int attackEffect ,Vector3 direction)
    {
        if (!dead)
        {
            if (_isFellDown == false)
            {
                lastBeHitTime = Time.time;
                this.lastAttackerID = attackerID;
                this.lastDeathCauses = (DeathCauses)deathCauses;
                this.lastBeHitAttackEffect = attackEffect;
                if (humanAudio != null)
                {
                    humanAudio.PlayBeHit();
                }

                if (GameManager.gameState == GameState.Playing && GameManager.gameMode != GameMode.BattlefieldMode)
                {
                    if (humanProperty.nowHp <= 0 || damage <= 0)
                    {
                        if (gameAnomalyStatisticsSystem)
                        {
                            gameAnomalyStatisticsSystem.ReportAbnormalToMasterClient(photonView.viewID, 0);
                        }
                    }
                }

                humanProperty.nowHp -= damage;
                if (humanProperty.nowHp < 0)
                {
                    humanProperty.nowHp = 0;
                }
                
                if (poison != 0)
                {
                    humanStatus.Poison(poison, attackerID,attackEffect);
                }
                humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

                if (GameManager.gameState == GameState.Playing)
                {
                    if (teamID == PlayerInformation.MyTeamID)
                    {
                        teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp,false);
                    }
                }

                // Floating text appears only when this human is visible on this client, saving
                // pooled text spawns for off-screen targets.
                if (visible)
                {
                    Vector2 randVector = Random.insideUnitCircle;
                    if (isCrit == false)
                    {
                        GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Damage(damage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y), direction);
                    }
                    else
                    {
                        GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().CritDamage(damage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y), direction);
                    }
                }

                // Damage dealt by the local player feeds its match statistics. A single crit of
                // 100 or more sets the related active-value flag once, since it is only ever
                // changed from 0 to 1.
                if (attackerID == PlayerInformation.GetPlayerNetworkID())
                {
                    gameManager.myGamePlayerDatas.damage += damage;

                    if (isCrit == true)
                    {
                        gameManager.myGamePlayerDatas.critDamage += damage;
                        if (damage >= 100 && PlayerActiveValueInformation.ACritDamageTo100Damage_ActiveValue == 0)
                        {
                            PlayerActiveValueInformation.ACritDamageTo100Damage_ActiveValue = 1;
                        }
                    }
                }

                if (GameManager.gameMode == GameMode.BattlefieldMode)
                {
                    playerBattleDataSystem.SetPlayerScore(attackerID,damage);
                    if(attackerID == PlayerInformation.GetPlayerNetworkID())
                    {
                        scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.DamageEnemy, damage);
                    }
                }              
            }
            else
            {
                // Knocked-down branch: the same bookkeeping against fellDownNowHp, with teammate
                // HUD updates flagged as knocked down and no crit statistics.
                lastBeHitTime = Time.time;
                this.lastAttackerID = attackerID;
                this.lastDeathCauses = (DeathCauses)deathCauses;
                this.lastBeHitAttackEffect = attackEffect;
                if (humanAudio != null)
                {
                    humanAudio.PlayBeHit();
                }

                if (GameManager.gameState == GameState.Playing && GameManager.gameMode != GameMode.BattlefieldMode)
                {
                    if (humanProperty.fellDownNowHp <= 0 || damage <= 0)
                    {
                        if (gameAnomalyStatisticsSystem)
                        {
                            gameAnomalyStatisticsSystem.ReportAbnormalToMasterClient(photonView.viewID, 0);
                        }
                    }
                }

                humanProperty.fellDownNowHp -= damage;
                if (humanProperty.fellDownNowHp < 0)
                {
                    humanProperty.fellDownNowHp = 0;
                }
                humanUIs.SetHpPercent(1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp);

                if (GameManager.gameState == GameState.Playing)
                {
                    if (teamID == PlayerInformation.MyTeamID)
                    {
                        teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp,true);
                    }
                }

                if (visible)
                {
                    Vector2 randVector = Random.insideUnitCircle;
                    GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Damage(damage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y), direction);
                }

                if (attackerID == PlayerInformation.GetPlayerNetworkID())
                {
                    gameManager.myGamePlayerDatas.damage += damage;                    
                }    
                
                if (GameManager.gameMode == GameMode.BattlefieldMode)
                {
                    playerBattleDataSystem.SetPlayerScore(attackerID, damage);
                    if (attackerID == PlayerInformation.GetPlayerNetworkID())
                    {
                        scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.DamageEnemy, damage);
                    }
                }
            }
        }
    }

    [PunRPC]
    public void FellDown()
    {        
        // Runs on the owner and, through a separate RPC, on every other client. Each client
        // refills the knocked-down pool to its maximum, turns the bar orange, plays the fall
        // animation and asks to leave any car. Only the owner starts the bleed-out timer; remote
        // copies get those ticks through RPCFellDownContinuousInjury.
        isFellDown = true;
        humanProperty.fellDownNowHp = humanProperty.fellDownMaxHp;
        humanUIs.hpUI.OrangeColor();
        humanAnimation.FellDown();
        if(nowCar != null)
        {
            GetOffCar_Request();
        }
        if (isMine)
        {
            if (isAI == false)
            {
                gameManager.gamePlayingMenu.CloseControlButton();
                humanPlayerControl.gameItemButtonCenter.CloseEquipmentBackpackMenuAndSuppliesShopMenu();
                humanPlayerControl.gameItemButtonCenter.ClearTouchingButton();
                humanPlayerControl.StopSearchEnemy();
                backpack.CancelHealing();
                broadcastSystem.AddNewBroadcastMessage("[FFAE00FF]" + Localization.Get("You have been knock down， please wait friends to rescue", true));
            }
            // In Battlefield, a knock-down earns 15 points for the last attacker if the hit came
            // within 70 s and the attacker is not in the victim's army group. Each client records
            // this in its own PlayerBattleDataSystem, so the remote branch repeats it.
            if (GameManager.gameMode == GameMode.BattlefieldMode)
            {
                if (Time.time - lastBeHitTime < 70f)
                {                    
                    if (armyGroupManager.IsSameArmyGroup(id, lastAttackerID) == false)
                    {
                        playerBattleDataSystem.SetPlayerScore(lastAttackerID, 15);
                        if (lastAttackerID == PlayerInformation.GetPlayerNetworkID())
                        {
                            scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.KnockoutEmeny, 15);
                        }
                    }                  
                }
            }

            // CancelInvoke before InvokeRepeating ensures a second knock-down cannot run two
            // bleed-out timers at once.
            CancelInvoke("FellDownContinuousInjury");
            InvokeRepeating("FellDownContinuousInjury", 1, 1);
        }
        else
        {
            if (GameManager.gameState == GameState.Playing)
            {
                if (teamID == PlayerInformation.MyTeamID)
                {
                    HumanIdNameColor humanIdNameColor = teammateManager.FindHumanIdNameColorByID(id);
                    if (humanIdNameColor != null)
                    {
                        broadcastSystem.AddNewBroadcastMessage("[FFAE00FF]" + Localization.Get("Your teammate", true) + " " + humanIdNameColor.textColor + humanIdNameColor.name + " [FFAE00FF]" + Localization.Get("has been knock down，go to save him", true));
                    }
                }
            }

            // The local player's achievement flag is set when it knocks down an enemy at least 50
            // units from the camera, compared as squared distance against 2500.
            if(Time.time - lastBeHitTime < 70f && lastAttackerID == PlayerInformation.GetPlayerNetworkID())
            {
                if((transform.position - gameCamera.transform.position).sqrMagnitude >= 50f * 50)
                {
                    if (PlayerActiveValueInformation.KnockDownEnemy50MetersAway_ActiveValue == 0)
                    {
                        PlayerActiveValueInformation.KnockDownEnemy50MetersAway_ActiveValue = 1;
                    }
                }
            }


            if (GameManager.gameMode == GameMode.BattlefieldMode)
            {
                if (Time.time - lastBeHitTime < 70f)
                {
                    if (armyGroupManager.IsSameArmyGroup(id, lastAttackerID) == false)
                    {
                        playerBattleDataSystem.SetPlayerScore(lastAttackerID, 15);
                        if (lastAttackerID == PlayerInformation.GetPlayerNetworkID())
                        {
                            scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.KnockoutEmeny, 15);
                        }
                    }                    
                }
            }
        }        
    }

    void FellDownContinuousInjury()
    {
        // Owner-only bleed-out: 1 knocked-down HP per second, mirrored to others by RPC. With a
        // pool of 100 and no other damage, death comes after about 100 ticks. At 0, a hit within
        // the last 70 s credits that attacker and cause; otherwise the death is attributed to "-1"
        // with cause 12.
        if (!dead)
        {
            if (photonView.isMine)
            {
                humanProperty.fellDownNowHp -= 1;
                if (humanProperty.fellDownNowHp < 0)
                {
                    humanProperty.fellDownNowHp = 0;                    
                }

                humanUIs.SetHpPercent(1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp);                
                photonView.RPC("RPCFellDownContinuousInjury", PhotonTargets.Others);

                if (GameManager.gameState == GameState.Playing)
                {
                    if (humanProperty.fellDownNowHp == 0)
                    {
                        if (Time.time - lastBeHitTime < 70f)
                        {
                            if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                            {
                                photonView.RPC("Die", PhotonTargets.All, lastAttackerID, (int)lastDeathCauses, lastBeHitAttackEffect, false);
                            }
                            else
                            {
                                photonView.RPC("Die", PhotonTargets.AllBuffered, lastAttackerID, (int)lastDeathCauses, lastBeHitAttackEffect,false);
                            }                            

                        }
                        else
                        {
                            //无人杀他，游戏内部杀
                            if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                            {
                                photonView.RPC("Die", PhotonTargets.All, "-1", 12, 0, false);
                            }
                            else
                            {
                                photonView.RPC("Die", PhotonTargets.AllBuffered, "-1", 12, 0, false);
                            }
                        }
                    }                    
                }   
            }
        }
    }

    [PunRPC]
    void RPCFellDownContinuousInjury()
    {
        // Mirror of the owner's bleed-out tick; it keeps remote bars and the teammate HUD in step
        // without running a timer on every client.
        if (!dead)
        {
            humanProperty.fellDownNowHp -= 1;
            if (humanProperty.fellDownNowHp < 0)
            {
                humanProperty.fellDownNowHp = 0; 
            }

            humanUIs.SetHpPercent(1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp);

            if (GameManager.gameState == GameState.Playing)
            {
                if (teamID == PlayerInformation.MyTeamID)
                {
                    teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp,true);
                }
            }            
        }
    }

    [PunRPC]
    public void BeRescuing(float rescueTime,float networkTime)
    {
        // Only the local non-AI victim shows progress. The remaining time is rescueTime minus the
        // time elapsed since networkTime, floored at 0. For example, rescueTime 5, networkTime 100
        // and a current time of 102 leave 3. When the current time reads below networkTime, the
        // elapsed time is taken as 4294967.295 - networkTime + now.
        if (isMine == true && isAI == false)
        {
            float newTime = 0;
            if (PhotonNetwork.time - networkTime < 0)
            {
                newTime = rescueTime - (4294967.295f - networkTime + (float)PhotonNetwork.time);
            }
            else
            {
                newTime = rescueTime - ((float)PhotonNetwork.time - networkTime);
            }

            newTime = newTime < 0 ? 0 : newTime;
            backpack.healing_ProgressBarUI.SetPercent_Auto(newTime);
            broadcastSystem.AddNewBroadcastMessage(Localization.Get("being rescue，don't get far", true));
        }
    }

    [PunRPC]
    public void CancelRescuing()
    {
        // Ends the victim's rescue progress bar and announces the interruption, on the local
        // non-AI player only.
        if (isMine == true && isAI == false)
        {
            broadcastSystem.AddNewBroadcastMessage(Localization.Get("rescue has been interrupt", true));
            backpack.healing_ProgressBarUI.Close();
        }
    }

    [PunRPC]
    public void BeRescued(string playerID)
    {
        // Revival always restores a flat 20 HP, not a percentage; with maxHp 100 the bar shows
        // 0.2. The owner stops bleeding and closes the progress bar, and other clients recolour
        // the bar by team or army-group relation.
        isFellDown = false;
        humanProperty.nowHp = 20;
        humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);
        humanAnimation.Stand();
        if (isMine)
        {
            CancelInvoke("FellDownContinuousInjury");
            humanUIs.hpUI.GreenColor();
            backpack.healing_ProgressBarUI.Close();
        }
        else
        {
            if (teamID == PlayerInformation.MyTeamID)
            {
                humanUIs.hpUI.BlueColor();
                teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp, false);
            }
            else if(armyGroupID == PlayerInformation.MyArmyGroupID)
            {
                humanUIs.hpUI.DeepBlueColor();
                teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp, false);
            }else
            {
                humanUIs.hpUI.RedColor();
            }
        }
        // In Battlefield, the rescuer earns 100 points only if in the same army group as the
        // revived human.
        if (GameManager.gameMode == GameMode.BattlefieldMode)
        {
            if(armyGroupManager.IsSameArmyGroup(id, playerID))
            {
                playerBattleDataSystem.SetPlayerScore(playerID, 100);
                if (playerID == PlayerInformation.GetPlayerNetworkID())
                {
                    scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.HealTeammate, 100);
                }
            }           
        }
        if (isMine)
        {         
            gameManager.gamePlayingMenu.OpenControlButton();
        }
    }

    public void RepeatHeal(int repeatCount, int healValue)
    {       
        // Restarts any series already running. The first tick fires immediately, then one each
        // second; for example, (3, 10) heals 10% at 0, 1 and 2 seconds and then cancels.
        leftRepeatCount = repeatCount;
        repeatHealValue = healValue;
        CancelInvoke("RepeatHeal2");
        InvokeRepeating("RepeatHeal2",0,1);       
    }

    void RepeatHeal2()
    {
        leftRepeatCount-- ;
        Heal(repeatHealValue);
        if (leftRepeatCount==0)
        {
            CancelInvoke("RepeatHeal2");
        }
    }

    public void Heal(int healValuePercent)
    {
        // Owner-only heal by percentage of maxHp, truncated. For example, maxHp 150 at 15% gives
        // (int)22.5 = 22. Nothing happens while knocked down, dead, or already at full HP. The
        // heals statistic adds the full amount even when clamping at maxHp uses only part of it.
        if (!dead)
        {
            if (!isFellDown)
            {
                int healValue = (int)((int)humanProperty.maxHp * healValuePercent * 0.01f);

                if (photonView.isMine)
                {
                    if (humanProperty.nowHp < humanProperty.maxHp)
                    {
                        gameManager.myGamePlayerDatas.heals += healValue;

                        humanProperty.nowHp += healValue;
                        humanProperty.nowHp = humanProperty.nowHp > humanProperty.maxHp ? humanProperty.maxHp : humanProperty.nowHp;
                        humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

                        Vector2 randVector = Random.insideUnitCircle;
                        GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Heal(healValue, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));

                        photonView.RPC("RPCHeal", PhotonTargets.Others, healValue);
                    }
                }
            }
        }
    }

    [PunRPC]
    public void RPCHeal(int healValue)
    {
        // Receivers add the owner's amount and clamp at maxHp themselves, so an overshoot on the
        // owner yields the same capped value here.
        if (!dead)
        {
            humanProperty.nowHp += healValue;
            humanProperty.nowHp = humanProperty.nowHp > humanProperty.maxHp ? humanProperty.maxHp : humanProperty.nowHp;
            humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

            if (GameManager.gameState == GameState.Playing)
            {
                if (teamID == PlayerInformation.MyTeamID)
                {
                    teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp,false);
                }
            }

            if (visible && isShowUI)
            {
                Vector2 randVector = Random.insideUnitCircle;
                GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Heal(healValue, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));
            }
        }
        
    }

    public void Poison(int poisonDamage,string attackerID,int attackEffect)
    {
        // Owner-only poison tick while standing; knocked-down humans ignore it. Character 8 takes
        // 1 less. In Battlefield, damage from the victim's own army group earns no score. At 0 HP,
        // a seated human first asks to leave the car, and GetOffCar triggers FellDown once the
        // human is out.
        if (!dead)
        {
            if (photonView.isMine)
            {
                if (!isFellDown)
                {
                    lastBeHitTime = Time.time;
                    this.lastAttackerID = attackerID;
                    this.lastBeHitAttackEffect = attackEffect;
                    if (usingCharacter == 8)
                    {
                        poisonDamage -= 1;
                    }
                    humanProperty.nowHp -= poisonDamage;
                    if (humanProperty.nowHp < 0)
                    {
                        humanProperty.nowHp = 0;
                    }
                    humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

                    Vector2 randVector = Random.insideUnitCircle;
                    GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Poison(poisonDamage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));
                    if(GameManager.gameMode == GameMode.BattlefieldMode)
                    {
                        if (armyGroupManager.IsSameArmyGroup(id, attackerID))
                        {

                        }
                        else
                        {
                            playerBattleDataSystem.SetPlayerScore(attackerID, poisonDamage);
                            if (attackerID == PlayerInformation.GetPlayerNetworkID())
                            {
                                scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.DamageEnemy, poisonDamage);
                            }
                        }
                    }               

                    photonView.RPC("RPCPoison", PhotonTargets.Others, poisonDamage,isFellDown ,lastAttackerID, lastBeHitAttackEffect);

                    if (humanProperty.nowHp == 0 && GameManager.gameState == GameState.Playing)
                    {
                        if (nowCar != null)
                        {
                            GetOffCar_Request();
                        }
                        else
                        {
                            FellDown();
                            photonView.RPC("FellDown", PhotonTargets.Others);
                        }
                    }
                }
            }
        }
    }

    [PunRPC]
    public void RPCPoison(int poisonDamage,bool _isFellDown,string attackerID, int attackEffect)
    {
        // Mirror of the owner's poison tick. The receiving side also handles the local player's
        // poison statistics and the once-only active-value flag for a single tick of 15 or more.
        if (!dead)
        {
            if (!_isFellDown)
            {
                lastBeHitTime = Time.time;
                this.lastAttackerID = attackerID;
                this.lastBeHitAttackEffect = attackEffect;
                if (GameManager.gameState == GameState.Playing && GameManager.gameMode != GameMode.BattlefieldMode)
                {
                    if (humanProperty.nowHp <= 0)
                    {
                        if (gameAnomalyStatisticsSystem)
                        {
                            gameAnomalyStatisticsSystem.ReportAbnormalToMasterClient(photonView.viewID, 0);
                        }
                    }
                }

                humanProperty.nowHp -= poisonDamage;
                if (humanProperty.nowHp < 0)
                {
                    humanProperty.nowHp = 0;
                }
                humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

                if (GameManager.gameState == GameState.Playing)
                {
                    if (teamID == PlayerInformation.MyTeamID)
                    {
                        teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp,false);
                    }
                }

                if (visible && isShowUI)
                {
                    Vector2 randVector = Random.insideUnitCircle;
                    GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Poison(poisonDamage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));
                }

                if (attackerID == PlayerInformation.GetPlayerNetworkID())
                {
                    gameManager.myGamePlayerDatas.poisonDamage += poisonDamage;

                    if (poisonDamage >= 15 && PlayerActiveValueInformation.PoisonEnemyAndLose15HealthAtATime_ActiveValue == 0)
                    {
                        PlayerActiveValueInformation.PoisonEnemyAndLose15HealthAtATime_ActiveValue = 1;
                    }                 
                   
                }

                if (GameManager.gameMode == GameMode.BattlefieldMode)
                {
                    if (armyGroupManager.IsSameArmyGroup(id, attackerID))
                    {

                    }
                    else
                    {
                        playerBattleDataSystem.SetPlayerScore(attackerID, poisonDamage);
                        if (attackerID == PlayerInformation.GetPlayerNetworkID())
                        {
                            scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.DamageEnemy, poisonDamage);
                        }
                    }
                }               
            }
        }
    }

    public void Drowned()
    {
        // Environmental death during a match: a water splash and sound, then Die with attacker
        // "-1" and cause 1, buffered or not by mode as in BeHit.
        if (!dead)
        {
            if (GameManager.gameState == GameState.Playing)
            {
                GameObject sprayOfWater = GamePool.sprayOfWaterPool.Spawn(transform.position, Quaternion.Euler(new Vector3(270, 0, 0)));
                sprayOfWater.GetComponent<ParticleControl>().Active();
                humanAudio.PlayFellIntoWater();

                if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                {
                    photonView.RPC("Die", PhotonTargets.All,"-1",1,0, false);
                }
                else
                {
                    photonView.RPC("Die", PhotonTargets.AllBuffered, "-1",1,0,false);
                }
            }
        }
    }

    void CheckIsEnterPoisonGas()
    {
        // The safe zone is a circle on the XZ plane of radius 100 × GetNowSize() around the gas
        // object. For example, a size of 0.5 gives radius 50, so a human 60 units away at height
        // 10 is in the gas. Being at height 100 or above always counts as outside. Owners judge
        // themselves; a remote human is judged on the master client only when selfJudgmentDamage
        // is false.
        if (isMine == true)
        {
            if (nowCar == null)
            {
                Vector3 xzPosition = new Vector3(transform.position.x, 0, transform.position.z) - new Vector3(poisonGas.transform.position.x, 0, poisonGas.transform.position.z);
                if (xzPosition.magnitude < 100 * poisonGas.GetNowSize())
                {
                    ExitPoisonGas();
                }
                else if (transform.position.y >= 100)
                {
                    ExitPoisonGas();
                }
                else
                {
                    EnterPoisonGas();
                }
            }
        }
        else
        {
            if(selfJudgmentDamage == false)
            {
                if (PhotonNetwork.isMasterClient)
                {
                    if (nowCar == null)
                    {
                        Vector3 xzPosition = new Vector3(transform.position.x, 0, transform.position.z) - new Vector3(poisonGas.transform.position.x, 0, poisonGas.transform.position.z);
                        if (xzPosition.magnitude < 100 * poisonGas.GetNowSize())
                        {
                            ExitPoisonGas();
                        }
                        else if (transform.position.y >= 100)
                        {
                            ExitPoisonGas();
                        }
                        else
                        {
                            EnterPoisonGas();
                        }
                    }
                }
            }           
        }
    }

    void EnterPoisonGas()
    {
        // Acts only during a match and only on the way into the gas. IsInvoking keeps the
        // one-second damage timer single, and the warning appears only for the owner.
        if (GameManager.gameState == GameState.Playing)
        {
            if (isEnterPoisionGas == false)
            {
                isEnterPoisionGas = true;
                if (isMine == true)
                {
                    gameManager.ShowWarning_LeaveThePoisonGas();
                }

                if (IsInvoking("PoisonGas") == false)
                {
                    InvokeRepeating("PoisonGas", 1, 1);
                }
            }
        }
    }

    void ExitPoisonGas()
    {
        // Stops gas damage and hides the owner's warning, only when the human was marked as
        // inside. GetOnCar also calls it, so seated humans stop taking gas damage.
        if(GameManager.gameState == GameState.Playing)
        {
            if (isEnterPoisionGas == true)
            {               
                isEnterPoisionGas = false;
                CancelInvoke("PoisonGas");
                if (isMine == true)
                {
                    gameManager.HideWarning_LeaveThePoisonGas();
                }
            }
        }
        
    }

    void PoisonGas()
    {        
        // Per-second gas damage, a rounded share of the current pool's maximum: maxHp 100 with
        // step damage 0.05 gives 5, or 4 for character 8. Running out of standing HP knocks the
        // human down; running out of knocked-down HP kills with attacker "-1" and cause 2. The
        // master-client branch repeats this for remote humans that do not judge their own damage.
        if (!dead)
        {
            if (isMine == true)
            {
                if (isFellDown == false)
                {
                    int poisonDamage = Mathf.RoundToInt((int)humanProperty.maxHp * poisonGas.GetNowStepDamage());
                    if (usingCharacter == 8)
                    {
                        poisonDamage -= 1;
                    }
                    humanProperty.nowHp -= poisonDamage;
                    if (humanProperty.nowHp < 0)
                    {
                        humanProperty.nowHp = 0;
                    }
                    humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

                    Vector2 randVector = Random.insideUnitCircle;
                    GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Poison(poisonDamage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));

                    photonView.RPC("RPCPoisonGas", PhotonTargets.Others, poisonDamage, isFellDown);

                    if (GameManager.gameState == GameState.Playing)
                    {
                        if (humanProperty.nowHp == 0)
                        {
                            FellDown();
                            photonView.RPC("FellDown", PhotonTargets.Others);
                        }
                    }
                }
                else
                {
                    int poisonDamage = Mathf.RoundToInt((int)humanProperty.fellDownMaxHp * poisonGas.GetNowStepDamage());
                    if (usingCharacter == 8)
                    {
                        poisonDamage -= 1;
                    }
                    humanProperty.fellDownNowHp -= poisonDamage;
                    if (humanProperty.fellDownNowHp < 0)
                    {
                        humanProperty.fellDownNowHp = 0;
                    }
                    humanUIs.SetHpPercent(1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp);

                    Vector2 randVector = Random.insideUnitCircle;
                    GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Poison(poisonDamage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));

                    photonView.RPC("RPCPoisonGas", PhotonTargets.Others, poisonDamage, isFellDown);

                    if (GameManager.gameState == GameState.Playing)
                    {
                        if (humanProperty.fellDownNowHp == 0)
                        {
                            if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                            {
                                photonView.RPC("Die", PhotonTargets.All,"-1", 2, 0, false);
                            }
                            else
                            {
                                photonView.RPC("Die", PhotonTargets.AllBuffered,"-1",2,0,false);
                            }                            
                        }
                    }
                }
            }
            else
            {
                if (selfJudgmentDamage == false)
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        if (isFellDown == false)
                        {
                            int poisonDamage = Mathf.RoundToInt((int)humanProperty.maxHp * poisonGas.GetNowStepDamage());
                            if (usingCharacter == 8)
                            {
                                poisonDamage -= 1;
                            }
                            humanProperty.nowHp -= poisonDamage;
                            if (humanProperty.nowHp < 0)
                            {
                                humanProperty.nowHp = 0;
                            }
                            humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

                            Vector2 randVector = Random.insideUnitCircle;
                            GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Poison(poisonDamage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));

                            photonView.RPC("RPCPoisonGas", PhotonTargets.Others, poisonDamage, isFellDown);

                            if (GameManager.gameState == GameState.Playing)
                            {
                                if (humanProperty.nowHp == 0)
                                {
                                    FellDown();
                                    photonView.RPC("FellDown", PhotonTargets.Others);
                                }
                            }
                        }
                        else
                        {
                            int poisonDamage = Mathf.RoundToInt((int)humanProperty.fellDownMaxHp * poisonGas.GetNowStepDamage());
                            if (usingCharacter == 8)
                            {
                                poisonDamage -= 1;
                            }
                            humanProperty.fellDownNowHp -= poisonDamage;
                            if (humanProperty.fellDownNowHp < 0)
                            {
                                humanProperty.fellDownNowHp = 0;
                            }
                            humanUIs.SetHpPercent(1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp);

                            Vector2 randVector = Random.insideUnitCircle;
                            GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Poison(poisonDamage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));

                            photonView.RPC("RPCPoisonGas", PhotonTargets.Others, poisonDamage, isFellDown);

                            if (GameManager.gameState == GameState.Playing)
                            {
                                if (humanProperty.fellDownNowHp == 0)
                                {
                                    if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                                    {
                                        photonView.RPC("Die", PhotonTargets.All,"-1", 2, 0,false);
                                    }
                                    else
                                    {
                                        photonView.RPC("Die", PhotonTargets.AllBuffered, "-1", 2, 0,false);
                                    }                                    
                                }
                            }
                        }
                    }
                }               
            }
        }
    }

    [PunRPC]
    public void RPCPoisonGas(int poisonDamage, bool _isFellDown)
    {
        // Mirror of a gas tick. It picks the pool by this client's own isFellDown flag, and
        // reports an abnormality outside Battlefield when a tick arrives for a pool that is
        // already empty.
        if (!dead)
        {
            if (isFellDown == false)
            {
                if (GameManager.gameState == GameState.Playing && GameManager.gameMode != GameMode.BattlefieldMode)
                {
                    if (humanProperty.nowHp <= 0)
                    {
                        if (gameAnomalyStatisticsSystem)
                        {
                            gameAnomalyStatisticsSystem.ReportAbnormalToMasterClient(photonView.viewID, 0);
                        }
                    }
                }

                humanProperty.nowHp -= poisonDamage;
                if (humanProperty.nowHp < 0)
                {
                    humanProperty.nowHp = 0;
                }
                humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

                if (GameManager.gameState == GameState.Playing)
                {
                    if (teamID == PlayerInformation.MyTeamID)
                    {
                        teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp,false);
                    }
                }

                if (visible && isShowUI)
                {
                    Vector2 randVector = Random.insideUnitCircle;
                    GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Poison(poisonDamage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));
                }
            }
            else
            {
                if (GameManager.gameState == GameState.Playing && GameManager.gameMode != GameMode.BattlefieldMode)
                {
                    if (humanProperty.fellDownNowHp <= 0)
                    {
                        if (gameAnomalyStatisticsSystem)
                        {
                            gameAnomalyStatisticsSystem.ReportAbnormalToMasterClient(photonView.viewID, 0);
                        }
                    }
                }

                humanProperty.fellDownNowHp -= poisonDamage;
                if (humanProperty.fellDownNowHp < 0)
                {
                    humanProperty.fellDownNowHp = 0;
                }
                humanUIs.SetHpPercent(1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp);

                if (GameManager.gameState == GameState.Playing)
                {
                    if (teamID == PlayerInformation.MyTeamID)
                    {
                        teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp,true);
                    }
                }

                if (visible && isShowUI)
                {
                    Vector2 randVector = Random.insideUnitCircle;
                    GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().Poison(poisonDamage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));
                }
            }
        }
    }

    [PunRPC]
    void Die(string attackerID,int deathCauses, int attackEffect, bool isDisconnect)
    {
        // The dead flag makes this run once per client even if Die arrives more than once. It
        // grounds a parachuting human, writes the kill feed and statistics during a match, or
        // leaves the party in the waiting room, and then tears down or hides the human according
        // to the game mode.
        if (dead != true)
        {
            dead = true;
            if (isParachuting)
            {
                Ground();
            }
            // Attack effect 1 spawns an extra pooled object at the body's position and rotation.
            if (attackEffect == 1)
            {
                GamePool.xianYuPool.Spawn(transform.position, bodys.transform.rotation);
            }                        

            if (GameManager.gameState == GameState.Playing)
            {
                if (!isMine && teamID == PlayerInformation.MyTeamID)
                {
                    teammateManager.UpdateTeammateHp(id, 0, true);
                }

                // Weapon, poison and fire causes produce a named kill-feed line whose colouring
                // depends on who killed whom relative to the local player. Disconnect produces
                // nothing; every other cause uses the generic cause message.
                switch ((DeathCauses)deathCauses)
                {
                    case DeathCauses.Disconnect: break;
                    case DeathCauses.Poison:                       
                    case DeathCauses.AK47:
                    case DeathCauses.GatlingGun:
                    case DeathCauses.Pistol:
                    case DeathCauses.RPG:
                    case DeathCauses.Shotgun:
                    case DeathCauses.SniperRifle:                    
                    case DeathCauses.Revolver:
                    case DeathCauses.SawnOffShotgun:
                    case DeathCauses.Burn:
                    case DeathCauses.Molotov:
                    case DeathCauses.SniperRifle2:
                        // When the local player is the killer, the cases are self-kill, team kill
                        // (counted in killTeammate) and enemy kill. Killing a level-7 human also
                        // bumps killKing, and in Battlefield the killer gets 15 points and a kill
                        // while the victim gets a death.
                        if (attackerID == PlayerInformation.GetPlayerNetworkID())
                        {
                            HumanInfo attackHumanInfo = gameManager.FindHumanInfoByID(attackerID);
                            if (id == attackerID)
                            {
                                broadcastSystem.AddNewBroadcastMessage_Kill((attackHumanInfo != null ? "[00ff00]" + attackHumanInfo.name + "[ffffff]" : string.Empty), playerName, attackHumanInfo != null ? attackHumanInfo.vipLv : 0, vipLv, (DeathCauses)deathCauses);
                            }
                            else if (teammateManager.IsMyTeammate(id))
                            {
                                gameManager.myGamePlayerDatas.killTeammate += 1;

                                HumanIdNameColor humanIdNameColor = teammateManager.FindHumanIdNameColorByID(id);
                                broadcastSystem.AddNewBroadcastMessage_Kill((attackHumanInfo != null ? "[00ff00]" + attackHumanInfo.name + "[ffffff]" : string.Empty), humanIdNameColor.textColor + playerName + "[ffffff]", attackHumanInfo != null ? attackHumanInfo.vipLv : 0, vipLv, (DeathCauses)deathCauses);
                            }
                            else
                            {
                                if (level == 7)
                                {
                                    gameManager.myGamePlayerDatas.killKing += 1;
                                }

                                if (GameManager.gameMode == GameMode.BattlefieldMode)
                                {
                                    playerBattleDataSystem.SetPlayerScore(attackerID, 15);
                                    playerBattleDataSystem.SetPlayerKill(attackerID, 1);
                                    playerBattleDataSystem.SetPlayerDeath(id, 1);
                                    if(attackerID == PlayerInformation.GetPlayerNetworkID())
                                    {
                                        scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.KillEnemy, 15);
                                    }
                                }

                                broadcastSystem.AddNewBroadcastMessage_Kill((attackHumanInfo != null ? "[00ff00]" + attackHumanInfo.name + "[ffffff]" : string.Empty), playerName, attackHumanInfo != null ? attackHumanInfo.vipLv : 0, vipLv, (DeathCauses)deathCauses);
                            }
                        }
                        else if (teammateManager.IsMyTeammate(attackerID))
                        {
                            HumanIdNameColor attackHumanIdNameColor = teammateManager.FindHumanIdNameColorByID(attackerID);
                            HumanInfo attackHumanInfo = gameManager.FindHumanInfoByID(attackerID);
                            broadcastSystem.AddNewBroadcastMessage_Kill((attackHumanInfo != null ? attackHumanIdNameColor.textColor + attackHumanInfo.name + "[ffffff]" : string.Empty), playerName, attackHumanInfo != null ? attackHumanInfo.vipLv : 0, vipLv, (DeathCauses)deathCauses);

                            if(GameManager.gameMode == GameMode.BattlefieldMode && attackerID != id && armyGroupID != PlayerInformation.MyArmyGroupID)
                            {
                                playerBattleDataSystem.SetPlayerScore(attackerID, 15);
                                playerBattleDataSystem.SetPlayerKill(attackerID, 1);
                                playerBattleDataSystem.SetPlayerDeath(id, 1);
                            }
                        }else if (teammateManager.IsMyTeammate(id))
                        {
                            HumanIdNameColor humanIdNameColor = teammateManager.FindHumanIdNameColorByID(id);
                            HumanInfo attackHumanInfo = gameManager.FindHumanInfoByID(attackerID);
                            broadcastSystem.AddNewBroadcastMessage_Kill((attackHumanInfo != null ? attackHumanInfo.name : string.Empty), humanIdNameColor.textColor + playerName + "[ffffff]", attackHumanInfo != null ? attackHumanInfo.vipLv : 0, vipLv, (DeathCauses)deathCauses);

                            if (GameManager.gameMode == GameMode.BattlefieldMode && attackerID != id)
                            {
                                if (!armyGroupManager.IsSameArmyGroup(id, attackerID))
                                {
                                    playerBattleDataSystem.SetPlayerScore(attackerID, 15);
                                    playerBattleDataSystem.SetPlayerKill(attackerID, 1);
                                    playerBattleDataSystem.SetPlayerDeath(id, 1);
                                }
                            }
                        }
                        else
                        {
                            HumanInfo attackHumanInfo = gameManager.FindHumanInfoByID(attackerID);
                            broadcastSystem.AddNewBroadcastMessage_Kill((attackHumanInfo == null ? string.Empty : attackHumanInfo.name), playerName, attackHumanInfo != null ? attackHumanInfo.vipLv : 0, vipLv, (DeathCauses)deathCauses);

                            if (GameManager.gameMode == GameMode.BattlefieldMode && attackerID != id)
                            {
                                if (!armyGroupManager.IsSameArmyGroup(id, attackerID))
                                {
                                    playerBattleDataSystem.SetPlayerScore(attackerID, 15);
                                    playerBattleDataSystem.SetPlayerKill(attackerID, 1);
                                    playerBattleDataSystem.SetPlayerDeath(id, 1);
                                }
                            }
                        }    
                        break;
                    default:
                        broadcastSystem.AddNewBroadcastMessage((DeathCauses)deathCauses, playerName);
                        break;
                }               
            }
            else if (GameManager.gameState == GameState.WaittingRoom)
            {
                if (gameTeamMatchSystem)
                {
                    gameTeamMatchSystem.LeaveParty(id, teamID);
                }
            }

            // Capture and Battlefield keep the object for respawn unless the death is a
            // disconnect. In that case everything is torn down and the object is destroyed after 3
            // s. Otherwise the body and UI are hidden, and the owner drops up to three equipment
            // pieces and respawns after 5 s.
            switch (GameManager.gameMode)
            {
                case GameMode.CaptureMode:
                case GameMode.BattlefieldMode:
                    humanControl.Dead();
                    humanFireControlSystem.Dead();
                    if (isDisconnect == true)
                    {
                        backpack.UnloadAll();
                        Destroy(coreTrigger.gameObject);
                        teammateManager.Logout(this);
                        CloseBodyRenderer();

                        Invoke("DelayDie", 3);
                        humanUIs.RecycleHpUI();

                        if (humanPhotonVoice)
                        {
                            Destroy(humanPhotonVoice.gameObject);
                        }

                        if (gameTeamMatchSystem)
                        {
                            gameTeamMatchSystem.LeaveParty(id, teamID);
                        }

                        if (miniMap_Sign_Player)
                        {
                            Destroy(miniMap_Sign_Player.gameObject);
                        }

                        armyGroupManager.Logout(this);

                        playerBattleDataSystem.Logout(this);
                    }
                    else
                    {                        
                        CloseBodyRenderer();
                        CloseUI();
                        humanAnimation.Stand();
                        if (isMine)
                        {
                            Unload3Equipments();
                            gameManager.StartRespawnCountDown(5);
                            Invoke("Respawn", 5f);
                        }
                    }                    
                    
                    // Environmental deaths (attacker "-1") award no force kill; otherwise a death
                    // on the Blue side counts for Red and a death on the Red side counts for Blue.
                    if(attackerID != "-1")
                    {
                        if(armyGroupID == "Blue")
                        {
                            forceKillsSystem.RedForceKill();
                        }else if(armyGroupID == "Red")
                        {
                            forceKillsSystem.BlueForceKill();
                        }
                    }
                    break;

                case GameMode.Tutorial:
                    // Before destruction, the SycObj is unparented so it survives, and the owner's
                    // copy receives the roof trigger and roof check the human carried.
                    if (mySycObj != null)
                    {
                        mySycObj.transform.parent = null;

                        if (isMine)
                        {
                            mySycObj.gameObject.AddComponent<HumanRoofTrigger>().Initialized(true);
                            mySycObj.gameObject.AddComponent<RoofCheck>();
                        }
                    }
                    humanControl.Dead();
                    humanFireControlSystem.Dead();
                    Destroy(coreTrigger.gameObject);

                    if (humanPhotonVoice)
                    {
                        Destroy(humanPhotonVoice.gameObject);
                    }

                    if (miniMap_Sign_Player)
                    {
                        Destroy(miniMap_Sign_Player.gameObject);
                    }

                    // The local player scores a kill only for killing someone else; a self-kill
                    // does not count.
                    if (attackerID == PlayerInformation.GetPlayerNetworkID() && id != attackerID)
                    {
                        gameManager.PlayerKill();
                    }
                    if (isMine)
                    {
                        gameManager.myGamePlayerDatas.ownItemsCountWhenDie = backpack.OwnItemsCount();
                    }
                    // Items are unloaded after the owned-items count is saved, so the count
                    // reflects what the player held at death.
                    backpack.UnloadAll();
                    CloseBodyRenderer();
                    Invoke("DelayDie", 3);
                    humanUIs.RecycleHpUI();

                    break;

                default:                    
                    if (mySycObj != null)
                    {
                        mySycObj.transform.parent = null;

                        if (isMine)
                        {
                            mySycObj.gameObject.AddComponent<HumanRoofTrigger>().Initialized(true);
                            mySycObj.gameObject.AddComponent<RoofCheck>();
                        }
                    }
                    humanControl.Dead();
                    humanFireControlSystem.Dead();
                    Destroy(coreTrigger.gameObject);

                    if (humanPhotonVoice)
                    {
                        Destroy(humanPhotonVoice.gameObject);
                    }

                    if (miniMap_Sign_Player)
                    {
                        Destroy(miniMap_Sign_Player.gameObject);
                    }

                    if (attackerID == PlayerInformation.GetPlayerNetworkID() && id != attackerID)
                    {
                        gameManager.PlayerKill();
                    }
                    if (isMine)
                    {
                        gameManager.myGamePlayerDatas.ownItemsCountWhenDie = backpack.OwnItemsCount();
                    }
                    // Outside Capture and Tutorial, GameManager is told that a survivor died, with
                    // the owner flag, before the human is destroyed 3 s later through DelayDie.
                    gameManager.SurvivorDie(isMine, this);
                    backpack.UnloadAll();
                    CloseBodyRenderer();                    
                    Invoke("DelayDie", 3);
                    humanUIs.RecycleHpUI();

                    break;
            }            
        }       
    }

    private void Respawn()
    {
        // Respawn is scheduled only from Die's isMine branch, so it runs on the owner and ends by
        // telling the others through RPCRespawn. Capture respawns in place at full HP. Battlefield
        // puts the human on a helicopter respawn point and rebuilds the loadout.
        dead = false;        

        if(GameManager.gameMode == GameMode.CaptureMode)
        {
            gameManager.RespawnFinish();
            transform.position = GameObject.FindWithTag("RespawnSystem_CaptureMode").GetComponent<RespawnSystem_CaptureMode>().Respawn();
            humanFireControlSystem.Respawn();
            OpenBodyRenderer();
            OpenUI();
            isFellDown = false;
            humanProperty.nowHp = humanProperty.maxHp;
            humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);
            photonView.RPC("RPCRespawn", PhotonTargets.Others, transform.position);
        }else if(GameManager.gameMode == GameMode.BattlefieldMode)
        {
            gameManager.RespawnFinish();
            // GetOnPlane sets onPlane before OpenBodyRenderer runs, so the body stays hidden while
            // riding the helicopter until Parachuting clears it.
            GetOnPlane(GameObject.FindWithTag("RespawnSystem_BattlefieldMode").GetComponent<RespawnSystem_BattlefieldMode>().Respawn());                        
            humanFireControlSystem.Respawn();
            OpenBodyRenderer();            
            OpenUI();
            isFellDown = false;
            
            // Inside Respawn isMine is always true, so this branch splits player from AI. Both
            // cancel leftover bleed-out and gas timers, clear parachuting, reset control and
            // triggers, reroll the loadout and refill HP. Only the player resets the camera to
            // follow the helicopter, switches buttons and starts the 10-second forced jump.
            if (isMine)
            {
                if (isAI == false)
                {
                    CancelInvoke("FellDownContinuousInjury");
                    CancelInvoke("PoisonGas");

                    humanUIs.hpUI.GreenColor();
                    backpack.healing_ProgressBarUI.Close();

                    gameCamera.AirplaneMode();
                    gameCamera.SetTarget(transform.parent);

                    humanPlayerControl.gameItemButtonCenter.AirplaneMode();

                    isParachuting = false;

                    humanControl.Reset();

                    RandomGet3Equipments();
                    RandomGet3Weapons();
                    WeaponsSupply();
                    MedicineSupply();

                    humanActionTrigger.Reset();
                    humanSprayOfWaterTrigger.Reset();

                    gameManager.StartForceJumpCountDown(10);
                    transform.parent.GetComponent<Helicopter_RespawnPoint>().ForceJump(10);

                    humanProperty.nowHp = humanProperty.maxHp;
                    humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

                    gameManager.gamePlayingMenu.OpenControlButton();
                    // Parachute 2 is rebuilt here because Ground deactivated or destroyed the old
                    // one; the component kept for this case by InitializedHumanIndividuality does
                    // the instantiation.
                    if (usingParachute == 2)
                    {
                        GetComponent<HumanIndividuality>().InstantiateParachute(usingParachute, parachuteInstantiatePoint.transform);
                        characterController.center = new Vector3(0, -0.14f, 0);
                        characterController.radius = 2.6f;
                        characterController.height = 8.55f;                        
                    }
                }
                else
                {
                    CancelInvoke("FellDownContinuousInjury");                    
                    CancelInvoke("PoisonGas");

                    isParachuting = false;
                                        
                    humanControl.Reset();

                    RandomGet3Equipments();
                    RandomGet3Weapons();
                    WeaponsSupply();
                    MedicineSupply();
                    
                    humanActionTrigger.Reset();
                    humanSprayOfWaterTrigger.Reset();
                                        
                    humanProperty.nowHp = humanProperty.maxHp;
                    humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

                    // The respawned AI's bar is recoloured against the local player's team, deep
                    // blue for the same army group on a different team, or red otherwise.
                    if (armyGroupID == PlayerInformation.MyArmyGroupID)
                    {
                        if (teamID == PlayerInformation.MyTeamID)
                        {
                            humanUIs.hpUI.BlueColor();
                            teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp, false);
                        }
                        else
                        {
                            humanUIs.hpUI.DeepBlueColor();
                        }
                    }
                    else
                    {
                        humanUIs.hpUI.RedColor();
                    }
                }                
            }            

            // 其他人
            photonView.RPC("RPCRespawn", PhotonTargets.Others,transform.position);
        }
    }

    [PunRPC]
    void RPCRespawn(Vector3 respawnPosition)
    {        
        // Remote side of Respawn: it moves the human to the owner's respawn position, restores HP,
        // UI and body, and recolours the bar by relation to the local player. Parachute 2 is
        // rebuilt here too.
        dead = false;
        transform.position = respawnPosition;
        humanFireControlSystem.Respawn();
        OpenBodyRenderer();     
        OpenUI();        
        isFellDown = false;
        humanProperty.nowHp = humanProperty.maxHp;
        humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

        if (armyGroupID == PlayerInformation.MyArmyGroupID)
        {
            if (teamID == PlayerInformation.MyTeamID)
            {
                humanUIs.hpUI.BlueColor();
                teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp, false);
            }
            else
            {
                humanUIs.hpUI.DeepBlueColor();
            }
        }
        else
        {
            humanUIs.hpUI.RedColor();
        }

        if (usingParachute == 2)
        {
            GetComponent<HumanIndividuality>().InstantiateParachute(usingParachute, parachuteInstantiatePoint.transform);
            characterController.center = new Vector3(0, -0.14f, 0);
            characterController.radius = 2.6f;
            characterController.height = 8.55f;            
        }
    }

    void DelayDie()
    {    
        // Only the owner may remove the networked object; PhotonNetwork.Destroy then removes it on
        // every client.
        if (photonView.isMine)
        {                          
            PhotonNetwork.Destroy(gameObject);
        }
    }

    public void ForceDie()
    {
        // Forces a death with isDisconnect set. A seated human in an intact car is only asked to
        // leave it and does not die here. Otherwise a hit within the last 70 s credits that
        // attacker and cause, and an older one gives the death to "-1" with cause 0.
        if (nowCar != null)
        {
            if (nowCar.beDestroy == false)
            {
                GetOffCar_Request();
            }
            else
            {
                if (Time.time - lastBeHitTime < 70f)
                {

                    if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                    {
                        photonView.RPC("Die", PhotonTargets.All, lastAttackerID, (int)lastDeathCauses, lastBeHitAttackEffect,true);
                    }
                    else
                    {
                        photonView.RPC("Die", PhotonTargets.AllBuffered, lastAttackerID, (int)lastDeathCauses, lastBeHitAttackEffect,true);
                    }
                }
                else
                {
                    if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                    {
                        photonView.RPC("Die", PhotonTargets.All, "-1", 0, 0, true);
                    }
                    else
                    {
                        photonView.RPC("Die", PhotonTargets.AllBuffered, "-1", 0, 0, true);
                    }
                }
            }        
        }
        else
        {
            if (Time.time - lastBeHitTime < 70f)
            {

                if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                {
                    photonView.RPC("Die", PhotonTargets.All, lastAttackerID, (int)lastDeathCauses, lastBeHitAttackEffect,true);
                }
                else
                {
                    photonView.RPC("Die", PhotonTargets.AllBuffered, lastAttackerID, (int)lastDeathCauses, lastBeHitAttackEffect,true);
                }
            }
            else
            {
                if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                {
                    photonView.RPC("Die", PhotonTargets.All, "-1", 0, 0, true);
                }
                else
                {
                    photonView.RPC("Die", PhotonTargets.AllBuffered, "-1", 0, 0, true);
                }
            }
        }                
    }
    
    void DestroyObj()
    {
        Destroy(gameObject);
    }
        
    public void ForceDestroyObj()
    {
        // The pooled HP UI is recycled before the object is destroyed.
        humanUIs.RecycleHpUI();
        Destroy(gameObject);
    }

    void CheckHeight()
    {
        // Polled each second for the local player during a match; falling to y -100 or lower on
        // foot counts as drowning.
        if (transform.position.y <= -100)
        {
            if (nowCar == null)
            {
                Drowned();
            }          
        }
    }

    // 申请进入汽车
    public void GetOnCar_Request()
    {
        // Asks the nearest car found by the action trigger for a seat. The car answers by calling
        // GetOnCar with the seat index it assigns.
        humanActionTrigger.nearestCar.GetComponent<Car>().GetOnCar_Request(photonView.viewID);        
    }

    [PunRPC]
    public void GetOnCar(int _seatIndex,int carViewID)
    {
        // Refused while knocked down, dead, given seat -1, or for a destroyed car. A human not
        // already seated hides its body, triggers and UI, is parented to the seat and hands aiming
        // to the seat's turret. The master client then relays the call: buffered in the waiting
        // room so late joiners see occupants, unbuffered during a match.
        if (isFellDown == true)
        {
            return;
        }
        if (dead == true)
        {
            return;
        }

        if (_seatIndex == -1)
        {
            return;
        }

        Car theCar = PhotonView.Find(carViewID).GetComponent<Car>();
        if (theCar.beDestroy == true)
        {
            return;
        }

        if (nowCar == null)
        {
            CloseUI();

            nowCar = theCar;
            seatIndex = _seatIndex;
            nowCarSeatAndTurret = nowCar.GetCarSeatAndTurret(seatIndex);
            humanFireControlSystem.GetOnCar(nowCarSeatAndTurret.turret, nowCar.carCore);
            humanControl.GetOnCar(nowCarSeatAndTurret.turret);           

            if (isMine)
            {
                characterController.enabled = false;
                theCar.GetComponent<ItemDescription>().Hide();                
            }

            bodys.SetActive(false);
            myBodyTrigger.enabled = false;
            coreTrigger.gameObject.SetActive(false);

            // Seat index 0 drives. The driver's turret is hidden, and the driving client takes
            // Photon ownership of the car so its own physics updates are the ones synced.
            if (nowCarSeatAndTurret.index == 0)
            {
                nowCarSeatAndTurret.turret.gameObject.SetActive(false);
                nowCar.DriverOnLine(isMine);

                // 控制权
                if (photonView.isMine == true)
                {
                    if (nowCar.photonView.owner != PhotonNetwork.player)
                    {
                        nowCar.photonView.TransferOwnership(PhotonNetwork.player);
                    }                    
                }
                if (isMine && nowCar.carTurbo != null)
                {
                    humanPlayerControl.gameItemButtonCenter.ShwoCarTurboButton(nowCar.carTurbo.GetTime());
                }

                if (isMine && nowCar.carJump != null)
                {
                    humanPlayerControl.gameItemButtonCenter.ShwoCarJumpButton(nowCar.carJump.GetTime());
                }
            }
            else
            {
                nowCarSeatAndTurret.turret.gameObject.SetActive(true);
            }
            nowCar.GetOnCar(seatIndex, this);
            humanActionTrigger.CloseTrigger();
            // The human is parented to the seat and its body rotation zeroed, so it rides with the
            // car. networkHuman is disabled so its own position sync does not fight the parent.
            transform.position = nowCarSeatAndTurret.seat.position;
            transform.parent = nowCarSeatAndTurret.seat;
            transform.localEulerAngles = nowCarSeatAndTurret.seat.localEulerAngles;
            bodys.transform.localEulerAngles = Vector3.zero;

            if (isMine)
            {
                humanPlayerControl.gameItemButtonCenter.ShowGetOffCarButton();
                gameCamera.getOnCar = true;
                if (nowCarSeatAndTurret.index == 0)
                {
                    humanPlayerControl.gameItemButtonCenter.DriverMode();
                }
                else
                {
                    humanPlayerControl.gameItemButtonCenter.PassengerMode();
                }

            }

            ExitPoisonGas();
            networkHuman.enabled = false;
            networkHuman.SetPosition(nowCarSeatAndTurret.seat.position);
        }

        if (PhotonNetwork.isMasterClient)
        {
            if (GameManager.gameState == GameState.WaittingRoom)
            {
                photonView.RPC("GetOnCar", PhotonTargets.OthersBuffered, _seatIndex, carViewID);
            }
            else
            {
                photonView.RPC("GetOnCar", PhotonTargets.Others, _seatIndex, carViewID);
            }
            
        }
    }

    /// <summary>
    /// The same seating logic as GetOnCar but without the master-client relay, so the caller is
    /// responsible for running it on each client.
    /// </summary>
    public void GetOnCar_CaptureMode(int _seatIndex, int carViewID)
    {
        if (isFellDown == true)
        {
            return;
        }
        if (dead == true)
        {
            return;
        }

        if (_seatIndex == -1)
        {
            return;
        }

        Car theCar = PhotonView.Find(carViewID).GetComponent<Car>();
        if (theCar.beDestroy == true)
        {
            return;
        }

        if (nowCar == null)
        {
            CloseUI();

            nowCar = theCar;
            seatIndex = _seatIndex;
            nowCarSeatAndTurret = nowCar.GetCarSeatAndTurret(seatIndex);
            humanFireControlSystem.GetOnCar(nowCarSeatAndTurret.turret, nowCar.carCore);
            humanControl.GetOnCar(nowCarSeatAndTurret.turret);

            if (isMine)
            {
                characterController.enabled = false;
                theCar.GetComponent<ItemDescription>().Hide();
            }

            bodys.SetActive(false);
            myBodyTrigger.enabled = false;
            coreTrigger.gameObject.SetActive(false);

            if (nowCarSeatAndTurret.index == 0)
            {
                nowCarSeatAndTurret.turret.gameObject.SetActive(false);
                nowCar.DriverOnLine(isMine);

                // 控制权
                if (photonView.isMine == true)
                {
                    if (nowCar.photonView.owner != PhotonNetwork.player)
                    {
                        nowCar.photonView.TransferOwnership(PhotonNetwork.player);
                    }
                }
                if (isMine && nowCar.carTurbo != null)
                {
                    humanPlayerControl.gameItemButtonCenter.ShwoCarTurboButton(nowCar.carTurbo.GetTime());
                }

                if (isMine && nowCar.carJump != null)
                {
                    humanPlayerControl.gameItemButtonCenter.ShwoCarJumpButton(nowCar.carJump.GetTime());
                }
            }
            else
            {
                nowCarSeatAndTurret.turret.gameObject.SetActive(true);
            }
            nowCar.GetOnCar(seatIndex, this);
            humanActionTrigger.CloseTrigger();
            transform.position = nowCarSeatAndTurret.seat.position;
            transform.parent = nowCarSeatAndTurret.seat;
            transform.localEulerAngles = nowCarSeatAndTurret.seat.localEulerAngles;
            bodys.transform.localEulerAngles = Vector3.zero;

            if (isMine)
            {
                humanPlayerControl.gameItemButtonCenter.ShowGetOffCarButton();
                gameCamera.getOnCar = true;
                if (nowCarSeatAndTurret.index == 0)
                {
                    humanPlayerControl.gameItemButtonCenter.DriverMode();
                }
                else
                {
                    humanPlayerControl.gameItemButtonCenter.PassengerMode();
                }

            }

            ExitPoisonGas();
            networkHuman.enabled = false;
            networkHuman.SetPosition(nowCarSeatAndTurret.seat.position);
        }        
    }

    // 申请离开汽车
    public void GetOffCar_Request()
    {
        // Asks the car to release this seat. The car answers through GetOffCar.
        nowCar.GetOffCar_Request(seatIndex, photonView.viewID);
    }

    [PunRPC]
    public void GetOffCar(int _seatIndex, int carViewID)
    {
        // Unseats the human: it releases driver control when leaving seat 0, restores triggers,
        // body and controller, and places the human at the exit point. The owner asks the car for
        // a free exit point; others use the seat's fixed getOffPoint. The master client relays it
        // like GetOnCar. A human who reached 0 HP while seated is knocked down here, which
        // completes the in-car paths of Poison and BeBurn.
        if (nowCar != null)
        {
            seatIndex = _seatIndex;
            nowCar = PhotonView.Find(carViewID).GetComponent<Car>();
            nowCarSeatAndTurret = nowCar.GetCarSeatAndTurret(seatIndex);
            humanFireControlSystem.GetOffCar();
            humanControl.GetOffCar();
            
            if (nowCarSeatAndTurret.index == 0)
            {                
                nowCar.DriverOffLine();               
            }
            humanActionTrigger.OpenTrigger();


            Vector3 nowPostion = Vector3.zero;
            if (isMine)
            {
                nowPostion = nowCar.FindGetOffCarPoint(seatIndex);

                humanPlayerControl.gameItemButtonCenter.HideCarTurboButton();
                humanPlayerControl.gameItemButtonCenter.HideCarJumpButton();
            }
            else
            {
                nowPostion = nowCarSeatAndTurret.getOffPoint.position;
            }
            transform.position = nowPostion;
            transform.parent = null;
            transform.eulerAngles = Vector3.zero;

            if (isMine)
            {
                characterController.enabled = true;
            }

            bodys.SetActive(true);
            myBodyTrigger.enabled = true;
            coreTrigger.gameObject.SetActive(true);

            if (isMine)
            {
                humanPlayerControl.gameItemButtonCenter.HideGetOffCarButton();
                humanPlayerControl.gameItemButtonCenter.HumanMode();
                gameCamera.getOnCar = false;
            }
            nowCarSeatAndTurret.turret.gameObject.SetActive(true);
            nowCar.GetOffCar(seatIndex);
            nowCar = null;

            // UI reopens only where this human is visible or owned, so off-screen remote humans do
            // not show bars on leaving a car.
            if (visible || isMine)
            {
                OpenUI();
            }            

            networkHuman.enabled = true;
            networkHuman.SetPosition(nowPostion);      
        }

        if (PhotonNetwork.isMasterClient)
        {
            if (GameManager.gameState == GameState.WaittingRoom)
            {
                photonView.RPC("GetOffCar", PhotonTargets.OthersBuffered, _seatIndex, carViewID);
            }
            else
            {
                photonView.RPC("GetOffCar", PhotonTargets.Others, _seatIndex, carViewID);
            }
        }
        if (GameManager.gameState == GameState.Playing)
        {
            if (humanProperty.nowHp == 0)
            {
                FellDown();
            }
        }
    }

    public void ForceGetOffCar()
    {
        // Local-only exit with no car request and no relay, used when the caller handles
        // synchronisation. Unlike GetOffCar it also re-enables humanControl.
        if (nowCar != null)
        {           
            nowCarSeatAndTurret = nowCar.GetCarSeatAndTurret(seatIndex);
            humanFireControlSystem.GetOffCar();
            humanControl.GetOffCar();

            if (nowCarSeatAndTurret.index == 0)
            {               
                nowCar.DriverOffLine();
            }
            humanActionTrigger.OpenTrigger();


            Vector3 nowPostion = Vector3.zero;
            if (isMine)
            {
                nowPostion = nowCar.FindGetOffCarPoint(seatIndex);

                humanPlayerControl.gameItemButtonCenter.HideCarTurboButton();
                humanPlayerControl.gameItemButtonCenter.HideCarJumpButton();
            }
            else
            {
                nowPostion = nowCarSeatAndTurret.getOffPoint.position;
            }
            transform.position = nowPostion;
            transform.parent = null;
            transform.eulerAngles = Vector3.zero;

            if (isMine)
            {
                characterController.enabled = true;
            }

            bodys.SetActive(true);
            myBodyTrigger.enabled = true;
            humanControl.enabled = true;
            coreTrigger.gameObject.SetActive(true);

            if (isMine)
            {
                humanPlayerControl.gameItemButtonCenter.HideGetOffCarButton();
                humanPlayerControl.gameItemButtonCenter.HumanMode();
                gameCamera.getOnCar = false;
            }
            nowCarSeatAndTurret.turret.gameObject.SetActive(true);
            nowCar.GetOffCar(seatIndex);
            nowCar = null;

            if (visible || isMine)
            {
                OpenUI();
            }            

            networkHuman.enabled = true;
            networkHuman.SetPosition(nowPostion);           
        }
    }

    public void PickItem_Request()
    {
        // Checks capacity before asking the master, so a full slot shows a tip instead of sending
        // a request. Primary-weapon checks return 0 for room, 1 for full and 2 for the one-Molotov
        // limit. Medical items are always requested, and any other item name is ignored.
        if (humanActionTrigger.nearestItem)
        {            
            GameItem gameItem = humanActionTrigger.nearestItem.GetComponent<GameItem>();
            if(gameItem.equipment != null)
            {
                if(backpack.EquipmentBackpackIsFull() == false)
                {
                    PickItem_Request(gameItem.id);
                }
                else
                {
                    gameManager.gamePlayingMenu.ShowTipsBackpackWasFull();
                }
                
            }
            else
            {
                switch(gameItem.gameItemName)
                {
                    case GameItemName.Pistol:                    
                    case GameItemName.Revolver:
                    case GameItemName.SawnOffShotgun:
                        if (backpack.SecondaryWeapnBackpackIsFull(gameItem.gameBackpackItemInfo) == false)
                        {
                            PickItem_Request(gameItem.id);
                        }
                        else
                        {
                            gameManager.gamePlayingMenu.ShowTipsSecondaryWeaponWasFull();
                        }
                        break;

                    case GameItemName.Shotgun:
                    case GameItemName.AK47:
                    case GameItemName.GatlingGun:
                    case GameItemName.Molotov:
                    case GameItemName.RPG:
                    case GameItemName.SniperRifle:
                    case GameItemName.SniperRifle2:
                        int fullIndex = backpack.PrimaryWeapnBackpackIsFull(gameItem.gameBackpackItemInfo);
                        if (fullIndex == 0)
                        {
                            PickItem_Request(gameItem.id);
                        }
                        else if(fullIndex == 1)
                        {
                            gameManager.gamePlayingMenu.ShowTipsPrimaryWeaponWasFull();
                        }else if(fullIndex == 2)
                        {
                            gameManager.gamePlayingMenu.ShowTipsOnlyOneMolotovCanBeCarried();
                        }
                        break;

                    case GameItemName.Medkit:
                    case GameItemName.Bandage:
                    case GameItemName.EnergyDrink:
                        PickItem_Request(gameItem.id);
                        break;
                }
            }
        }
    }

    public void GetItem(int gameItemID)
    {
        // Runs for the picking human on the master client and, through the callback, on every
        // other client, so all backpacks agree. bePick is set before any check, so later requests
        // for the same item are rejected. Non-equipment items are removed from CreateManager
        // whatever the result; the result codes 1 and 2 only show tips to the owner.
        GameItem gameItem = createManager.FindGameItem(gameItemID);
        if (gameItem == null)
        {
            return;
        }
        gameItem.bePick = true;

        if (gameItem.equipment != null)
        {
            if (backpack.GetEquipment(gameItem.equipment) == true)
            {
                gameItem.BePick();
            }
            else
            {
                if (isMine)
                {
                    gameManager.gamePlayingMenu.ShowTipsBackpackWasFull();
                }
            }
        }
        else
        {
            switch (backpack.GetItem(gameItem.gameBackpackItemInfo))
            {
                case 0:                    
                    gameItem.BePick();

                    break;
                case 1:
                    if (isMine)
                    {
                        gameManager.gamePlayingMenu.ShowTipsPrimaryWeaponWasFull();
                    }
                    break;
                case 2:
                    if (isMine)
                    {
                        gameManager.gamePlayingMenu.ShowTipsSecondaryWeaponWasFull();
                    }
                    break;
            }
            createManager.RemoveGameItem(gameItemID);
        }
    }

    public void PickItem_Request(int gameItemID)
    {
        // Non-master clients send the request to the master; the master handles it directly.
        if (PhotonNetwork.isMasterClient == false)
        {            
            photonView.RPC("PickItem_RequestToMasterClient", PhotonTargets.MasterClient, gameItemID);
        }
        else
        {
            PickItem_RequestToMasterClient(gameItemID);
        }
    }

    [PunRPC]
    public void PickItem_RequestToMasterClient(int gameItemID)
    {        
        // The master arbitrates pickups. Because GetItem sets bePick synchronously, a second
        // request for the same item arriving later is dropped, and only the first picker's GetItem
        // is relayed to others.
        GameItem gameItem = createManager.FindGameItem(gameItemID);
        if (gameItem != null)
        {            
            if (gameItem.bePick == false)
            {
                GetItem(gameItemID);
                photonView.RPC("PickItem_RequestCallBack", PhotonTargets.Others, gameItemID);
            }
        }
    }

    [PunRPC]
    public void PickItem_RequestCallBack(int gameItemID)
    {
        GetItem(gameItemID);
    }

    public void Throw(int index,float joystickCenterDistance)
    {
        // Switches to the throwable in the slot and throws only if it is ready and not reloading;
        // the joystick distance is passed through to the fire-control system.
        if (!dead)
        {
            humanFireControlSystem.ChangeWeapon(backpack.gameBackpackItemInfos_Weapon[index].weapon);
            if (humanFireControlSystem.weapon.CheckIsReady() == true)
            {
                if (humanFireControlSystem.weapon.reloading == false)
                {
                    humanFireControlSystem.Throw(index,joystickCenterDistance);
                }
            }
        }
    }

    [PunRPC]
    public void RPCThrow(int _index,int _gameItemName,Vector3 force,Vector3 position,Vector3 eulerAngles)
    {
        // A remote copy may not have created the weapon object for this slot yet, so it is created
        // on demand with 6 as the second argument before replaying the owner's force, position and
        // angles.
        if (backpack.gameBackpackItemInfos_Weapon[_index].weapon == null)
        {
            backpack.gameBackpackItemInfos_Weapon[_index].weapon = backpack.InstantiateWeapon((GameItemName)_gameItemName, 6);
        }
        humanFireControlSystem.ChangeWeapon(backpack.gameBackpackItemInfos_Weapon[_index].weapon);
        humanFireControlSystem.RPCThrow(force,position,eulerAngles);
    }

    public void OpenFire(int index,bool autoAimNearest)
    {
        // Validates the current target before shooting. No target leads to an optional auto-aim
        // search. A target that is no longer visible or a dead human is cleared and optionally
        // replaced. A human in a car is swapped for the car's core, so shots hit the vehicle. The
        // shot animation plays even when the weapon is not ready.
        if (!dead)
        {
            if (humanFireControlSystem.targetInfo.coreTrigger == null)
            {
                if (autoAimNearest == true)
                {
                    humanFireControlSystem.GetNearestEnemy();
                }
            }
            else
            {
                if (!GameCommonlyMethod.CheckVisible(humanFireControlSystem.targetInfo.coreTrigger))
                {
                    humanFireControlSystem.targetInfo.coreTrigger = null;
                    if (autoAimNearest == true)
                    {
                        humanFireControlSystem.GetNearestEnemy();
                    }
                }
                else
                {                    
                    if (humanFireControlSystem.targetInfo.targetType == "Human")
                    {
                        Human enemyHuman = humanFireControlSystem.targetInfo.coreTrigger.parent.GetComponent<Human>();
                        if (enemyHuman.dead == true)
                        {
                            humanFireControlSystem.targetInfo.coreTrigger = null;
                            // 如果之前目标死亡，则重新找目标.
                            if (autoAimNearest == true)
                            {
                                humanFireControlSystem.GetNearestEnemy();
                            }
                        }
                        else
                        {
                            if (enemyHuman.nowCar != null)
                            {
                                humanFireControlSystem.targetInfo.SetTarget(enemyHuman.nowCar.carCore, "Car");
                            }
                        }
                    }
                    
                }
            }

            humanFireControlSystem.ChangeWeapon(backpack.gameBackpackItemInfos_Weapon[index].weapon);
            humanAnimation.Shot(backpack.gameBackpackItemInfos_Weapon[index].weapon.gameItemName);
            if (humanFireControlSystem.weapon.CheckIsReady() == true)
            {
                if (humanFireControlSystem.weapon.reloading == false)
                {
                    GameItemName gameItemName = backpack.gameBackpackItemInfos_Weapon[index].weapon.gameItemName;
                    // A random seed from 0 to 9999 is shared with remote copies, so their replay
                    // of the shot can reproduce the same spread.
                    int randomSeed = Random.Range(0, 10000);
                    humanFireControlSystem.OpenFire(index, randomSeed);
                    // The owner sends one of two RPCOpenFire overloads: with a target, the
                    // target's root view ID, its type and the look direction; without one, only
                    // the body or turret forward direction.
                    if (isMine)
                    {
                        if (humanFireControlSystem.targetInfo.coreTrigger)
                        {
                            photonView.RPC("RPCOpenFire", PhotonTargets.Others, index, humanFireControlSystem.targetInfo.targetRootPhotonView.viewID, humanFireControlSystem.targetInfo.targetType, humanControl.lookDirection, (int)gameItemName, randomSeed);
                        }
                        else
                        {
                            if (nowCar == null)
                            {
                                photonView.RPC("RPCOpenFire", PhotonTargets.Others, index, humanFireControlSystem.body.forward, (int)gameItemName);
                            }
                            else
                            {
                                photonView.RPC("RPCOpenFire", PhotonTargets.Others, index, humanFireControlSystem.turret.forward, (int)gameItemName);
                            }
                        }
                    }
                }
            }
        }
    }
    
    public void OpenFire_AI(int index, bool autoAimNearest)
    {
        // AI variant of OpenFire. A target farther than 40 units (squared distance above 1600) is
        // dropped instead of being tested for screen visibility, and a dead target is not checked
        // for.
        if (!dead)
        {
            if (humanFireControlSystem.targetInfo.coreTrigger == null)
            {
                if (autoAimNearest == true)
                {
                    humanFireControlSystem.GetNearestEnemy_AI();
                }
            }
            else
            {
                if ((humanFireControlSystem.targetInfo.coreTrigger.position - transform.position).sqrMagnitude > 1600) //40 * 40
                {
                    humanFireControlSystem.targetInfo.coreTrigger = null;
                    if (autoAimNearest == true)
                    {
                        humanFireControlSystem.GetNearestEnemy_AI();
                    }
                }
                else
                {                    
                    if (humanFireControlSystem.targetInfo.targetType == "Human")
                    {
                        Human enemyHuman = humanFireControlSystem.targetInfo.coreTrigger.parent.GetComponent<Human>();
                        if (enemyHuman.nowCar != null)
                        {
                            humanFireControlSystem.targetInfo.SetTarget(enemyHuman.nowCar.carCore, "Car");
                        }
                    }
                }
            }

            humanFireControlSystem.ChangeWeapon(backpack.gameBackpackItemInfos_Weapon[index].weapon);

            humanAnimation.Shot(backpack.gameBackpackItemInfos_Weapon[index].weapon.gameItemName);

            if (humanFireControlSystem.weapon.CheckIsReady() == true)
            {
                if (humanFireControlSystem.weapon.reloading == false)
                {
                    GameItemName gameItemName = backpack.gameBackpackItemInfos_Weapon[index].weapon.gameItemName;
                    int randomSeed = Random.Range(0, 10000);
                    humanFireControlSystem.OpenFire(index, randomSeed);
                    if (isMine)
                    {
                        if (humanFireControlSystem.targetInfo.coreTrigger)
                        {
                            photonView.RPC("RPCOpenFire", PhotonTargets.Others, index, humanFireControlSystem.targetInfo.targetRootPhotonView.viewID, humanFireControlSystem.targetInfo.targetType, humanControl.lookDirection, (int)gameItemName, randomSeed);
                        }
                        else
                        {
                            if (nowCar == null)
                            {
                                photonView.RPC("RPCOpenFire", PhotonTargets.Others, index, humanFireControlSystem.body.forward, (int)gameItemName);
                            }
                            else
                            {
                                photonView.RPC("RPCOpenFire", PhotonTargets.Others, index, humanFireControlSystem.turret.forward, (int)gameItemName);
                            }
                        }
                    }
                }
            }
        }
    }

    [PunRPC]
    public void RPCOpenFire(int _index, Vector3 _lookDirection, int _gameItemName)
    {
        // Remote replay without a target. If the slot holds a different weapon than the owner
        // fired, it is destroyed and replaced, so the right weapon's effects play.
        if (backpack.gameBackpackItemInfos_Weapon[_index].weapon == null)
        {
            backpack.gameBackpackItemInfos_Weapon[_index].weapon = backpack.InstantiateWeapon((GameItemName)_gameItemName, 6);
        }
        if ((int)backpack.gameBackpackItemInfos_Weapon[_index].weapon.gameItemName != _gameItemName)
        {
            Destroy(backpack.gameBackpackItemInfos_Weapon[_index].weapon);
            backpack.gameBackpackItemInfos_Weapon[_index].weapon = backpack.InstantiateWeapon((GameItemName)_gameItemName, 6);
        }

        humanFireControlSystem.ChangeWeapon(backpack.gameBackpackItemInfos_Weapon[_index].weapon);
        humanAnimation.Shot(backpack.gameBackpackItemInfos_Weapon[_index].weapon.gameItemName);
        humanControl.LookAtOnce(_lookDirection);
        humanFireControlSystem.OpenFire();
    }

    [PunRPC]
    public void RPCOpenFire(int _index,int _targetViewID, string _targetType, Vector3 _lookDirection, int _gameItemName, int _randomSeed)
    {
        // Remote replay with a target. The view ID is resolved back to the car core or human core
        // trigger; if that object no longer exists here, the shot is fired with a null target and
        // the owner's seed.
        if(backpack.gameBackpackItemInfos_Weapon[_index].weapon == null)
        {
            backpack.gameBackpackItemInfos_Weapon[_index].weapon = backpack.InstantiateWeapon((GameItemName)_gameItemName, 6);
        }
        if((int)backpack.gameBackpackItemInfos_Weapon[_index].weapon.gameItemName != _gameItemName)
        {
            Destroy(backpack.gameBackpackItemInfos_Weapon[_index].weapon);
            backpack.gameBackpackItemInfos_Weapon[_index].weapon = backpack.InstantiateWeapon((GameItemName)_gameItemName, 6);
        }        
        
        humanFireControlSystem.ChangeWeapon(backpack.gameBackpackItemInfos_Weapon[_index].weapon);
        humanAnimation.Shot(backpack.gameBackpackItemInfos_Weapon[_index].weapon.gameItemName);

        Transform tr = null;
        switch (_targetType)
        {
            case "Car":
                if (PhotonView.Find(_targetViewID))
                {
                    tr = PhotonView.Find(_targetViewID).GetComponent<Car>().carCore; 
                }
                break;
            case "Human":
                if (PhotonView.Find(_targetViewID))
                {
                    tr = PhotonView.Find(_targetViewID).GetComponent<Human>().coreTrigger;
                }                
                break;
        }
        humanControl.LookAtOnce(_lookDirection);
        humanFireControlSystem.OpenFire(tr, _randomSeed);        
    }
    
    public void CloseBodyRenderer()
    {
        // Disables renderers rather than the GameObjects, so colliders and scripts under bodys
        // keep running. It does nothing while seated or already hidden.
        if (!nowCar && isShowBody == true)
        {
            isShowBody = false;
            Renderer[] renderers = bodys.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].enabled = false;
            }   
        }                    
    }

    public void OpenBodyRenderer()
    {
        // Will not show the body while on a plane, seated or dead, which is why Parachuting clears
        // onPlane before calling it.
        if (!onPlane && !nowCar && !dead && isShowBody == false)
        {
            isShowBody = true;
            Renderer[] renderers = bodys.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].enabled = true;
            }
        }       
    }

    public void CloseUI()
    {
        // Hides the floating UI once; a seated human's UI is handled by the car paths instead.
        if (!nowCar && isShowUI == true)
        {
            isShowUI = false;          
            humanUIs.Hide();
        }  
    }

    public void OpenUI()
    {
        // Stays closed while dead, seated or force-hidden by the character-7 idle rule.
        if (!nowCar && !dead && isForceHpUI == false && isShowUI == false)
        {
            isShowUI = true;
            humanUIs.Show();
        }  
    }

    /// <summary>
    /// 有控制权则调用。
    /// </summary>
    public void UnityFixedUpdate()
    {
        // Called for humans this client controls (per the existing note). It runs movement, picks
        // run or idle from horizontal displacement since the last step, and applies the
        // character-7 idle hiding, minimap sign sync and parachute scaling.
        humanControl.UnityFixedUpdate();

        tempPosition1 = transform.position;
        tempposition2 = lastPosition;
        tempPosition1.y = 0;
        tempposition2.y = 0;
        // Run versus idle uses a squared threshold of 0.0001, that is 0.01 units of horizontal
        // movement per fixed step. Vertical motion such as falling is ignored.
        distanceSqr = (tempPosition1 - tempposition2).sqrMagnitude;
        if (!nowCar && distanceSqr >= 0.0001f)
        {
            if (isMine == false)
            {
                if (Time.time - time > 0.1f)
                {
                    time = Time.time;
                    if (humanAnimation != null)
                    {
                        humanAnimation.Run();
                    }
                }
            }
            else
            {
                if (humanAnimation != null)
                {
                    humanAnimation.Run();
                }
            }

            if (humanAudio != null)
            {
                if (humanControl.isGrounded)
                {
                    humanAudio.PlayFootsteps(isMine);
                }
                else
                {
                    humanAudio.StopFootsteps();
                }
            }
        }
        else
        {
            if (isMine == false)
            {
                if (Time.time - time > 0.1f)
                {
                    time = Time.time;
                    if (humanAnimation != null)
                    {
                        humanAnimation.Idle();
                    }
                }
            }
            else
            {
                if (humanAnimation != null)
                {
                    humanAnimation.Idle();
                }
            }

            if (humanAudio != null)
            {
                humanAudio.StopFootsteps();
            }
        }

        // Character 7 hides its HP UI after 3 s of near-stillness (squared movement ≤ 0.01, about
        // 0.1 units per step). Moving again clears the forced hide, and only the owner reopens its
        // own UI.
        if (usingCharacter == 7)
        {
            if (distanceSqr <= 0.01f)
            {
                if (isForceHpUI == false && !IsInvoking("ForceHideHpUI"))
                {
                    Invoke("ForceHideHpUI", 3);
                }
            }
            else
            {
                if (isForceHpUI == true)
                {
                    isForceHpUI = false;
                    CancelInvoke("ForceHideHpUI");
                    if (isMine)
                    {
                        OpenUI();
                    }
                }
            }
        }

        lastPosition = transform.position;

        if (miniMap_Sign_Player)
        {
            miniMap_Sign_Player.SetPositionAndRotation(transform.position, bodys.transform.rotation);
        }

        // Below height 250 the parachute opens. The body scales linearly with height as 1 +
        // 0.023333333 × y, clamped at y ≥ 0: y 300 gives about 8.0, y 100 gives about 3.33, and y
        // 0 gives 1.
        if (isParachuting)
        {
            if(transform.position.y < 250)
            {
                isParachuting = true;
                OpenParachute();
            }

            bodys.transform.localScale = Vector3.one * ((0.023333333f * ((transform.position.y<0)?0: transform.position.y)) + 1.0f);
        }
    }

    void ForceHideHpUI()
    {
        // Marks the UI as force-hidden before closing it, so OpenUI refuses to reopen until
        // movement clears the flag.
        isForceHpUI = true;
        CloseUI();
    }

    /// <summary>
    /// 有控制权则调用。
    /// </summary>
    public void UnityUpdate()
    {
        // Ticks fire control, status effects and properties each frame. The grounded and animation
        // check runs only while visible, to spare off-screen humans.
        humanFireControlSystem.UnityUpdate();
        humanStatus.UnityUpdate();
        humanProperty.UnityUpdate();

        if (visible)
        {
            humanControl.CheckIsGroundedAndPlayAnimation();
        }
    }

    public void UnityLateUpdate()
    {
        // Taken after all other updates, so GetVelocityAndDirection measures the movement made
        // since the end of the previous frame.
        anticipationPosition = transform.position;
    }

    public VelocityAndDirection GetVelocityAndDirection()
    {
        // Speed is the distance since the LateUpdate snapshot divided by deltaTime. For example,
        // 0.5 units with deltaTime 0.02 gives 25 units per second. No movement yields a speed of 0
        // and a zero direction vector.
        return new VelocityAndDirection((transform.position - anticipationPosition).magnitude * (1.0f / Time.deltaTime), (transform.position - anticipationPosition).normalized);
    }

    public void DestroyMiniMapSign()
    {
        // Removes only other humans' minimap signs; the local player's own sign is kept.
        if (!isMine)
        {
            if (miniMap_Sign_Player)
            {
                Destroy(miniMap_Sign_Player.gameObject);
            }
        }
    }

    void GetOnPlane()
    {
        // Battle Royale start: the human is parented to the tagged Airplane at its position, and
        // onPlane keeps the body hidden until Parachuting.
        onPlane = true;
        Transform planeTransform = GameObject.FindWithTag("Airplane").transform;
        if (planeTransform) {
            transform.parent = planeTransform;
            transform.position = planeTransform.position;
        }
    }

    public void GetOnPlane(Transform plane)
    {
        // Used by Battlefield respawn to ride the helicopter spawn point given by the respawn
        // system.
        onPlane = true;
        transform.parent = plane;
        transform.position = plane.position;
    }

    public void Parachuting()
    {
        // Detaches from the plane, shows the body and switches controls to parachuting. The owner
        // broadcasts buffered with its position, so late joiners also see the jump.
        onPlane = false;
        isParachuting = true;
        transform.parent = null;
        transform.eulerAngles = Vector3.zero;
        OpenBodyRenderer();
        humanControl.ParachutingMode();

        if (isMine)
        {
            GameItemButtonCenter gameItemButtonCenter = GameObject.FindWithTag("GameButtonCenter").GetComponent<GameItemButtonCenter>();
            gameItemButtonCenter.ParachuteMode();
            gameCamera.SetTarget(transform);

            photonView.RPC("RPCParachuting", PhotonTargets.OthersBuffered, id,transform.position);
        }
    }

    [PunRPC]
    void RPCParachuting(string playerID,Vector3 position)
    {
        // Activates the object first, since a remote copy may have been inactive while on the
        // plane. It then applies the owner's jump position and announces a teammate's jump outside
        // Battlefield.
        gameObject.SetActive(true);
        onPlane = false;
        isParachuting = true;
        transform.parent = null;
        transform.eulerAngles = Vector3.zero;
        transform.position = position;
        OpenBodyRenderer();

        if (GameManager.gameState == GameState.Playing && GameManager.gameMode != GameMode.BattlefieldMode)
        {
            if (teamID == PlayerInformation.MyTeamID)
            {
                HumanIdNameColor humanIdNameColor = teammateManager.FindHumanIdNameColorByID(playerID);
                if (humanIdNameColor != null)
                {
                    broadcastSystem.AddNewBroadcastMessage(Localization.Get("Your teammate", true) + " " + humanIdNameColor.textColor + humanIdNameColor.name + " [ffffff]" + Localization.Get("leave the plane", true));
                }
            }
        }        
    }

    void OpenParachute()
    {        
        // Shows the parachute attached to the instantiate point. UnityFixedUpdate calls this on
        // each fixed step below height 250 while parachuting.
        parachuteInstantiatePoint.SetActive(true);

        humanControl.OpenParrachuting();        
    }

    [PunRPC]
    public void Ground()
    {
        // Ends parachuting on every client: body scale back to 1, and the parachute-2 controller
        // returned to its normal size. Battle Royale destroys the parachute point; other modes
        // deactivate it so Respawn can reuse it. Only the owner broadcasts, buffered, and
        // receivers are not owners, so the RPC does not loop.
        isParachuting = false;
        bodys.transform.localScale = Vector3.one;
        if (usingParachute == 2)
        {
            characterController.center = new Vector3(0, 0.85f, 0);
            characterController.radius = 0.5f;
            characterController.height = 1.7f;
        }

        if (parachuteInstantiatePoint)
        {
            if(GameManager.gameMode == GameMode.BattleRoyaleMode)
            {
                Destroy(parachuteInstantiatePoint);
            }
            else
            {
                parachuteInstantiatePoint.SetActive(false);
            }
        }

        if (isMine)
        {
            GameItemButtonCenter gameItemButtonCenter = GameObject.FindWithTag("GameButtonCenter").GetComponent<GameItemButtonCenter>();
            gameItemButtonCenter.HumanMode();
            gameCamera.GroundMode();

            photonView.RPC("Ground", PhotonTargets.OthersBuffered);
        }
    }

    [PunRPC]
    public void Ground_Apollo(Vector3 pos,Vector3 ea)
    {
        // Landing variant carrying a position and angles. Remote copies forward them to an Apollo
        // component under the parachute point so it lands at the owner's spot. The owner
        // broadcasts buffered as in Ground.
        isParachuting = false;
        bodys.transform.localScale = Vector3.one;
        if (usingParachute == 2)
        {
            characterController.center = new Vector3(0, 0.85f, 0);
            characterController.radius = 0.5f;
            characterController.height = 1.7f;
        }

        if (parachuteInstantiatePoint)
        {
            if (!isMine)
            {
                if(parachuteInstantiatePoint.GetComponentInChildren<Apollo>() != null)
                {
                    parachuteInstantiatePoint.GetComponentInChildren<Apollo>().Ground(pos,ea);
                }
            }
            if (GameManager.gameMode == GameMode.BattleRoyaleMode)
            {
                Destroy(parachuteInstantiatePoint);
            }            
        }

        if (isMine)
        {
            GameItemButtonCenter gameItemButtonCenter = GameObject.FindWithTag("GameButtonCenter").GetComponent<GameItemButtonCenter>();
            gameItemButtonCenter.HumanMode();
            gameCamera.GroundMode();

            photonView.RPC("Ground_Apollo", PhotonTargets.OthersBuffered, pos, ea);
        }
    }
    
    public void Say(string message)
    {        
        // On the ground the message shows above this human. While on a plane it goes to the
        // Battlefield helicopter spawn point or the Battle Royale airplane instead.
        if (!onPlane)
        {
            humanUIs.SetMessage(id, message);
        }
        else
        {
            if (GameManager.gameMode == GameMode.BattlefieldMode)
            {
                GetComponentInParent<Helicopter_RespawnPoint>().Say(id, message);                
            }
            else
            {
                GameObject.FindWithTag("Airplane").GetComponent<Airplane>().Say(id, message);
            }
        }
    }

    [PunRPC]
    public void SetSelfJudgmentDamage(bool b)
    {
        // The owner sets the flag and relays it unbuffered to the others. Remote copies only store
        // it, and it changes who computes BeHit and gas damage for this human.
        selfJudgmentDamage = b;
        if (photonView.isMine)
        {
            photonView.RPC("SetSelfJudgmentDamage", PhotonTargets.Others,b);
        }
    }

    /// <summary>
    /// 恢复前台计算经过时间
    /// </summary>
    /// <param name="elapsedTime">计算整数秒</param>
    public void InBackgroundElapsedTime(float elapsedTime)
    {
        elapsedTime = Mathf.FloorToInt(elapsedTime);
    }

    public void Burn(int burnDamage,string attackerID, int attackEffect)
    {
        // Fire does not reach a seated human. Otherwise HumanStatus runs the burning and the
        // visual effect starts.
        if (!nowCar)
        {
            humanStatus.Burn(burnDamage, attackerID, attackEffect);
            humanEffect.Burning();
        }
    }

    public void BeBurn(int burnDamage,string attackerID,int attackEffect)
    {
        // Owner-only burn damage, always recorded as Molotov. Character 9 takes half, rounded up:
        // 5 becomes ceil(2.5) = 3. Standing HP at 0 leads to a knock-down, or a car exit first
        // when seated. Knocked-down HP at 0 calls Die with the attacker and Molotov.
        if (!dead && photonView.isMine)
        {
            if (!isFellDown)
            {
                lastBeHitTime = Time.time;
                this.lastAttackerID = attackerID;
                lastDeathCauses = DeathCauses.Molotov;
                this.lastBeHitAttackEffect = attackEffect;
                if (usingCharacter == 9)
                {
                    burnDamage = Mathf.CeilToInt(burnDamage * 0.5f);
                }

                humanProperty.nowHp -=  burnDamage;
                if (humanProperty.nowHp < 0)
                {
                    humanProperty.nowHp = 0;
                }
                humanAudio.PlayBeHit();
                humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

                Vector2 randVector = Random.insideUnitCircle;
                GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().BurningDamage(burnDamage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));
                if (GameManager.gameMode == GameMode.BattlefieldMode)
                {
                    if (armyGroupManager.IsSameArmyGroup(id, attackerID))
                    {

                    }
                    else
                    {
                        playerBattleDataSystem.SetPlayerScore(attackerID, burnDamage);
                        if (attackerID == PlayerInformation.GetPlayerNetworkID())
                        {
                            scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.DamageEnemy, burnDamage);
                        }
                    }
                }               

                photonView.RPC("RPCBeBurn", PhotonTargets.Others, burnDamage, isFellDown,lastAttackerID,lastBeHitAttackEffect);

                if (humanProperty.nowHp == 0 && GameManager.gameState == GameState.Playing)
                {
                    if (nowCar != null)
                    {
                        GetOffCar_Request();
                    }
                    else
                    {
                        FellDown();
                        photonView.RPC("FellDown", PhotonTargets.Others);
                    }
                }
            }
            else
            {
                lastBeHitTime = Time.time;
                this.lastAttackerID = attackerID;
                lastDeathCauses = DeathCauses.Molotov;
                this.lastBeHitAttackEffect = attackEffect;
                if (usingCharacter == 9)
                {
                    burnDamage = Mathf.CeilToInt(burnDamage * 0.5f);
                }

                humanProperty.fellDownNowHp -= burnDamage;
                if (humanProperty.fellDownNowHp < 0)
                {
                    humanProperty.fellDownNowHp = 0;
                }

                humanAudio.PlayBeHit();
                humanUIs.SetHpPercent(1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp);

                Vector2 randVector = Random.insideUnitCircle;
                GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().BurningDamage(burnDamage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));

                if (GameManager.gameMode == GameMode.BattlefieldMode)
                {
                    if (armyGroupManager.IsSameArmyGroup(id, attackerID))
                    {

                    }
                    else
                    {
                        playerBattleDataSystem.SetPlayerScore(attackerID, burnDamage);
                        if (attackerID == PlayerInformation.GetPlayerNetworkID())
                        {
                            scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.DamageEnemy, burnDamage);
                        }
                    }
                }

                photonView.RPC("RPCBeBurn", PhotonTargets.Others, burnDamage, isFellDown, lastAttackerID, lastBeHitAttackEffect);

                if (humanProperty.fellDownNowHp == 0 && GameManager.gameState == GameState.Playing)
                {
                    if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
                    {
                        photonView.RPC("Die", PhotonTargets.All, attackerID, (int)DeathCauses.Molotov, attackEffect, false);
                    }
                    else
                    {
                        photonView.RPC("Die", PhotonTargets.AllBuffered, attackerID, (int)DeathCauses.Molotov, attackEffect, false);
                    }                    
                }
            }
        }
    }

    [PunRPC]
    void RPCBeBurn(int burnDamage,bool _isFellDown,string attackerID, int attackEffect)
    {
        // Mirror of a burn tick for other clients. It includes the abnormal-report check, teammate
        // HUD, the local player's burningDamage statistic and Battlefield scoring that excludes
        // the victim's own army group.
        if (!dead)
        {
            if (!_isFellDown)
            {
                lastBeHitTime = Time.time;
                this.lastAttackerID = attackerID;
                this.lastDeathCauses = DeathCauses.Molotov;
                this.lastBeHitAttackEffect = attackEffect;
                if (GameManager.gameState == GameState.Playing && GameManager.gameMode != GameMode.BattlefieldMode)
                {
                    if (humanProperty.nowHp <= 0)
                    {
                        if (gameAnomalyStatisticsSystem)
                        {
                            gameAnomalyStatisticsSystem.ReportAbnormalToMasterClient(photonView.viewID, 0);
                        }
                    }
                }

                humanProperty.nowHp -= burnDamage;
                if (humanProperty.nowHp < 0)
                {
                    humanProperty.nowHp = 0;
                }
                humanAudio.PlayBeHit();
                humanUIs.SetHpPercent(1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp);

                if (GameManager.gameState == GameState.Playing)
                {
                    if (teamID == PlayerInformation.MyTeamID)
                    {
                        teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.maxHp * (int)humanProperty.nowHp,false);
                    }
                }

                if (visible && isShowUI)
                {
                    Vector2 randVector = Random.insideUnitCircle;
                    GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().BurningDamage(burnDamage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));
                }

                if (attackerID == PlayerInformation.GetPlayerNetworkID())
                {
                    gameManager.myGamePlayerDatas.burningDamage += burnDamage;
                }

                if (GameManager.gameMode == GameMode.BattlefieldMode)
                {
                    if (armyGroupManager.IsSameArmyGroup(id, attackerID))
                    {

                    }
                    else
                    {
                        playerBattleDataSystem.SetPlayerScore(attackerID, burnDamage);
                        if (attackerID == PlayerInformation.GetPlayerNetworkID())
                        {
                            scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.DamageEnemy, burnDamage);
                        }
                    }
                }
            }
            else
            {
                lastBeHitTime = Time.time;
                this.lastAttackerID = attackerID;
                lastDeathCauses = DeathCauses.Molotov;
                this.lastBeHitAttackEffect = attackEffect;
                if (GameManager.gameState == GameState.Playing && GameManager.gameMode != GameMode.BattlefieldMode)
                {
                    if (humanProperty.fellDownNowHp <= 0)
                    {
                        if (gameAnomalyStatisticsSystem)
                        {
                            gameAnomalyStatisticsSystem.ReportAbnormalToMasterClient(photonView.viewID, 0);
                        }
                    }
                }

                humanProperty.fellDownNowHp -= burnDamage;
                if (humanProperty.fellDownNowHp < 0)
                {
                    humanProperty.fellDownNowHp = 0;
                }
                humanAudio.PlayBeHit();
                humanUIs.SetHpPercent(1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp);

                if (GameManager.gameState == GameState.Playing)
                {
                    if (teamID == PlayerInformation.MyTeamID)
                    {
                        teammateManager.UpdateTeammateHp(id, 1.0f / (int)humanProperty.fellDownMaxHp * (int)humanProperty.fellDownNowHp, true);
                    }
                }

                if (visible && isShowUI)
                {
                    Vector2 randVector = Random.insideUnitCircle;
                    GamePool.hpChangeValueText.Spawn().GetComponent<HpChangeValueText>().BurningDamage(burnDamage, new Vector3(transform.position.x + randVector.x, transform.position.y + 1, transform.position.z + randVector.y));
                }

                if (attackerID == PlayerInformation.GetPlayerNetworkID())
                {
                    gameManager.myGamePlayerDatas.burningDamage += burnDamage;
                }

                if (GameManager.gameMode == GameMode.BattlefieldMode)
                {
                    if (armyGroupManager.IsSameArmyGroup(id, attackerID))
                    {

                    }
                    else
                    {
                        playerBattleDataSystem.SetPlayerScore(attackerID, burnDamage);
                        if (attackerID == PlayerInformation.GetPlayerNetworkID())
                        {
                            scoreBroadcastSystem.AddNewBroadcastMessage(ScoreType.DamageEnemy, burnDamage);
                        }
                    }
                }
            }
        }
    }

    private void Unload3Equipments()
    {
        // Picks up to three occupied equipment slots at random and unloads each one. With two
        // occupied slots both are unloaded; with five, three random ones go.
        List<int> equipmentIndexList = new List<int>();
        for (int i = 0; i < backpack.equipments.Length; i++)
        {
            if (backpack.equipments[i] != null)
            {
                equipmentIndexList.Add(i);
            }
        }

        int unloadCount = 0;
        while (equipmentIndexList.Count > 0)
        {
            int randomIndex = Random.Range(0, equipmentIndexList.Count);
            backpack.UnloadEquipment(equipmentIndexList[randomIndex], -1, false);
            equipmentIndexList.RemoveAt(randomIndex);
            unloadCount++;
            
            if(unloadCount >= 3)
            {
                return;
            }            
        }
    }

    private void RandomGet3Equipments()
    {
        // Fills empty equipment slots in index order with random low-tier equipment, stopping
        // after three.
        WeaponsAndItemsDepot weaponsAndItemsDepot = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>();
        int loadCount = 0;
        for (int i = 0; i < backpack.equipments.Length; i++)
        {
            if (backpack.equipments[i] == null)
            {
                backpack.GetEquipment_CaptureMode(weaponsAndItemsDepot.GetRandomLowEquipment());
                loadCount++;

                if (loadCount >= 3)
                {
                    return;
                }
            }
        }
    }

    private void RandomGet3Weapons()
    {
        // Slot 0 is replaced with a random secondary only while it still holds the starting
        // Pistol. Each empty later slot gets a random primary that no slot from 1 onward already
        // holds, with redraws until it is unique. The loop stops after three loads.
        WeaponsAndItemsDepot weaponsAndItemsDepot = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>();
        int loadCount = 0;
        for (int i = 0; i < backpack.gameBackpackItemInfos_Weapon.Length; i++)
        {
            if (loadCount >= 3)
            {
                break;
            }
            if (i == 0)
            {
                if(backpack.gameBackpackItemInfos_Weapon[i].gameItemName == GameItemName.Pistol)
                {
                    backpack.SetGameBackpackItemInfos(i, weaponsAndItemsDepot.GetRandomSecondaryWeapon().gameBackpackItemInfo);
                    loadCount++;
                }
            }
            else
            {
                if(backpack.gameBackpackItemInfos_Weapon[i].gameItemName == GameItemName.None)
                {                    
                    bool isSameGun = false;
                    while (isSameGun == false)
                    {                                                
                        GameItem gameItem = weaponsAndItemsDepot.GetRandomPrimaryWeapon();
                        bool isSameAsTheFirst = false;
                        for (int j = 1; j < backpack.gameBackpackItemInfos_Weapon.Length; j++)
                        {
                            if(gameItem.gameItemName == backpack.gameBackpackItemInfos_Weapon[j].gameItemName)
                            {
                                isSameAsTheFirst = true;
                                break;
                            }
                        }
                        if(isSameAsTheFirst == false)
                        {
                            isSameGun = true;
                            backpack.SetGameBackpackItemInfos(i, gameItem.gameBackpackItemInfo);
                            loadCount++;
                        }

                    }                    
                }
            }
        }
    }

    
    /// <summary>
    /// Refills every carried weapon's current magazine. Weapons other than the slot-0 Pistol also
    /// have reserve ammo raised to at least five magazines: 30 per magazine means a reserve below
    /// 150 becomes 150, and a larger reserve is kept. The HUD counts are refreshed for each slot.
    /// </summary>
    private void WeaponsSupply()
    {        
        for (int i = 0; i < backpack.gameBackpackItemInfos_Weapon.Length; i++)
        {
            if (i == 0)
            {
                if(backpack.gameBackpackItemInfos_Weapon[i].gameItemName == GameItemName.Pistol)
                {
                    backpack.gameBackpackItemInfos_Weapon[i].weapon.bandolierAmmunitionQuantity = backpack.gameBackpackItemInfos_Weapon[i].weapon.ammunitionQuantityPerBandolier;
                    humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(i, backpack.gameBackpackItemInfos_Weapon[i].weapon.ownAmmunitionQuantity, backpack.gameBackpackItemInfos_Weapon[i].weapon.bandolierAmmunitionQuantity);
                }
                else
                {
                    if (backpack.gameBackpackItemInfos_Weapon[i].weapon.ownAmmunitionQuantity < backpack.gameBackpackItemInfos_Weapon[i].weapon.ammunitionQuantityPerBandolier * 5)
                    {
                        backpack.gameBackpackItemInfos_Weapon[i].weapon.ownAmmunitionQuantity = backpack.gameBackpackItemInfos_Weapon[i].weapon.ammunitionQuantityPerBandolier * 5;
                    }
                    backpack.gameBackpackItemInfos_Weapon[i].weapon.bandolierAmmunitionQuantity = backpack.gameBackpackItemInfos_Weapon[i].weapon.ammunitionQuantityPerBandolier;
                    humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(i, backpack.gameBackpackItemInfos_Weapon[i].weapon.ownAmmunitionQuantity, backpack.gameBackpackItemInfos_Weapon[i].weapon.bandolierAmmunitionQuantity);
                }                                
            }
            else
            {
                GameItemName gameItemName = backpack.gameBackpackItemInfos_Weapon[i].gameItemName;
                if (gameItemName == GameItemName.None)
                {
                    continue;
                }
                if (backpack.gameBackpackItemInfos_Weapon[i].weapon.ownAmmunitionQuantity < backpack.gameBackpackItemInfos_Weapon[i].weapon.ammunitionQuantityPerBandolier * 5)
                {
                    backpack.gameBackpackItemInfos_Weapon[i].weapon.ownAmmunitionQuantity = backpack.gameBackpackItemInfos_Weapon[i].weapon.ammunitionQuantityPerBandolier * 5;
                }
                backpack.gameBackpackItemInfos_Weapon[i].weapon.bandolierAmmunitionQuantity = backpack.gameBackpackItemInfos_Weapon[i].weapon.ammunitionQuantityPerBandolier;
                humanPlayerControl.gameItemButtonCenter.UpdateItemButtonCount(i, backpack.gameBackpackItemInfos_Weapon[i].weapon.ownAmmunitionQuantity, backpack.gameBackpackItemInfos_Weapon[i].weapon.bandolierAmmunitionQuantity);
            }
        }     
    }

    /// <summary>
    /// Tops up each of the three healing slots (Medkit, Bandage, Energy Drink) to at least two by
    /// repeated Backpack.GetItem calls. Each loop relies on GetItem raising that slot's count.
    /// </summary>
    private void MedicineSupply()
    {
        WeaponsAndItemsDepot weaponsAndItemsDepot = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>();   

        while(backpack.gameBackpackItemInfos_Heal[0].itemCountOrAmmo < 2)
        {
            backpack.GetItem(weaponsAndItemsDepot.FindItem(GameItemName.Medkit).gameBackpackItemInfo);
        }

        while (backpack.gameBackpackItemInfos_Heal[1].itemCountOrAmmo < 2)
        {
            backpack.GetItem(weaponsAndItemsDepot.FindItem(GameItemName.Bandage).gameBackpackItemInfo);
        }

        while (backpack.gameBackpackItemInfos_Heal[2].itemCountOrAmmo < 2)
        {
            backpack.GetItem(weaponsAndItemsDepot.FindItem(GameItemName.EnergyDrink).gameBackpackItemInfo);
        }
    }
}
