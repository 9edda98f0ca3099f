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
    /// Also: "Type.field=a,b,c" an array or list of those values (a Vector3 is "(x;y;z)"; "$name" the prefab listed under that name; ObscuredInt/Float/Double
    /// take the plain number); "Type.field=new" a new asset (a Material or Texture stays empty otherwise);
    /// "Type.field[N]=@TypeA,TypeB" N prefabs holding those ("+..." N children, "new" N assets);
    /// "Type.field[i].member=value" and "Type.field[*].member=value" set a member of element i / of every element ("member.member" reaches into a member);
    /// "Type.field.member=value" sets a member of what the field holds (an EventDelegate is "Type.Method").
    /// "Type.field=&amp;Other.field" is what Other's field holds, "&amp;Other.field/name" its child of that name ("name:TypeA,TypeB" made
    /// holding those).
    /// "Name/Type.member=value" sets a field or property of that component (engine parts too; "GameObject" the object,
    /// "Transform" its transform) on the objects so named ("" a prefab's root, "@TypeA" the objects holding a TypeA,
    /// "name*" names that start so, "Parent>Name" the objects so named under a parent so named); "#Name" as a value is
    /// the object of that name, "null" empties the member. In a prefab's list, "Name:TypeA,TypeB" is a child named and
    /// tagged Name holding those ("Outer>Name" a child of the child Outer). A field of an engine type gets the component
    /// of that type on its own object where that object holds one.
    /// Loading builds every object first, then runs the Awakes in list order. An object holding a Photon behaviour gets
    /// a PhotonView (scene view ids 1..999) unless one is listed.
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
            "GameCommonProperties._unlockRoomFriendsCount=3",
            "GameCommonProperties._openSheHuiZhuYiTeSe=false",
            "GameCommonProperties._friendsCountLimit=50",
            "MessageWindow",
            "MessageWindow.uiPanel!",
        };

        /// <summary>Shared by the match scenes: the objects the match scripts find by tag.</summary>
        private static readonly string[] Match =
        {
            // The ground: a lawn the spawners' casts find (layer 0, tagged as PlayerCreater accepts), its top at y 0.
            "Lawn1:BoxCollider",
            "Lawn1/BoxCollider.size=(20000;20;20000)",
            "Lawn1/Transform.position=(2000;-10;2000)",
            "PlayerCreater.layer=1",
            "GameNetwork",
            "GameManager:GameManager,PhotonView",
            "GameCamera",
            // The match camera looks straight down, turned 45 degrees as the joystick's input is, and is orthographic
            // (what it shows is what a fire control may aim at).
            "myCamera/Camera.orthographic=true",
            "myCamera/Transform.localEulerAngles=(90;45;0)",
            // So does the parachuting camera, from its node high above the player.
            "parachutingCamera/Transform.parent=#parachutingCameraNode",
            "parachutingCamera/Camera.orthographic=true",
            "parachutingCamera/Transform.localEulerAngles=(90;45;0)",
            "GameCamera.cloud+",
            "GameCamera.cloud!",
            "NGUICamera:UICamera",
            "CreateManager",
            "WeaponsAndItemsDepot",
            // 0-2 food, 3-11 weapons (7 and 8 the secondary ones), 12-28 supplies, as WeaponsAndItemsDepot picks them.
            "WeaponsAndItemsDepot.virtualGameItems[29]=@GameItem,ItemDescription,Equipment,BoxCollider",
            "virtualGameItems*/GameObject.tag=Item",
            "virtualGameItems*/BoxCollider.isTrigger=true",
            // An item's model floats by the tween GameItem turns on while it is seen.
            "GameItem.tweenPosition=+TweenPosition,GameItemEffect",
            "ItemDescription.itemDescriptionUI=@ItemDescriptionUI",
            "WeaponsAndItemsDepot.virtualGameItems[0].gameItemName=Medkit", "WeaponsAndItemsDepot.virtualGameItems[1].gameItemName=Bandage", "WeaponsAndItemsDepot.virtualGameItems[2].gameItemName=EnergyDrink", "WeaponsAndItemsDepot.virtualGameItems[3].gameItemName=Pistol",
            "WeaponsAndItemsDepot.virtualGameItems[4].gameItemName=Revolver", "WeaponsAndItemsDepot.virtualGameItems[5].gameItemName=SawnOffShotgun", "WeaponsAndItemsDepot.virtualGameItems[6].gameItemName=Shotgun", "WeaponsAndItemsDepot.virtualGameItems[7].gameItemName=AK47",
            "WeaponsAndItemsDepot.virtualGameItems[8].gameItemName=GatlingGun", "WeaponsAndItemsDepot.virtualGameItems[9].gameItemName=SniperRifle", "WeaponsAndItemsDepot.virtualGameItems[10].gameItemName=SniperRifle2", "WeaponsAndItemsDepot.virtualGameItems[11].gameItemName=Molotov",
            "WeaponsAndItemsDepot.virtualGameItems[12].gameItemName=Lv1_Cap", "WeaponsAndItemsDepot.virtualGameItems[13].gameItemName=Lv2_Cap", "WeaponsAndItemsDepot.virtualGameItems[14].gameItemName=Lv3_Cap", "WeaponsAndItemsDepot.virtualGameItems[15].gameItemName=Lv1_Clothing",
            "WeaponsAndItemsDepot.virtualGameItems[16].gameItemName=Lv2_Clothing", "WeaponsAndItemsDepot.virtualGameItems[17].gameItemName=Lv3_Clothing", "WeaponsAndItemsDepot.virtualGameItems[18].gameItemName=Lv1_Shoes", "WeaponsAndItemsDepot.virtualGameItems[19].gameItemName=Lv2_Shoes",
            "WeaponsAndItemsDepot.virtualGameItems[20].gameItemName=Lv3_Shoes", "WeaponsAndItemsDepot.virtualGameItems[21].gameItemName=ArmourPiercingBullets", "WeaponsAndItemsDepot.virtualGameItems[22].gameItemName=ElectricShockBullets", "WeaponsAndItemsDepot.virtualGameItems[23].gameItemName=MercuryBullets",
            "WeaponsAndItemsDepot.virtualGameItems[24].gameItemName=GunGrip", "WeaponsAndItemsDepot.virtualGameItems[25].gameItemName=GunSight", "WeaponsAndItemsDepot.virtualGameItems[26].gameItemName=GunStock", "WeaponsAndItemsDepot.virtualGameItems[27].gameItemName=TacticalGloves",
            "WeaponsAndItemsDepot.virtualGameItems[28].gameItemName=Telescope",
            // What a pick-up puts in the backpack: food and weapons carry their name; food and a Molotov one item each, a
            // gun the magazine a dropped one carries (Backpack.UnloadWeapon's count; the pistol, never dropped, its 12),
            // within Backpack.GetItem's caps.
            "WeaponsAndItemsDepot.virtualGameItems[*].gameBackpackItemInfo.itemCountOrAmmo=1",
            "WeaponsAndItemsDepot.virtualGameItems[3].gameBackpackItemInfo.itemCountOrAmmo=12", "WeaponsAndItemsDepot.virtualGameItems[4].gameBackpackItemInfo.itemCountOrAmmo=6",
            "WeaponsAndItemsDepot.virtualGameItems[5].gameBackpackItemInfo.itemCountOrAmmo=2", "WeaponsAndItemsDepot.virtualGameItems[6].gameBackpackItemInfo.itemCountOrAmmo=2",
            "WeaponsAndItemsDepot.virtualGameItems[7].gameBackpackItemInfo.itemCountOrAmmo=12", "WeaponsAndItemsDepot.virtualGameItems[8].gameBackpackItemInfo.itemCountOrAmmo=15",
            "WeaponsAndItemsDepot.virtualGameItems[9].gameBackpackItemInfo.itemCountOrAmmo=2", "WeaponsAndItemsDepot.virtualGameItems[10].gameBackpackItemInfo.itemCountOrAmmo=3",
            "WeaponsAndItemsDepot.virtualGameItems[0].gameBackpackItemInfo.gameItemName=Medkit",
            "WeaponsAndItemsDepot.virtualGameItems[1].gameBackpackItemInfo.gameItemName=Bandage",
            "WeaponsAndItemsDepot.virtualGameItems[2].gameBackpackItemInfo.gameItemName=EnergyDrink",
            "WeaponsAndItemsDepot.virtualGameItems[3].gameBackpackItemInfo.gameItemName=Pistol",
            "WeaponsAndItemsDepot.virtualGameItems[4].gameBackpackItemInfo.gameItemName=Revolver",
            "WeaponsAndItemsDepot.virtualGameItems[5].gameBackpackItemInfo.gameItemName=SawnOffShotgun",
            "WeaponsAndItemsDepot.virtualGameItems[6].gameBackpackItemInfo.gameItemName=Shotgun",
            "WeaponsAndItemsDepot.virtualGameItems[7].gameBackpackItemInfo.gameItemName=AK47",
            "WeaponsAndItemsDepot.virtualGameItems[8].gameBackpackItemInfo.gameItemName=GatlingGun",
            "WeaponsAndItemsDepot.virtualGameItems[9].gameBackpackItemInfo.gameItemName=SniperRifle",
            "WeaponsAndItemsDepot.virtualGameItems[10].gameBackpackItemInfo.gameItemName=SniperRifle2",
            "WeaponsAndItemsDepot.virtualGameItems[11].gameBackpackItemInfo.gameItemName=Molotov",
            "WeaponsAndItemsDepot.pistolWeapon=@Weapon,WeaponAudio",
            "WeaponsAndItemsDepot.shotgunWeapon=@Weapon,WeaponAudio",
            "WeaponsAndItemsDepot.machineGunWeapon=@Weapon,WeaponAudio",
            "WeaponsAndItemsDepot.rpgWeapon=@Weapon,WeaponAudio",
            "WeaponsAndItemsDepot.grenadeWeapon=@Weapon,WeaponAudio",
            "WeaponsAndItemsDepot.ak47Weapon=@Weapon,WeaponAudio",
            "WeaponsAndItemsDepot.sniperRifleWeapon=@Weapon,WeaponAudio",
            "WeaponsAndItemsDepot.sniperRifle2Weapon=@Weapon,WeaponAudio",
            "WeaponsAndItemsDepot.revolverWeapon=@Weapon,WeaponAudio",
            "WeaponsAndItemsDepot.sawnOffShotgunWeapon=@Weapon,WeaponAudio",
            "pistolWeapon/Weapon.gameItemName=Pistol", "shotgunWeapon/Weapon.gameItemName=Shotgun", "machineGunWeapon/Weapon.gameItemName=GatlingGun",
            "rpgWeapon/Weapon.gameItemName=RPG", "grenadeWeapon/Weapon.gameItemName=Molotov", "ak47Weapon/Weapon.gameItemName=AK47",
            "sniperRifleWeapon/Weapon.gameItemName=SniperRifle", "sniperRifle2Weapon/Weapon.gameItemName=SniperRifle2",
            "revolverWeapon/Weapon.gameItemName=Revolver", "sawnOffShotgunWeapon/Weapon.gameItemName=SawnOffShotgun",
            "Weapon.shotInterval=0.5", "Weapon.reloadingTime=2", "Weapon.damage=20", "Weapon.ammunitionQuantityPerBandolier=12",
            "Weapon.range=30",
            // A grenade or molotov flies as a falling trigger on the projectiles' layer; the muzzle flash is the weapon's child.
            "Weapon.grenadePrefab=@Grenade,Rigidbody,SphereCollider,MeshRenderer",
            "@Grenade/SphereCollider.isTrigger=true", "@Grenade/GameObject.layer=14",
            "Weapon.fireEffect=+FireEffect",
            "FireEffect.particleSystems[2]=+ParticleSystem",
            "CloudSystem.cloudPrefabs[1]=@Cloud",
            "GamePool",
            // In GamePool's order: bullet, spark, bullet smoke, explosion, HP bar, flag, tree, rocket, rocket smoke, spray of
            // water, HP change text, bombing, xianYu, fire, chat bubble, bullet shell, score message, falcon hit. Each pool
            // starts with 10 objects and keeps up to 30 sent back; each effect goes back to its own pool by its ParticleType.
            // Shells are made as they are fired: a shell's OnEnable sends it back after 5 s, even one waiting in the pool.
            "GamePool.gameObjectPools[18]=+GameObjectPool",
            "GamePool.gameObjectPools[*].initializationCount=10", "GamePool.gameObjectPools[*].maxInitializationCount=30",
            "GamePool.gameObjectPools[15].initializationCount=0",
            "GamePool.gameObjectPools[0].objPrefab=@Bullet,Rigidbody,SphereCollider", "GamePool.gameObjectPools[1].objPrefab=$Spark", "GamePool.gameObjectPools[2].objPrefab=$BulletSmoke",
            "GamePool.gameObjectPools[3].objPrefab=$Explosion", "GamePool.gameObjectPools[4].objPrefab=@HpUI", "GamePool.gameObjectPools[5].objPrefab=@FlagUI",
            "GamePool.gameObjectPools[6].objPrefab=@ParticleControl", "GamePool.gameObjectPools[7].objPrefab=@Rocket,Rigidbody,SphereCollider", "GamePool.gameObjectPools[8].objPrefab=$RocketSmoke",
            "GamePool.gameObjectPools[9].objPrefab=$SprayOfWater", "GamePool.gameObjectPools[10].objPrefab=@HpChangeValueText", "GamePool.gameObjectPools[11].objPrefab=$BombingParticle",
            "GamePool.gameObjectPools[12].objPrefab=@ParticleControl,XianYuObj", "GamePool.gameObjectPools[13].objPrefab=@Fire,BoxCollider", "GamePool.gameObjectPools[14].objPrefab=@ChatBubble",
            "GamePool.gameObjectPools[15].objPrefab=@BulletShell,Rigidbody,BoxCollider", "GamePool.gameObjectPools[16].objPrefab=@UILabel", "GamePool.gameObjectPools[17].objPrefab=@FalconBeHitEffect",
            // Bullets and rockets fly straight, as triggers on the projectiles' layer (14).
            "@Bullet/Rigidbody.useGravity=false", "@Bullet/SphereCollider.isTrigger=true", "@Bullet/SphereCollider.radius=0.1", "@Bullet/GameObject.layer=14",
            "@Rocket/Rigidbody.useGravity=false", "@Rocket/SphereCollider.isTrigger=true", "@Rocket/GameObject.layer=14",
            // A spent casing is a small falling box that bullets pass (layer 2).
            "@BulletShell/BoxCollider.size=(0.05;0.05;0.1)", "@BulletShell/GameObject.layer=2",
            // A molotov's fire is a patch on the ground whose trigger burns the human bodies and cars in it; casts pass it (layer 2).
            "@Fire/BoxCollider.isTrigger=true", "@Fire/BoxCollider.size=(2;1;2)", "@Fire/GameObject.layer=2",
            "CarsManager",
            // The car prefabs, the same ones that Photon loads by name.
            "CarsManager.carInfo=$carInfo0,$carInfo1,$carInfo2,$carInfo3,$carInfo4",
            "GamePlayingMenu",
            "GamePlayingMenu.warning_LeaveThePoisonGas_UILabelOutLineColor+",
            "GamePlayingMenu.healing_ProgressBarUI+",
            "GamePlayingMenu.rescuing_ProgressBarUI+",
            // The tip a full weapon slot (or a second Molotov) shows.
            "GamePlayingMenu.tips_WeaponWasFull_TweenAlpha=+TweenAlpha,UILabel",
            "BroadcastSystem",
            "ScoreBroadcastSystem",
            "GameSyncTimer:GameSyncTimer,PhotonView",
            "SycManager",
            "TeammateManager",
            "GameButtonCenter:GameItemButtonCenter",
            "GameItemButtonCenter.gameItemButtons[7]",
            "GameItemButtonCenter.getOnCarButton+", "GameItemButtonCenter.getOffCarButton+", "GameItemButtonCenter.carWasFullButton+", "GameItemButtonCenter.pickItemButton+",
            "GameItemButtonCenter.rescueButton+", "GameItemButtonCenter.parachuteButton+", "GameItemButtonCenter.trash_Button+", "GameItemButtonCenter.reload_Button+",
            "GameItemButtonCenter.carTurbo=+NGUIGameObject,GameItemButton", "GameItemButtonCenter.carJump=+NGUIGameObject,GameItemButton",
            "PhotonVoiceManager",
            "MiniMapSystem",
            "MiniMapSystem.miniMap_Sign_Player_Prefab=@MiniMap_Sign",
            "MiniMapSystem.miniMap_Sign_Teammate_Prefab=@MiniMap_Sign",
            "MiniMapSystem.miniMap_Sign_MyArmyGroup_Prefab=@MiniMap_Sign",
            // The large map starts closed; a sign is placed by a tap on it.
            "MiniMapSystem.camera2!",
            "MiniMapSystem.miniMapTextureRoot2!",
            "MapSignSystem",
            "MapSignSystem.miniMap_Sign_Prefab=@MiniMap_Sign",
            "MapSignSystem.miniMapTextureRoot2=null",
            "MapSignSystem/MapSignSystem.miniMapTextureRoot2=#miniMapTextureRoot2",
            "ItemDescriptionRoot:",
            "UpdateSystem",
            "!PoisonGas",
            "PlayerBattleDataSystem:PlayerBattleDataSystem,PhotonView",
            "MobileController",
            "MobileController.joystick+",
            // The moving joystick stays shown; it converts touches through the NGUI camera, which is orthographic, a
            // world unit half the screen's height.
            "joystick/Joystick.dontHideAtStart=true",
            "nguiCamera/Camera.orthographic=true",
            "nguiCamera/Camera.orthographicSize=1",
            "HpUIManager",
            "GameTeamMatchSystem",
            "GameAnomalyStatisticsSystem:GameAnomalyStatisticsSystem,PhotonView",
            "ForceKillsSystem:ForceKillsSystem,PhotonView",
            "FlagUIManager",
            "BackgroundManager",
            "ArmyGroupManager",
            "!GameOverMenu",
            "GameOverMenu.survivor_UILabel=+UILabel,TweenScale", "GameOverMenu.kill_UILabel=+UILabel,TweenScale",
            "GameOverMenu.getMoney_UILabel=+UILabel,TweenScale", "GameOverMenu.damage_UILabel=+UILabel,TweenScale",
            "GameOverMenu.score_UILabel=+UILabel,TweenScale",
            "GameOverMenu.rateWindow=+RateWindow,UILabel",
            "rateWindow/UILabel.text=Do you like the game? Rate it!",
            "GameOverMenu.rateWindow!",
            // A notice shown for five seconds once the results open; the buttons that unfold from a tap on their arrow.
            "AutoHide", "AutoHide.target=null", "AutoHide/AutoHide.target=#GameOverMenu",
            "UnfoldButtonEffect", "UnfoldButtonEffect.buttons[2]",
            "!GameWinMenu",
            "GameWinMenu.win=+TweenAlpha,TweenScale,WinLabel",
            "GameWinMenu.add_playerMoney_UILabel=+UILabel,TweenScale",
            "GameWinMenu.playerMoney_UILabel=+UILabel,TweenScale",
            "GameWinMenu.win_cn_UILabel!",
            "GameWinMenu.win_en_UILabel!",
            "!GameOverMenu_BattlefieldMode",
            "!BattlefielModeVictoryOrDefeatMenu",
            "!GameTestPassMenu",
            // The box offer: its window's title and the one way offered to take the box (an ad when one is ready, else a share).
            "!GetBoxWindows:GetBoxWindows,UILabel", "GetBoxWindows/UILabel.text=You got a box! Take it?",
            "GetBoxWindows.watchADGetBox=+UILabel", "watchADGetBox/UILabel.text=Watch an ad to get the box",
            "GetBoxWindows.shareGameGetBox=+UILabel", "shareGameGetBox/UILabel.text=Share the game to get the box",
            "!GameObserverMenu",
            "!Helicopter",
            "!EquipmentBackpackMenu",
            "EquipmentBackpackMenu.equipmentBackpackUIs[6]",
            // Each slot is its own root, holding its sprite and labels, which Close hides together.
            "EquipmentBackpackUI.root=null",
            "equipmentBackpackUIs0/EquipmentBackpackUI.root=#equipmentBackpackUIs0", "equipmentBackpackUIs1/EquipmentBackpackUI.root=#equipmentBackpackUIs1",
            "equipmentBackpackUIs2/EquipmentBackpackUI.root=#equipmentBackpackUIs2", "equipmentBackpackUIs3/EquipmentBackpackUI.root=#equipmentBackpackUIs3",
            "equipmentBackpackUIs4/EquipmentBackpackUI.root=#equipmentBackpackUIs4", "equipmentBackpackUIs5/EquipmentBackpackUI.root=#equipmentBackpackUIs5",
            "ADSystem",
            "ShareSystem:ShareSystem,cn.sharesdk.unity3d.ShareSDK",
            // The chat panel, its shortcut messages (as many as PlayerInformation's defaults) and the reply list.
            "ChatSystem",
            "ChatSystem.chatWindow+",
            "!ShortcutChatMenu",
            "ShortcutChatMenu.shortcutChatButtons[8]",
            "ShortcutChatButton.reviseButton=+BoxCollider",
            "ReplyPlayersManager",
            "ReplyPlayersManager.uiLabels[5]",
            "ReplyPlayersManager.replyButtons!",
            "!PlayerBattleScoreLeaderboardMenu",
            "CrownSystem",
            "GameManager.gameResumeMenu!",
            "GameManager.tryingToReconnect_UILabel!",
            // The slot buttons' reloading fill.
            "GameItemButton.reloadingUI+",
            // Food and weapons are no equipment.
            "virtualGameItems0/GameItem.equipment=null", "virtualGameItems1/GameItem.equipment=null", "virtualGameItems2/GameItem.equipment=null",
            "virtualGameItems3/GameItem.equipment=null", "virtualGameItems4/GameItem.equipment=null", "virtualGameItems5/GameItem.equipment=null",
            "virtualGameItems6/GameItem.equipment=null", "virtualGameItems7/GameItem.equipment=null", "virtualGameItems8/GameItem.equipment=null",
            "virtualGameItems9/GameItem.equipment=null", "virtualGameItems10/GameItem.equipment=null", "virtualGameItems11/GameItem.equipment=null",
            // The equipments' own names, under which one dropped at death (capture and battlefield) is made again.
            "virtualGameItems12/Equipment.gameItemName=Lv1_Cap", "virtualGameItems13/Equipment.gameItemName=Lv2_Cap", "virtualGameItems14/Equipment.gameItemName=Lv3_Cap",
            "virtualGameItems15/Equipment.gameItemName=Lv1_Clothing", "virtualGameItems16/Equipment.gameItemName=Lv2_Clothing", "virtualGameItems17/Equipment.gameItemName=Lv3_Clothing",
            "virtualGameItems18/Equipment.gameItemName=Lv1_Shoes", "virtualGameItems19/Equipment.gameItemName=Lv2_Shoes", "virtualGameItems20/Equipment.gameItemName=Lv3_Shoes",
            "virtualGameItems21/Equipment.gameItemName=ArmourPiercingBullets", "virtualGameItems22/Equipment.gameItemName=ElectricShockBullets",
            "virtualGameItems23/Equipment.gameItemName=MercuryBullets", "virtualGameItems24/Equipment.gameItemName=GunGrip", "virtualGameItems25/Equipment.gameItemName=GunSight",
            "virtualGameItems26/Equipment.gameItemName=GunStock", "virtualGameItems27/Equipment.gameItemName=TacticalGloves", "virtualGameItems28/Equipment.gameItemName=Telescope",
        };

        /// <summary>
        /// The battle-royale match: BigWorld1 and BigWorld2 hold the same objects. As in each of these match scenes, the
        /// scene's InstantiateScene_ sets the game state before GameManager's Awake reads it.
        /// </summary>
        private static readonly string[] BigWorld = Concat(new[]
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
            "PoisonGas.myMaterial=new",
            "PoisonGas.textureScale=25",
            "PoisonGas.centerPosition=(2000;0;2000)",
            "PoisonGas.sizeOfStep=20,14,9,5,2,1",
            "PoisonGas.damagePercentOfStep=0.01,0.02,0.03,0.05,0.08,0.1",
            "PoisonGas.pauseTimeOfStep=60,60,45,45,30,30",
            "PoisonGas.toMinimumSizeUsedTime_Minute=8",
            "PoisonGas.safePoint+",
            "PoisonGas.poisonGasTextures_Poison+",
            "PoisonGas.poisonGasTextures_Safe+",
            "PoisonGas.poisonGasTimeRemainingMessageUI_CN+",
            "PoisonGas.poisonGasTimeRemainingMessageUI_EN+",
            "Airplane.mapCenterPoint=(2000;200;2000)",
            "Airplane.moveSpeed=56",
            "AirDropSystem.mapCenterPoint=(2000;0;2000)",
            "AirDropSystem.airDropZones[1]",
            "AirDropSystem.airDropZones[0].rangeX=(0;4000)",
            "AirDropSystem.airDropZones[0].rangeZ=(0;4000)",
            // The crate and its map sign show from the drop's release (AirDrop switches them on then).
            "AirDrop.airDropObj!",
            "AirDrop.airDropSign!",
            // A lake (deep water, layer 4, where humans and cars drown) and the river beside it (shallow, layer 12: the
            // cars' spray and bubbles), between the create points.
            "Lake:BoxCollider,Water,WaterSimulation",
            "Lake/BoxCollider.isTrigger=true", "Lake/BoxCollider.size=(60;4;60)", "Lake/Transform.position=(1150;-1;1150)", "Lake/GameObject.layer=4",
            "WaterSimulation.mat=new", "WaterSimulation.offsetX_Speed=0.02", "WaterSimulation.offsetY_Speed=0.01",
            "River:BoxCollider,QiPao",
            "River/BoxCollider.isTrigger=true", "River/BoxCollider.size=(60;2;40)", "River/Transform.position=(1150;-0.5;1220)", "River/GameObject.layer=12",
            "InstantiateScene_BigWorld",
            "GameManager:GameManager,PhotonView",
        }, Concat(Concat(CreatePoints("randomItemsCreatePoints_1", "RandomItemsCreatePoint", 500), CreatePoints("randomItemsCreatePoints_2", "RandomItemsCreatePoint", 500)),
            Concat(CreatePoints("randomItemsCreatePoints_3", "RandomItemsCreatePoint", 200), CreatePoints("randomCarsCreatePoints_1", "RandomCarsCreatePoint", 400))));

        /// <summary>
        /// The capture and battlefield matches' honor shop (its button opens the closed menu; its commodities, each under
        /// its tab: the AK47 and the Molotov, a helmet, a bandage, a car) with its backpack slots, and the battlefield's
        /// intro panel.
        /// </summary>
        private static readonly string[] SuppliesShop =
        {
            "!SuppliesShopMenu",
            "SuppliesShopMenu.suppliesType_UISprites[4]",
            "SuppliesShopMenu.suppliesBackpackWeaponUIs[4]",
            "SuppliesShopMenu.suppliesBackpackEquipmentUIs[6]",
            "SuppliesShopMenu.suppliesBackpackMedcineUIs[3]",
            "suppliesBackpackWeaponUIs1/SuppliesBackpackUI.index=1", "suppliesBackpackWeaponUIs2/SuppliesBackpackUI.index=2", "suppliesBackpackWeaponUIs3/SuppliesBackpackUI.index=3",
            "suppliesBackpackEquipmentUIs1/SuppliesBackpackUI.index=1", "suppliesBackpackEquipmentUIs2/SuppliesBackpackUI.index=2", "suppliesBackpackEquipmentUIs3/SuppliesBackpackUI.index=3",
            "suppliesBackpackEquipmentUIs4/SuppliesBackpackUI.index=4", "suppliesBackpackEquipmentUIs5/SuppliesBackpackUI.index=5",
            "suppliesBackpackMedcineUIs1/SuppliesBackpackUI.index=1", "suppliesBackpackMedcineUIs2/SuppliesBackpackUI.index=2",
            "Supplies_AK47:SuppliesCommodityInfo", "Supplies_AK47/SuppliesCommodityInfo.gameItemName=AK47", "Supplies_AK47/Transform.parent=#weaponMenu",
            "Supplies_Molotov:SuppliesCommodityInfo", "Supplies_Molotov/SuppliesCommodityInfo.gameItemName=Molotov", "Supplies_Molotov/Transform.parent=#weaponMenu",
            "Supplies_Lv1_Cap:SuppliesCommodityInfo", "Supplies_Lv1_Cap/SuppliesCommodityInfo.gameItemName=Lv1_Cap", "Supplies_Lv1_Cap/Transform.parent=#equipmentMenu",
            "Supplies_Bandage:SuppliesCommodityInfo", "Supplies_Bandage/SuppliesCommodityInfo.gameItemName=Bandage", "Supplies_Bandage/Transform.parent=#medicalMenu",
            "Supplies_Small4x4:SuppliesCommodityInfo", "Supplies_Small4x4/SuppliesCommodityInfo.carNum=2", "Supplies_Small4x4/Transform.parent=#vehicleMenu",
            "Tutorial_BattlefieldMode",
            "Tutorial_BattlefieldMode.closeButton!",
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
                    "GameResolutionSetting",
                    "GameNetwork.freeGiftTimer=null",
                    "GameLoginMenu.loginButtons!",
                    // The agreement's toggle, checked at the start, shows or hides the guest and phone buttons.
                    "AgreementCheckbox.guestGO=&GameLoginMenu.loginButtons/guestGO:UILabel",
                    "AgreementCheckbox.mobileGO=&GameLoginMenu.loginButtons/mobileGO:UILabel",
                    "guestGO/UILabel.text=Guest Login",
                    "mobileGO/UILabel.text=Phone Login",
                    "AgreementCheckbox.uiToggle.startsActive=true",
                    "AgreementCheckbox.uiToggle.onChange=AgreementCheckbox.Change",
                    "GameLoginMenu.pleaseUpdateGame=+UILabel",
                    "GameLoginMenu.pleaseUpdateGame!",
                    "pleaseUpdateGame/UILabel.text=A new version is out: please update the game",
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
                    "ChooseSystemLanguage",
                    "UploadPlayerDataSystem",
                    "CharactersManager",
                    "PetsManager",
                    "GameBGM:GameBGM,AudioSource",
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
                    "!Leaderboard",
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
                    // Each board's rows lie in its tab, which shows while the tab is chosen.
                    "listRoot_TodayChiJi/Transform.parent=#todayChiJi",
                    "listRoot_MonthChiJi/Transform.parent=#monthChiJi",
                    "listRoot_TotalScore/Transform.parent=#totalScore",
                    "Leaderboard.leaderboardPlayerInfo_Prefab=@LeaderboardPlayerInfo",
                    "Leaderboard.myLeaderboardPlayerInfo+",
                    "Leaderboard.connecting_UILabel=&Leaderboard.bgs/connecting_UILabel:UILabel,UILocalize",
                    "LeaderboardPlayerInfo.label_UILabel=+UILabel,UILocalize",
                    // The gift menu's coin sound is played by a GameManager the menu holds on an inactive object.
                    "GameGiftMenu.gameManager+",
                    "GameGiftMenu.gameManager!",
                    "GameGiftMenu.gameMoney_UILabel=+UILabel,TweenScale",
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
                    // Each price on its buy button, which hides once the item is owned.
                    "CharactersShopMenu.money_7Day_UILabel=&CharactersShopMenu.moneyBuy_7DayGO/money_7Day_UILabel:UILabel",
                    "CharactersShopMenu.money_30Day_UILabel=&CharactersShopMenu.moneyBuy_30DayGO/money_30Day_UILabel:UILabel",
                    "CharactersShopMenu.money_Forever_UILabel=&CharactersShopMenu.moneyBuy_ForeverGO/money_Forever_UILabel:UILabel",
                    "CharactersShopMenu.diamond_7Day_UILabel=&CharactersShopMenu.diamondBuy_7DayGO/diamond_7Day_UILabel:UILabel",
                    "CharactersShopMenu.diamond_30Day_UILabel=&CharactersShopMenu.diamondBuy_30DayGO/diamond_30Day_UILabel:UILabel",
                    "CharactersShopMenu.diamond_Forever_UILabel=&CharactersShopMenu.diamondBuy_ForeverGO/diamond_Forever_UILabel:UILabel",
                    "CharactersShopMenu.cash_7Day_UILabel=&CharactersShopMenu.cashBuy_7DayGO/cash_7Day_UILabel:UILabel",
                    "CharactersShopMenu.cash_30Day_UILabel=&CharactersShopMenu.cashBuy_30DayGO/cash_30Day_UILabel:UILabel",
                    "CharactersShopMenu.cash_Forever_UILabel=&CharactersShopMenu.cashBuy_ForeverGO/cash_Forever_UILabel:UILabel",
                    "ShopCharacterInfo.num=1",
                    "ShopCharacterInfo.characterGetWays=Money",
                    "ShopCharacterInfo.money_Forever=6888",
                    "ShopCharacterInfo.diamond_Forever=300",
                    "ShopCharacterInfo.character_Prefab=@TweenRotation",
                    "ParachutesShopMenu.shopParachuteInfos[1]",
                    "ParachutesShopMenu.money_7Day_UILabel=&ParachutesShopMenu.moneyBuy_7DayGO/money_7Day_UILabel:UILabel",
                    "ParachutesShopMenu.money_30Day_UILabel=&ParachutesShopMenu.moneyBuy_30DayGO/money_30Day_UILabel:UILabel",
                    "ParachutesShopMenu.diamond_7Day_UILabel=&ParachutesShopMenu.diamondBuy_7DayGO/diamond_7Day_UILabel:UILabel",
                    "ParachutesShopMenu.diamond_30Day_UILabel=&ParachutesShopMenu.diamondBuy_30DayGO/diamond_30Day_UILabel:UILabel",
                    "ParachutesShopMenu.cash_7Day_UILabel=&ParachutesShopMenu.cashBuy_7DayGO/cash_7Day_UILabel:UILabel",
                    "ParachutesShopMenu.cash_30Day_UILabel=&ParachutesShopMenu.cashBuy_30DayGO/cash_30Day_UILabel:UILabel",
                    "ShopParachuteInfo.num=1",
                    "ShopParachuteInfo.commodityGetWays=Money",
                    "ShopParachuteInfo.isLife=true",
                    "ShopParachuteInfo.money_7Days=1000",
                    "ShopParachuteInfo.money_30Days=3000",
                    "PetsShopMenu.shopPetInfos[1]",
                    "PetsShopMenu.money_7Day_UILabel=&PetsShopMenu.moneyBuy_7DayGO/money_7Day_UILabel:UILabel",
                    "PetsShopMenu.money_30Day_UILabel=&PetsShopMenu.moneyBuy_30DayGO/money_30Day_UILabel:UILabel",
                    "PetsShopMenu.money_Forever_UILabel=&PetsShopMenu.moneyBuy_ForeverGO/money_Forever_UILabel:UILabel",
                    "PetsShopMenu.diamond_7Day_UILabel=&PetsShopMenu.diamondBuy_7DayGO/diamond_7Day_UILabel:UILabel",
                    "PetsShopMenu.diamond_30Day_UILabel=&PetsShopMenu.diamondBuy_30DayGO/diamond_30Day_UILabel:UILabel",
                    "PetsShopMenu.diamond_Forever_UILabel=&PetsShopMenu.diamondBuy_ForeverGO/diamond_Forever_UILabel:UILabel",
                    "PetsShopMenu.cash_7Day_UILabel=&PetsShopMenu.cashBuy_7DayGO/cash_7Day_UILabel:UILabel",
                    "PetsShopMenu.cash_30Day_UILabel=&PetsShopMenu.cashBuy_30DayGO/cash_30Day_UILabel:UILabel",
                    "PetsShopMenu.cash_Forever_UILabel=&PetsShopMenu.cashBuy_ForeverGO/cash_Forever_UILabel:UILabel",
                    "PetsShopMenu.cashBuyStrengthen_UILabel=&PetsShopMenu.cashStrengthenGO/cashBuyStrengthen_UILabel:UILabel",
                    "ShopPetInfo.commodityGetWays=Diamond",
                    "ShopPetInfo.diamond_Forever=600",
                    "!GameShopMenu_Discount",
                    "GameShopMenu_Discount.shopDiscountInfos[5]",
                    "GameShopMenu_Discount.lDrag+",
                    "GameShopMenu_Discount>lDrag/LDrag.itemsCount=5",
                    "ShopDiscountInfo.originalDiamond=1280",
                    "ShopDiscountInfo.nowDiamond=980",
                    "!GameShopMenu_Temp",
                    "GameShopMenu_Temp.lDrag+",
                    // Indexed by character number, as Buy, Get and CashPay read them: 2 to 11 are for sale, and the
                    // carousel starts on the first of them.
                    "GameShopMenu_Temp.shopCharacterInfos[12]",
                    // Each item's name is a localization key, as the scene's; a price shows on its buy button.
                    "GameShopMenu_Temp.shopCharacterInfos[2].characterName=Character2", "GameShopMenu_Temp.shopCharacterInfos[3].characterName=Character3", "GameShopMenu_Temp.shopCharacterInfos[4].characterName=Character4",
                    "GameShopMenu_Temp.shopCharacterInfos[5].characterName=Character5", "GameShopMenu_Temp.shopCharacterInfos[6].characterName=Character6", "GameShopMenu_Temp.shopCharacterInfos[7].characterName=Character7",
                    "GameShopMenu_Temp.shopCharacterInfos[8].characterName=Character8", "GameShopMenu_Temp.shopCharacterInfos[9].characterName=Character9", "GameShopMenu_Temp.shopCharacterInfos[10].characterName=Character10",
                    "GameShopMenu_Temp.shopCharacterInfos[11].characterName=Character11",
                    "GameShopMenu_Temp.money_UILabel=&GameShopMenu_Temp.buyGO/money_UILabel:UILabel",
                    "GameShopMenu_Temp.cash_UILabel=&GameShopMenu_Temp.cashBuyGO/cash_UILabel:UILabel",
                    "GameShopMenu_Temp.lDrag.nowIndex=2",
                    // The buttons the shops switch on and off by what is owned and in use, each with its label.
                    "CharactersShopMenu.useGO=+UILabel", "CharactersShopMenu.usingGO=+UILabel", "CharactersShopMenu.getGO=+UILabel", "CharactersShopMenu.shareGO=+UILabel",
                    "ParachutesShopMenu.useGO=+UILabel", "ParachutesShopMenu.usingGO=+UILabel", "ParachutesShopMenu.getGO=+UILabel", "ParachutesShopMenu.shareGO=+UILabel",
                    "PetsShopMenu.useGO=+UILabel", "PetsShopMenu.usingGO=+UILabel", "PetsShopMenu.getGO=+UILabel", "PetsShopMenu.shareGO=+UILabel",
                    "GameShopMenu_Temp.useGO=+UILabel", "GameShopMenu_Temp.usingGO=+UILabel", "GameShopMenu_Temp.getGO=+UILabel", "GameShopMenu_Temp.shareGO=+UILabel",
                    "useGO/UILabel.text=Use", "usingGO/UILabel.text=Using", "getGO/UILabel.text=Get", "shareGO/UILabel.text=Share",
                    "GameShopMenu_Temp>lDrag/LDrag.itemsCount=12",
                    "GameBoxesMenu.boxes[3]",
                    "GameBoxesMenu.box_UISprites[3]",
                    "GameBoxesMenu.time_UILabels[3]",
                    // Each slot's sprite and time lie in its box, which hides once the slot is empty.
                    "box_UISprites0/Transform.parent=#boxes0", "box_UISprites1/Transform.parent=#boxes1", "box_UISprites2/Transform.parent=#boxes2",
                    "time_UILabels0/Transform.parent=#boxes0", "time_UILabels1/Transform.parent=#boxes1", "time_UILabels2/Transform.parent=#boxes2",
                    // A reward's money and diamonds show in its window, which CloseRewards hides.
                    "GameBoxesMenu.rewardMoney_UILabel=&GameBoxesMenu.rewards/rewardMoney_UILabel:UILabel",
                    "GameBoxesMenu.rewardDiamond_UILabel=&GameBoxesMenu.rewards/rewardDiamond_UILabel:UILabel",
                    "ActiveValueMenu.rewardMoney_UILabel=&ActiveValueMenu.rewards/rewardMoney_UILabel:UILabel",
                    "ActiveValueMenu.rewardDiamond_UILabel=&ActiveValueMenu.rewards/rewardDiamond_UILabel:UILabel",
                    // A row for each mission and chest: the login mission first, then in ActiveValueType's order.
                    "ActiveValueMenu.activeValueMissions[23]",
                    "ActiveValueMenu.activeValueMissions[0].activeValueType=IsGetLogin",
                    "ActiveValueMenu.activeValueMissions[1].activeValueType=IsShareGameToday",
                    "ActiveValueMenu.activeValueMissions[2].activeValueType=IsGetPlayWithFriendsOneTimes",
                    "ActiveValueMenu.activeValueMissions[3].activeValueType=IsGetPlayWithFriendsThreeTimes",
                    "ActiveValueMenu.activeValueMissions[4].activeValueType=IsKill5EnemiesInOneGame",
                    "ActiveValueMenu.activeValueMissions[5].activeValueType=SurvivalTimeMoreThan25MinutesToday",
                    "ActiveValueMenu.activeValueMissions[6].activeValueType=IsCompleteAGameBetween11To15",
                    "ActiveValueMenu.activeValueMissions[7].activeValueType=IsCompleteAGameBetween16To22",
                    "ActiveValueMenu.activeValueMissions[8].activeValueType=PoisonEnemyAndLose15HealthAtATime",
                    "ActiveValueMenu.activeValueMissions[9].activeValueType=ACritDamageTo100Damage",
                    "ActiveValueMenu.activeValueMissions[10].activeValueType=KnockDownEnemy50MetersAway",
                    "ActiveValueMenu.activeValueMissions[11].activeValueType=ReducesEnemyMovementSpeedBy60Percent",
                    "ActiveValueMenu.activeValueMissions[12].activeValueType=IsGet50KillsByToday",
                    "ActiveValueMenu.activeValueMissions[13].activeValueType=IsGet750PoisonDamageByToday",
                    "ActiveValueMenu.activeValueMissions[14].activeValueType=IsGet500BurningDamageByToday",
                    "ActiveValueMenu.activeValueMissions[15].activeValueType=IsGet5000CritDamageByToday",
                    "ActiveValueMenu.activeValueMissions[16].activeValueType=ActiveValue600ByWeek",
                    "ActiveValueMenu.activeValueMissions[17].activeValueType=ActiveValue1200ByWeek",
                    "ActiveValueMenu.activeValueMissions[18].activeValueType=ActiveValue30ByToday",
                    "ActiveValueMenu.activeValueMissions[19].activeValueType=ActiveValue60ByToday",
                    "ActiveValueMenu.activeValueMissions[20].activeValueType=ActiveValue90ByToday",
                    "ActiveValueMenu.activeValueMissions[21].activeValueType=ActiveValue120ByToday",
                    "ActiveValueMenu.activeValueMissions[22].activeValueType=ActiveValue150ByToday",
                    // The notices, fetched from the server once the menu starts, open in their window.
                    "IxvatixInternalADAndNotice",
                    "IxvatixInternalADAndNotice.ixvatixInternalADAndNoticeWindows_Horizontal_Prefab=@IxvatixInternalADAndNoticeWindows",
                    "IxvatixInternalADAndNotice.ixvatixInternalADAndNoticeWindows_Vertical_Prefab=@IxvatixInternalADAndNoticeWindows",
                    "IxvatixInternalADAndNoticeWindows.noticeWindows!",
                    "GiftSystem",
                    "GameResolutionSetting",
                    // The tips' keys (Localization shows a key where its table has no text) and their label.
                    "GameTips",
                    "GameTips.tips=Stay inside the white circle: the poison gas closes in,Cars drown in deep water: drive around the lake,"
                        + "Tap Pick up beside an item to put it in your backpack,A medkit heals more than a bandage",
                    "IntroAndGuideView",
                    "IntroAndGuideView.views[2]",
                    "Live",
                    "GetRewardsUI",
                    "ClearUIInput",
                    "ShowWhenTouch",
                    "ShowWhenTouch.showGO!",
                    "GeneraterAvatar:SkinnedMeshRenderer,GeneraterAvatar",
                    "CostumeInfo",
                    "HeadCostumeInfo",
                    "BackgroundManager_MainMenu",
                    "CalculateTotalPaymentAmount",
                    // The device-layout parts: positions and sizes for the screen's shape, a panel's sorting order.
                    "WhenIphoneX",
                    "PADSizeControl",
                    "UIPanelSetting:UIPanel,UIPanelSetting",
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
                    "GameStartCountdown.loadingGO=+CloseRoom",
                    "GameStartCountdown.loadingGO!",
                    "GameStartCountdown.networkProgressBarUI+",
                    "CloudSystem",
                    "AmbientSystem.ambientlLights[4]",
                    "CreateManager.poisonGas=null",
                    "GameCamera.player=null",
                    // The custom room's switches, shown to its master client; the loading screen closes the room.
                    "PublicRoomButtons",
                    "PublicRoomButtons.uiButtonEffect=+UIButtonEffect,UIButton,UISprite",
                    "UIButtonEffect.uiSprite_OnTheButton=+UISprite,UILabel",
                    "InstantiateScene_WaittingRoom",
                    "GameManager:GameManager,PhotonView",
                })
            },
            { "BigWorld1", Concat(System.Array.FindAll(Match, e => !e.StartsWith("GameManager:")), BigWorld) },
            { "BigWorld2", Concat(System.Array.FindAll(Match, e => !e.StartsWith("GameManager:")), BigWorld) },
            {
                "CaptureMode", Concat(Concat(System.Array.FindAll(Match, e => e != "ArmyGroupManager" && !e.StartsWith("GameManager:")), SuppliesShop), new[]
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
                    // The sides start at the ends of the field, the occupy points stand between them (Blue takes them from
                    // the first, Red from the last), each point's born points on its sides' sides of it.
                    "blueStartPoint/Transform.position=(100;0;500)",
                    "redStartPoint/Transform.position=(900;0;500)",
                    "occupyPoints0/Transform.position=(200;0;500)",
                    "occupyPoints1/Transform.position=(500;0;500)",
                    "occupyPoints2/Transform.position=(800;0;500)",
                    "armyGroup_Blue_BornPoint/Transform.localPosition=(-20;0;0)",
                    "armyGroup_Red_BornPoint/Transform.localPosition=(20;0;0)",
                    // A pond south of the first occupy point (the water layer, 4), its top just above the ground.
                    "Water:Water,BoxCollider",
                    "Water/GameObject.layer=4", "Water/BoxCollider.isTrigger=true", "Water/BoxCollider.size=(20;2;20)", "Water/Transform.position=(200;-0.5;470)",
                    "MapsManager.map2DArray[1]",
                    "Map2DArray.maps[1]",
                    "AmbientSystem.ambientlLights[4]",
                    "GameCamera.player=null",
                    "GameManager.respawnCountDownUI+",
                    "GameManager.respawnCountDownUI!",
                    "CloudSystem",
                    "GameManager:GameManager,PhotonView",
                })
            },
            {
                "BattlefieldMode", Concat(Concat(System.Array.FindAll(Match, e => e != "ArmyGroupManager" && !e.StartsWith("GameManager:")), SuppliesShop), new[]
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
                    "PoisonGas.myMaterial=new",
                    "PoisonGas.textureScale=25",
                    "PoisonGas.toMinimumSizeUsedTime_Minute=8",
                    "Airship.airDropZones[1]",
                    "Airship.airDropZones[0].rangeX=(-500;500)",
                    "Airship.airDropZones[0].rangeZ=(-500;500)",
                    "MapsManager.map2DArray[1]",
                    "Map2DArray.maps[1]",
                    "InstantiateScene_BattlefieldMode.helicopter_RespawnPoint_Blue=+Helicopter_RespawnPoint",
                    "InstantiateScene_BattlefieldMode.helicopter_RespawnPoint_Red=+Helicopter_RespawnPoint",
                    // Each side's helicopter hovers above its end of the battle area.
                    "blue/Transform.localPosition=(-300;150;0)",
                    "red/Transform.localPosition=(300;150;0)",
                    // A side respawns on the same helicopter it started on (the only objects of those names).
                    "RespawnSystem_BattlefieldMode.helicopter_RespawnPoint_Blue=null",
                    "RespawnSystem_BattlefieldMode.helicopter_RespawnPoint_Red=null",
                    "GameCamera.helicopter_RespawnPoint_Blue=null",
                    "GameCamera.helicopter_RespawnPoint_Red=null",
                    "RespawnSystem_BattlefieldMode/RespawnSystem_BattlefieldMode.helicopter_RespawnPoint_Blue=#helicopter_RespawnPoint_Blue",
                    "RespawnSystem_BattlefieldMode/RespawnSystem_BattlefieldMode.helicopter_RespawnPoint_Red=#helicopter_RespawnPoint_Red",
                    // A pond beside the ground below Blue's helicopter (the water layer, 4).
                    "Water:Water,BoxCollider",
                    "Water/GameObject.layer=4", "Water/BoxCollider.isTrigger=true", "Water/BoxCollider.size=(20;2;20)", "Water/Transform.position=(-300;-0.5;-40)",
                    "ForceKillsSystem.forceKillsUIs+",
                    "ForceKillsSystem.forceKillsUIs!",
                    "Airship.dottedLine_Material=new",
                    "BattlefielModeVictoryOrDefeatMenu.VICTORY_CN!",
                    "BattlefielModeVictoryOrDefeatMenu.VICTORY_EN!",
                    "BattlefielModeVictoryOrDefeatMenu.GOODLUCKNEXTTIME_CN!",
                    "BattlefielModeVictoryOrDefeatMenu.GOODLUCKNEXTTIME_EN!",
                    "BattlefielModeVictoryOrDefeatMenu.particleCamera!",
                    "BattlefielModeVictoryOrDefeatMenu.buttons!",
                    "AmbientSystem.ambientlLights[4]",
                    "GameCamera.player=null",
                    "GameManager.respawnCountDownUI+",
                    "GameManager.respawnCountDownUI!",
                    "GameManager.forceJumpCountDownUI+",
                    "GameManager.forceJumpCountDownUI!",
                    "GameManager:GameManager,PhotonView",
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
                    // Four steps, each a closed panel with its text: move, pick up, fire at the enemy, rescue the teammate.
                    "GameTutorial.tutorials_cn[4]",
                    "GameTutorial.tutorials_en[4]",
                    "GameTutorial.tutorials_cn!",
                    "GameTutorial.tutorials_en!",
                    "move_UILabel:UILabel", "move_UILabel/Transform.parent=#tutorials_en0",
                    "move_UILabel/UILabel.text=Move with the joystick: up-left to the wall, then up-right along it to the corner",
                    "pickUp_UILabel:UILabel", "pickUp_UILabel/Transform.parent=#tutorials_en1", "pickUp_UILabel/UILabel.text=Stand by an item and tap Pick up",
                    "fire_UILabel:UILabel", "fire_UILabel/Transform.parent=#tutorials_en2", "fire_UILabel/UILabel.text=Red HP is an enemy: tap Fire to shoot it",
                    "rescue_UILabel:UILabel", "rescue_UILabel/Transform.parent=#tutorials_en3",
                    "rescue_UILabel/UILabel.text=Orange HP is a downed teammate: go down-left along the wall to it and tap Rescue",
                    "move_CN_UILabel:UILabel", "move_CN_UILabel/Transform.parent=#tutorials_cn0", "move_CN_UILabel/UILabel.text=用摇杆移动：向左上走到墙边，再沿墙向右上走到墙角",
                    "pickUp_CN_UILabel:UILabel", "pickUp_CN_UILabel/Transform.parent=#tutorials_cn1", "pickUp_CN_UILabel/UILabel.text=站到物品旁边，点击拾取",
                    "fire_CN_UILabel:UILabel", "fire_CN_UILabel/Transform.parent=#tutorials_cn2", "fire_CN_UILabel/UILabel.text=红色血条是敌人：点击开火射击",
                    "rescue_CN_UILabel:UILabel", "rescue_CN_UILabel/Transform.parent=#tutorials_cn3", "rescue_CN_UILabel/UILabel.text=橙色血条是倒地的队友：沿墙向左下走到他身边，点击救援",
                    // The player starts within 10 of (100;0;100); walls north and east of it meet at the corner where the
                    // supplies lie, the enemy a little west of it; the downed teammate lies by the north wall further west.
                    "InstantiateScene_Tutorial.mapSizeX=(100;100)",
                    "InstantiateScene_Tutorial.mapSizeZ=(100;100)",
                    "Wall_North:BoxCollider", "Wall_North/BoxCollider.size=(60;6;2)", "Wall_North/Transform.position=(100;3;131)",
                    "Wall_East:BoxCollider", "Wall_East/BoxCollider.size=(2;6;60)", "Wall_East/Transform.position=(131;3;100)",
                    "TutorialItem_AK47:CreateTutorialItem", "TutorialItem_AK47/CreateTutorialItem.gameItemName=AK47", "TutorialItem_AK47/CreateTutorialItem.ammoCount=30",
                    "TutorialItem_AK47/Transform.position=(128;0;128)",
                    "CreateTutorialAIHuman.myHuman=null",
                    "TutorialEnemy:CreateTutorialAIHuman", "TutorialEnemy/CreateTutorialAIHuman.isEnemy=true", "TutorialEnemy/CreateTutorialAIHuman.showTriggerDistance=12",
                    "TutorialEnemy/Transform.position=(118;0;120)",
                    "TutorialTeammate:CreateTutorialAIHuman", "TutorialTeammate/CreateTutorialAIHuman.showTriggerDistance=10", "TutorialTeammate/Transform.position=(80;0;129)",
                    "TutorialCar:CreateTutorialCar", "TutorialCar/CreateTutorialCar.carNum=2", "TutorialCar/Transform.position=(100;0;70)",
                    // The pass menu's title.
                    "GameTestPassMenu.pass=+TweenAlpha,TweenScale,UILabel",
                    "pass/UILabel.text=PASS",
                    "GameCamera.player=null",
                    "InstantiateScene_Tutorial",
                    "GameManager:GameManager,PhotonView",
                })
            },
        };

        /// <summary>
        /// The prefabs the scripts load by name (Resources.Load, PhotonNetwork.Instantiate) and those the lists name with "$". A GameItemName not
        /// listed here is a pick-up item: <see cref="Item"/>.
        /// </summary>
        public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>
        {
            {
                "Human", new[]
                {
                    "PhotonView", "Human", "HumanControl", "Backpack", "HumanProperty", "HumanStatus", "HumanEffect",
                    "NetworkHuman", "HumanIndividuality", "HumanUIs", "CharacterController", "Rigidbody",
                    // The body stands on its feet: a kinematic rigidbody moved by the controller (layer 9); the body
                    // trigger bullets hit (23); the core trigger, tagged Human, that the search sphere, water and
                    // the action trigger find (24).
                    "/Rigidbody.isKinematic=true", "/GameObject.layer=9", "/CharacterController.center=(0;1;0)", "/GameObject.tag=Player",
                    "myBodyTrigger/GameObject.tag=HumanBody", "myBodyTrigger/GameObject.layer=23", "myBodyTrigger/BoxCollider.isTrigger=true",
                    "myBodyTrigger/BoxCollider.center=(0;1;0)", "myBodyTrigger/BoxCollider.size=(1;2;1)",
                    "CoreTrigger:BoxCollider", "CoreTrigger/GameObject.tag=Human", "CoreTrigger/GameObject.layer=24",
                    "CoreTrigger/BoxCollider.isTrigger=true", "CoreTrigger/Transform.localPosition=(0;1;0)", "CoreTrigger/BoxCollider.size=(1;2;1)",
                    "humanActionTrigger/GameObject.layer=13", "humanActionTrigger/SphereCollider.isTrigger=true",
                    "humanActionTrigger/SphereCollider.center=(0;1;0)", "humanActionTrigger/SphereCollider.radius=2",
                    "humanFireControlSystem/GameObject.layer=10", "humanFireControlSystem/SphereCollider.isTrigger=true",
                    // Weapons are held, and aim at the core, at the body's height, so shots fly above the ground.
                    "humanFireControlSystem/Transform.localPosition=(0;1;0)",
                    // The owner judges its own damage (BackgroundManager turns that off only while the app is paused).
                    "Human.selfJudgmentDamage=true",
                    // The heal slots, in the order Backpack fills and uses them.
                    "Backpack.gameBackpackItemInfos_Heal[0].gameItemName=Medkit", "Backpack.gameBackpackItemInfos_Heal[1].gameItemName=Bandage",
                    "Backpack.gameBackpackItemInfos_Heal[2].gameItemName=EnergyDrink",
                    // What the action trigger is near is found at run time.
                    "HumanActionTrigger.nearestItem=null",
                    "HumanActionTrigger.nearestTeammate=null",
                    // Fire control and the action trigger are children; the model is a character made under the bodys
                    // child (character 16, the low-gravity one, the spaceman with his jet), and the parachute is made
                    // under bodys' child parachuteInstantiatePoint (parachute 2 the landing pod).
                    "Human.humanFireControlSystem=+HumanFireControlSystem,SphereCollider",
                    "Human.humanActionTrigger=+HumanActionTrigger,SphereCollider",
                    // bodys is also the body HumanControl turns to face where the player goes and fire control aims along.
                    "bodys>parachuteInstantiatePoint:", "Human.bodys=null", "Human.parachuteInstantiatePoint=null", "HumanControl.body=null",
                    "HumanFireControlSystem.body=null", "/Human.bodys=#bodys", "/Human.parachuteInstantiatePoint=#parachuteInstantiatePoint",
                    "/HumanControl.body=#bodys", "humanFireControlSystem/HumanFireControlSystem.body=#bodys",
                    "HumanIndividuality.characters=$Character,$Character,$Character,$Character,$Character,$Character,$Character,$Character,$Character,"
                        + "$Character,$Character,$Character,$Character,$Character,$Character,$Character,$Spaceman,$Character,$Character",
                    "HumanIndividuality.parachutes=$Parachute,$Parachute,$Apollo",
                    "HumanFireControlSystem.weaponAimRay=+WeaponAimRay",
                    "WeaponAimRay.lineRenderers[1]",
                    "HumanFireControlSystem.parabola=+Parabola",
                    "HumanFireControlSystem.aimTorusProjector=+AimTorusProjector",
                    "HumanIndividuality.pets[2]=@PetFollow,PetAnimation,Animation", "PetFollow.ownerPositions[10]",
                    // The shallow-water trigger child; the mini map's sign is made at run time.
                    "Human.humanSprayOfWaterTrigger=+HumanSprayOfWaterTrigger",
                    "Human.miniMap_Sign_Player=null",
                }
            },
            // A character model: the weapon point, at the hand's height, is a bone seven below its root (ten below the Human).
            {
                "Character", new[]
                {
                    "HumanAnimation", "HumanAudio", "Animator", "Bip>Pelvis>Spine>Spine1>Neck>Clavicle>UpperArm>WeaponPoint:CharactorWeaponPoint",
                    "WeaponPoint/Transform.localPosition=(0;1.2;0.4)",
                }
            },
            // The spaceman: his jet, three below the model's root, fires while he is in the air.
            {
                "Spaceman", new[]
                {
                    "HumanAnimation", "HumanAudio", "Animator", "Bip>Pelvis>Spine>Spine1>Neck>Clavicle>UpperArm>WeaponPoint:CharactorWeaponPoint",
                    "WeaponPoint/Transform.localPosition=(0;1.2;0.4)", "Bip>Pelvis>Spine>Jet:Spaceman_Jet,AudioSource", "Spaceman_Jet.particleSystems[2]=+ParticleSystem",
                }
            },
            { "Parachute", new[] { "Animation" } },
            // The landing pod: its ground trigger, at the pod's foot, lands it on the ground (layer 0) below a height of 150.
            {
                "Apollo", new[]
                {
                    "Apollo", "Animation", "BoxCollider", "AudioSource", "/GameObject.tag=Apollo", "/BoxCollider.enabled=false", "Apollo.particleSystems[2]=+ParticleSystem",
                    "ApolloGroundTrigger:BoxCollider,ApolloGroundTrigger", "ApolloGroundTrigger/BoxCollider.isTrigger=true",
                    "ApolloGroundTrigger/BoxCollider.center=(0;-4.5;0)",
                }
            },
            { "MolotovFire", new[] { "PhotonView", "MolotovFire" } },
            // The cars CarsManager makes by number (every number the scripts pick), and by PhotonNetwork.Instantiate under
            // its carInfo prefabs' names.
            { "carInfo0", Car(2, "Small4x4", 100) },
            // The Hummer holds a turret's fire control, which waits, its search sphere off, for a weapon to be given.
            { "carInfo1", Car(18, "Troop", 150, "Car.fireControlSystem=+CarFireControlSystem,SphereCollider", "CarFireControlSystem.weapon=+Weapon,WeaponAudio",
                "@CarFireControlSystem/SphereCollider.isTrigger=true", "@CarFireControlSystem/SphereCollider.enabled=false", "@CarFireControlSystem/GameObject.layer=10") },
            // The hovercraft turns its spoilers and sprays in shallow water: its spray trigger meets only the river (layer 12).
            { "carInfo2", Car(24, "Hovercraft", 150, "HovercraftSpoilers", "HovercraftSpoilers.spoilers[2]", "SprayOfWaterTrigger:BoxCollider,CarSprayOfWaterTrigger",
                "SprayOfWaterTrigger/GameObject.layer=12", "SprayOfWaterTrigger/BoxCollider.isTrigger=true", "CarSprayOfWaterTrigger.dontSlowDownWater=true",
                "CarSprayOfWaterTrigger.myRig=null", "SprayOfWaterTrigger/CarSprayOfWaterTrigger.myRig=#carInfo2") },
            { "carInfo3", Car(25, "Evo", 80, "CarTurbo") },
            { "carInfo4", Car(26, "Leap", 80, "CarJump") },
            { "HumanPhotonVoice", new[] { "PhotonView", "HumanPhotonVoice" } },
            // GamePool's effects, each sent back to its pool by its type (the tree's is the default).
            { "Spark", new[] { "ParticleControl", "ParticleControl.particleType=Spark" } },
            { "BulletSmoke", new[] { "ParticleControl", "ParticleControl.particleType=BulletSmoke" } },
            { "Explosion", new[] { "ParticleControl", "ParticleControl.particleType=Explosion" } },
            { "RocketSmoke", new[] { "ParticleControl", "ParticleControl.particleType=RocketSmoke" } },
            { "SprayOfWater", new[] { "ParticleControl", "ParticleControl.particleType=SprayOfWater" } },
            { "BombingParticle", new[] { "ParticleControl", "BombExplosionArea", "ParticleControl.particleType=BombingParticle" } },
        };

        public static readonly string[] Item =
        {
            "PhotonView", "GameItem", "ItemDescription", "BoxCollider", "ItemDescription.itemDescriptionUI=@ItemDescriptionUI",
            "/GameObject.tag=Item", "/BoxCollider.isTrigger=true", "GameItem.tweenPosition=+TweenPosition,GameItemEffect",
        };

        /// <summary>
        /// A car prefab of that number and type, parked (kinematic until a driver gets on): under its node (which a car
        /// kept asleep until its air drop lands hides) a solid body on the car bodies' layer (11) and the core trigger,
        /// tagged Car, that the search sphere and water find (Car.carCore, at the body's middle where weapons aim; aim
        /// reads the car two levels above it); a
        /// seat whose get-off point stands beside the body; the driver's voice, the crash sound and the body's tilt;
        /// then the parts given.
        /// </summary>
        private static string[] Car(int carNum, string carType, int hp, params string[] parts)
        {
            return Concat(new[]
            {
                "PhotonView", "CarInfo", "Car", "CarAudio", "Rigidbody", "SimpleCarController", "EasySuspension", "NetworkCar", "CarUIs", "ItemDescription",
                "CarStatus", "CarRigidbodyIsKinematicControl", "PersonSpeak", "CrashAudioTrigger", "CarPhysicsSimulationAnimation", "CarChangeColor",
                "CarInfo.carNum=" + carNum, "Car.carType=" + carType, "Car.maxHp=" + hp, "Car.nowHp=" + hp, "Car.areaDamage=+AreaDamage",
                "Car.carSeatAndTurrets[1]", "ItemDescription.itemDescriptionUI=@ItemDescriptionUI", "PersonSpeak.voice_Normal[1]=new",
                "/Rigidbody.isKinematic=true", "Car.node=null", "/Car.node=#node",
                "node>CarBody:BoxCollider", "CarBody/GameObject.layer=11", "CarBody/BoxCollider.center=(0;0.75;0)", "CarBody/BoxCollider.size=(2.5;1.5;5)",
                "node>Car:BoxCollider", "Car/GameObject.layer=24", "Car/BoxCollider.isTrigger=true", "Car/Transform.localPosition=(0;0.75;0)",
                "Car/BoxCollider.size=(2.5;1.5;5)", "Car.carCore=null", "/Car.carCore=#Car", "getOffPoint/Transform.localPosition=(2.5;0;0)",
            }, parts);
        }

        /// <summary>
        /// CreateManager's create points of that array: one every step units in a square grid over the map (0..4000 in
        /// x and z, the gas's early circles), on the lawn.
        /// </summary>
        private static string[] CreatePoints(string field, string type, int step)
        {
            int perSide = 4000 / step;
            var entries = new List<string> { "CreateManager." + field + "[" + perSide * perSide + "]=+" + type };
            for (int i = 0; i < perSide * perSide; i++)
            {
                entries.Add(field + i + "/Transform.position=(" + (step / 2 + step * (i % perSide)) + ";0;" + (step / 2 + step * (i / perSide)) + ")");
            }
            return entries.ToArray();
        }

        private static string[] Concat(string[] a, string[] b)
        {
            var all = new List<string>(a);
            all.AddRange(b);
            return all.ToArray();
        }
    }
}
