using UnityEngine;

public class MainMenuSceneInitialied : MonoBehaviour
{
    public ActiveValueMenu activeValueMenu;
    public GameBoxesMenu gameBoxesMenu;
    public ShareGameMenu shareGameMenu;
    public GameOptionsMenu gameOptionsMenu;

    public GameObject kingOfSurvival_CN;
    public GameObject kingOfSurvival_EN;

    private bool gotNetworkTime = false;
    private void Awake()
    {
        // Lets the screen dim and sleep according to the device's own settings.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        PlayerInformation.ChangeCharactersFormat();
        GameManager.gameState = GameState.Menu;
        gameOptionsMenu.InitializedSetting();
        // Pausing the AudioListener silences all game audio at once when the sound option is off.
        if(GameOptions.Sound)
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }

        // Only an exact "English" shows the EN title object; any other language value shows the CN
        // one.
        if(Localization.language == "English")
        {
            kingOfSurvival_CN.SetActive(false);
            kingOfSurvival_EN.SetActive(true);
        }
        else
        {
            kingOfSurvival_CN.SetActive(true);
            kingOfSurvival_EN.SetActive(false);
        }

        GameTime.Instance.Initialized();
        activeValueMenu.Initialized();
        shareGameMenu.CheckRedPoint();

        // Polls once per second, starting after one second, until GameTime reports a synced
        // network time.
        InvokeRepeating ("CheckGameTimeIsInitialized", 1f, 1f);
    }

    private void Start()
    {
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    private void CheckGameTimeIsInitialized()
    {
        if(GameTime.Instance.isSyncNetworkTime)
        {
            // Cancelling before CheckBox makes the box check run only once.
            CancelInvoke("CheckGameTimeIsInitialized");
            gameBoxesMenu.CheckBox();
        }
    }
}
