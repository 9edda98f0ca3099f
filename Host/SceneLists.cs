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
            "GameManager",
            "GameCamera",
            "NGUICamera:UICamera",
            "CreateManager",
            "WeaponsAndItemsDepot",
            "CarsManager",
            "GamePlayingMenu",
            "BroadcastSystem",
            "ScoreBroadcastSystem",
            "GameSyncTimer",
            "SycManager",
            "TeammateManager",
            "GameButtonCenter:GameItemButtonCenter",
            "PhotonVoiceManager",
            "MiniMapSystem",
            "ItemDescriptionRoot:",
            "UpdateSystem",
            "PoisonGas",
            "PlayerBattleDataSystem",
            "MobileController",
            "HpUIManager",
            "GameTeamMatchSystem",
            "GameAnomalyStatisticsSystem",
            "Airplane",
            "ForceKillsSystem",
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
                    "!FriendsListMenu",
                    "!AddFriendMenu",
                    "!GamePartyMenu",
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
                    "GameOptionsMenu.gameBGM+",
                    "GameOptionsMenu.gameFrameSetting+",
                    "GameOptionsMenu.bgm_UIButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "GameOptionsMenu.sound_UIButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "GameOptionsMenu.language_UIButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "GameOptionsMenu.quality_UIButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "GameOptionsMenu.shadow_UIButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "GameOptionsMenu.frameRate_UIButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "UIButtonEffect.uiSprite_OnTheButton=+UISprite,UILabel",
                    "ChatMenu.chatWindow+",
                    "CharactersManager.characters[19]",
                }
            },
            {
                "WaittingRoom", Concat(Match, new[]
                {
                    "InstantiateScene_WaittingRoom",
                    "PlayerCreater",
                    "MapsManager",
                    "GameTutorial",
                    "AmbientSystem",
                })
            },
            { "BigWorld1", Concat(Match, new[] { "InstantiateScene_BigWorld", "AirDropSystem", "CloudSystem", "AmbientSystem" }) },
            { "BigWorld2", Concat(Match, new[] { "InstantiateScene_BigWorld", "AirDropSystem", "CloudSystem", "AmbientSystem" }) },
            { "CaptureMode", Concat(Match, new[] { "InstantiateScene_CaptureMode", "RespawnSystem_CaptureMode" }) },
            { "BattlefieldMode", Concat(Match, new[] { "InstantiateScene_BattlefieldMode", "RespawnSystem_BattlefieldMode" }) },
            { "TutorialScene", Concat(Match, new[] { "InstantiateScene_Tutorial", "GameTutorial" }) },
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
