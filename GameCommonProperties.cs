/*
 * Copies the values set on this component in the Inspector into static fields during Awake, so any
 * script can read the shared game settings through the class name without holding a reference to
 * the component. Until some instance's Awake has run, the statics keep their defaults of null,
 * zero and false. If several instances exist, the last one to wake decides the values.
 */
using UnityEngine;
public class GameCommonProperties : MonoBehaviour
{
    [SerializeField]
    private string _androidGameVersion;
    [SerializeField]
    private string _iOSGameVersion;
    [SerializeField]
    private int _maxPlayersOfTeam;
    [SerializeField]
    private int _startGamePlayerCount;//达到该数量后开始自动倒计时开始游戏
    [SerializeField]
    private int _maxPlayersPerRoom;//每个房间最大人数
    [SerializeField]
    private int _maxPlayersPerRoom_BattlefieldMode;//单打模式下每个房间最大人数
    [SerializeField]
    private int _gameStartPlayersCount_BattlefieldMode;//单打模式下游戏开始所需人数
    [SerializeField]
    private int _unlockRoomFriendsCount;
    [SerializeField]
    private bool _openSheHuiZhuYiTeSe;
    [SerializeField]
    private int _friendsCountLimit;

    /// <summary>
    /// Static, so one value is shared by every instance. Each is written only in Awake, so later
    /// Inspector edits do not reach these copies.
    /// </summary>
    public static string AndroidGameVersion;
    public static string IOSGameVersion;
    public static int MaxPlayersOfTeam;
    public static int StartGamePlayerCount;
    public static int MaxPlayersPerRoom;
    public static int MaxPlayersPerRoom_BattlefieldMode;
    public static int GameStartPlayersCount_BattlefieldMode;
    public static int UnlockRoomFriendsCount;
    public static bool OpenSheHuiZhuYiTeSe;
    public static int FriendsCountLimit;

    void Awake()
    {
        MaxPlayersOfTeam = _maxPlayersOfTeam;
        StartGamePlayerCount = _startGamePlayerCount;
        MaxPlayersPerRoom = _maxPlayersPerRoom;
        UnlockRoomFriendsCount = _unlockRoomFriendsCount;
        OpenSheHuiZhuYiTeSe = _openSheHuiZhuYiTeSe;
        MaxPlayersPerRoom_BattlefieldMode = _maxPlayersPerRoom_BattlefieldMode;
        GameStartPlayersCount_BattlefieldMode=_gameStartPlayersCount_BattlefieldMode;
        AndroidGameVersion = _androidGameVersion;
        IOSGameVersion = _iOSGameVersion;
        FriendsCountLimit = _friendsCountLimit;
    }
}
