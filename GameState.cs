/// <summary>
/// Where the game is. Nothing sets Login: the game starts in it as the default value, so it must
/// stay first.
/// </summary>
public enum GameState
{
    Login,
    Menu,
    Lobby,
    WaittingRoom,
    Game,
    Playing,
    Pause,
    End
}
