using System.Collections.Generic;

namespace Host
{
    /// <summary>
    /// What the scene and prefab files would hold. A scene is a list of root entries and settings:
    /// "Type" a root object named and tagged "Type" holding that component; "!Type" the same, starting inactive
    /// (a closed menu); "Name:TypeA,TypeB" a root named and tagged "Name" holding those components (none for a plain
    /// object); "Type.field+" a field of a game class the scene does not list gets a new child holding one (other
    /// such fields stay empty, as runtime references); "Type.field!" the child made for that field starts inactive; "Type.field[N]" the array or list gets
    /// N elements; "Type.field=value" sets the field (text, number, enum, true/false; "@TypeA,TypeB" a prefab holding
    /// those components; "+TypeA,TypeB" a new child holding them; "null" leaves it empty). Names whose type is not in the build are skipped.
    /// </summary>
    internal static class SceneLists
    {
        /// <summary>In every scene: the values the scene files give GameCommonProperties.</summary>
        public static readonly string[] Common =
        {
            "GameCommonProperties",
            "GameCommonProperties._androidGameVersion=" + GameHost.GameVersion,
            "GameCommonProperties._iOSGameVersion=" + GameHost.GameVersion,
            "GameCommonProperties._maxPlayersOfTeam=4",
            "GameCommonProperties._startGamePlayerCount=2",
            "GameCommonProperties._maxPlayersPerRoom=100",
            "GameCommonProperties._maxPlayersPerRoom_BattlefieldMode=20",
            "GameCommonProperties._gameStartPlayersCount_BattlefieldMode=2",
            "GameCommonProperties._unlockRoomFriendsCount=5",
            "GameCommonProperties._openSheHuiZhuYiTeSe=false",
            "GameCommonProperties._friendsCountLimit=50",
            "MessageWindow",
            "MessageWindow.uiPanel!",
        };

        /// <summary>Shared by the match scenes: the objects the match scripts find by tag.</summary>
        private static readonly string[] Match =
        {
            "GameNetwork",
            "GameManager:GameManager,PhotonView",
            "GameCamera",
            "NGUICamera:UICamera",
            "CreateManager",
            "WeaponsAndItemsDepot",
            "CarsManager",
            "GamePlayingMenu",
            "BroadcastSystem",
            "ScoreBroadcastSystem",
            "GameSyncTimer:GameSyncTimer,PhotonView",
            "SycManager",
            "TeammateManager",
            "GameButtonCenter:GameItemButtonCenter",
            "PhotonVoiceManager",
            "MiniMapSystem",
            "ItemDescriptionRoot:",
            "UpdateSystem",
            "!PoisonGas",
            "PlayerBattleDataSystem:PlayerBattleDataSystem,PhotonView",
            "MobileController",
            "MobileController.joystick+",
            "HpUIManager",
            "GameTeamMatchSystem",
            "GameAnomalyStatisticsSystem:GameAnomalyStatisticsSystem,PhotonView",
            "ForceKillsSystem:ForceKillsSystem,PhotonView",
            "FlagUIManager",
            "BackgroundManager",
            "ArmyGroupManager",
            "!GameOverMenu",
            "!GameWinMenu",
            "!GameOverMenu_BattlefieldMode",
            "!BattlefielModeVictoryOrDefeatMenu",
            "!GameTestPassMenu",
            "!GetBoxWindows",
            "GameManager.gameResumeMenu!",
            "GameManager.tryingToReconnect_UILabel!",
        };

        /// <summary>
        /// The battle-royale match: BigWorld1 and BigWorld2 hold the same objects. As in each of these match scenes, the
        /// scene's InstantiateScene_ sets the game state before GameManager's Awake reads it.
        /// </summary>
        private static readonly string[] BigWorld =
        {
            "AirDropSystem",
            "CloudSystem",
            "AmbientSystem",
            "Airplane",
            "Airplane.parachutingButton+",
            "BombingSystem",
            "PlayerCreater",
            "MapsManager",
            "InstantiateScene_BigWorld.networkProgressBarUI+",
            "AmbientSystem.ambientlLights[4]",
            "InstantiateScene_BigWorld",
            "GameManager:GameManager,PhotonView",
        };

        public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
        {
            {
                "Login", new[]
                {
                    "GameNetwork",
                    "LoginSystem",
                    "GameLoginMenu",
                    "AgreementCheckbox",
                    "GameNetwork.freeGiftTimer=null",
                    "GameLoginMenu.loginButtons!",
                    "GameLoginMenu.pleaseUpdateGame!",
                }
            },
            {
                "MainMenu", new[]
                {
                    "GameNetwork",
                    "MainMenuSceneInitialied",
                    "GameNetworkInitialized",
                    "GameMainMenu",
                    "LoginMenu",
                    "ChooseServer",
                    "UploadPlayerDataSystem",
                    "CharactersManager",
                    "PetsManager",
                    "ShareSystem:ShareSystem,cn.sharesdk.unity3d.ShareSDK",
                    "!GameShopMenu",
                    "!GameDiamondShopMenu",
                    "!CharactersShopMenu",
                    "!ParachutesShopMenu",
                    "!PetsShopMenu",
                    "!GameBoxesMenu",
                    "!UnlockBoxByDiamondWindows",
                    "!ActiveValueMenu",
                    "FriendsListMenu",
                    "AddFriendMenu",
                    "GamePartyMenu",
                    "RequestsWindowsManager",
                    "!LastTeammateMenu",
                    "!GameLeaderboardMenu",
                    "!GameOptionsMenu",
                    "!ShareGameMenu",
                    "!GameGiftMenu",
                    "!GamePersonalDataMenu",
                    "!RoomListMenu",
                    "!CreateRoomMenu",
                    "!GameExitMenu",
                    "!RateWindow",
                    "GameMainMenu.waitingMenu!",
                    "GameMainMenu.warnningMenu!",
                    "GameMainMenu.sharePlatformWindow!",
                    "MainMenuSceneInitialied.kingOfSurvival_EN!",
                    "GameNetwork.freeGiftTimer+",
                    "GameNetworkInitialized.chatMenu+",
                    "GameNetworkInitialized.myTeammateInfoUI+",
                    "GameNetworkInitialized.networkProgressBarUI+",
                    "GameMainMenu.battlefieldModeRoomStateInfoUI+",
                    "GameDiamondShopMenu.paySystem+",
                    "FriendsListMenu.uiCullContent+",
                    "GameLeaderboardMenu.uiCullContent_TodayChiJi+",
                    "GameLeaderboardMenu.uiCullContent_MonthChiJi+",
                    "GameLeaderboardMenu.uiCullContent_TotalScore+",
                    "GameOptionsMenu.gameBGM=+GameBGM,AudioSource",
                    "GameOptionsMenu.gameFrameSetting+",
                    "GameOptionsMenu.bgm_UIButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "GameOptionsMenu.sound_UIButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "GameOptionsMenu.language_UIButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "GameOptionsMenu.quality_UIButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "GameOptionsMenu.shadow_UIButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "GameOptionsMenu.frameRate_UIButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "UIButtonEffect.uiSprite_OnTheButton=+UISprite,UILabel",
                    "ChatMenu.chatWindow+",
                    "FriendsListMenu.uiPanel!",
                    "AddFriendMenu.uiPanel!",
                    "AddFriendMenu.searchFriendInfoUIs_InstantiatePoint=+UIPanel",
                    "LastTeammateMenu.uiCullContent+",
                    "GamePartyMenu.players[4]",
                    "GamePartyMenu.pets[4]",
                    "GamePartyMenu.teammateInfoUIs[4]",
                    "CharactersManager.characters[19]",
                    "PetsManager.pets[2]",
                    "CharactersShopMenu.shopCharacterInfos[1]",
                    "ShopCharacterInfo.num=1",
                    "ShopCharacterInfo.characterGetWays=Money",
                    "ShopCharacterInfo.money_Forever=6888",
                    "ShopCharacterInfo.diamond_Forever=300",
                    "ShopCharacterInfo.character_Prefab=@TweenRotation",
                    "ParachutesShopMenu.shopParachuteInfos[1]",
                    "ShopParachuteInfo.num=1",
                    "ShopParachuteInfo.commodityGetWays=Money",
                    "ShopParachuteInfo.isLife=true",
                    "ShopParachuteInfo.money_7Days=1000",
                    "ShopParachuteInfo.money_30Days=3000",
                    "PetsShopMenu.shopPetInfos[1]",
                    "ShopPetInfo.commodityGetWays=Diamond",
                    "ShopPetInfo.diamond_Forever=600",
                    "!GameShopMenu_Discount",
                    "GameShopMenu_Discount.shopDiscountInfos[5]",
                    "GameShopMenu_Discount.lDrag+",
                    "ShopDiscountInfo.originalDiamond=1280",
                    "ShopDiscountInfo.nowDiamond=980",
                    "!GameShopMenu_Temp",
                    "GameShopMenu_Temp.lDrag+",
                    "GameShopMenu_Temp.shopCharacterInfos[1]",
                    "GameBoxesMenu.boxes[3]",
                    "GameBoxesMenu.box_UISprites[3]",
                    "GameBoxesMenu.time_UILabels[3]",
                    "ActiveValueMenu.activeValueMissions[1]",
                    "ActiveValueMission.activeValueType=ActiveValue30ByToday",
                }
            },
            {
                "WaittingRoom", Concat(System.Array.FindAll(Match, e => !e.StartsWith("GameManager:")), new[]
                {
                    "PlayerCreater",
                    "MapsManager",
                    "GameTutorial",
                    "AmbientSystem",
                    "GameStartCountdown:PhotonView,GameStartCountdown",
                    "GameStartCountdown.loadingGO!",
                    "GameStartCountdown.networkProgressBarUI+",
                    "CloudSystem",
                    "AmbientSystem.ambientlLights[4]",
                    "CreateManager.poisonGas=null",
                    "InstantiateScene_WaittingRoom",
                    "GameManager:GameManager,PhotonView",
                })
            },
            { "BigWorld1", Concat(System.Array.FindAll(Match, e => !e.StartsWith("GameManager:")), BigWorld) },
            { "BigWorld2", Concat(System.Array.FindAll(Match, e => !e.StartsWith("GameManager:")), BigWorld) },
            {
                "CaptureMode", Concat(System.Array.FindAll(Match, e => e != "ArmyGroupManager"), new[]
                {
                    "RespawnSystem_CaptureMode",
                    "ArmyGroupManager:ArmyGroupManager,PhotonView",
                    "PlayerCreater",
                    "MapsManager",
                    "AmbientSystem",
                    "InstantiateScene_CaptureMode",
                    "InstantiateScene_CaptureMode.networkProgressBarUI+",
                    "RespawnSystem_CaptureMode.occupyPoints[3]",
                    "OccupyPoint.radius=10",
                    "AmbientSystem.ambientlLights[4]",
                    "GameCamera.player=null",
                    "CloudSystem",
                })
            },
            {
                "BattlefieldMode", Concat(System.Array.FindAll(Match, e => e != "ArmyGroupManager"), new[]
                {
                    "RespawnSystem_BattlefieldMode",
                    "ArmyGroupManager:ArmyGroupManager,PhotonView",
                    "PlayerCreater",
                    "MapsManager",
                    "AmbientSystem",
                    "CloudSystem",
                    "Airship",
                    "LoadSceneError",
                    "InstantiateScene_BattlefieldMode",
                    "InstantiateScene_BattlefieldMode.networkProgressBarUI+",
                    "InstantiateScene_BattlefieldMode.battleAreas[2]",
                    "InstantiateScene_BattlefieldMode.helicopter_RespawnPoint_Blue=+Helicopter_RespawnPoint",
                    "InstantiateScene_BattlefieldMode.helicopter_RespawnPoint_Red=+Helicopter_RespawnPoint",
                    "AmbientSystem.ambientlLights[4]",
                    "GameCamera.player=null",
                })
            },
            {
                "TutorialScene", Concat(System.Array.FindAll(Match, e => !e.StartsWith("GameManager:")), new[]
                {
                    "GameTutorial",
                    "PlayerCreater",
                    "MapsManager",
                    "CloudSystem",
                    "AmbientSystem",
                    "GameTutorial.tutorials_cn[3]",
                    "GameTutorial.tutorials_en[3]",
                    "GameTutorial.tutorials_cn!",
                    "GameTutorial.tutorials_en!",
                    "InstantiateScene_Tutorial",
                    "GameManager:GameManager,PhotonView",
                })
            },
        };

        /// <summary>
        /// The prefabs the scripts load by name (Resources.Load, PhotonNetwork.Instantiate). A GameItemName not
        /// listed here is a pick-up item: <see cref="Item"/>.
        /// </summary>
        public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>
        {
            {
                "Human", new[]
                {
                    "PhotonView", "Human", "HumanFireControlSystem", "HumanControl", "Backpack", "HumanProperty", "HumanStatus",
                    "HumanAudio", "HumanAnimation", "HumanEffect", "HumanActionTrigger", "NetworkHuman", "HumanIndividuality",
                    "HumanUIs",
                }
            },
            { "MolotovFire", new[] { "PhotonView", "MolotovFire" } },
            { "HumanPhotonVoice", new[] { "PhotonView", "HumanPhotonVoice" } },
        };

        public static readonly string[] Item = { "PhotonView", "GameItem" };

        private static string[] Concat(string[] a, string[] b)
        {
            var all = new List<string>(a);
            all.AddRange(b);
            return all.ToArray();
        }
    }
}
