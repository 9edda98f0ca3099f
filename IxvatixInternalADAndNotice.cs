/*
 * Fetches an advert and a notice from a server after a set delay, then shows them in a window
 * prefab once the game is in the menu. Start picks a horizontal or vertical layout from the screen
 * shape and starts GetAds_and_notice, which posts a form and passes the reply to OpenAD. OpenAD
 * chooses texture URLs and link URLs by orientation and system language. Chained coroutines then
 * download the advert texture, then the notice texture, and finally call LoadSuccess, which hands
 * both textures and both links to the window component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IxvatixInternalADAndNotice : MonoBehaviour
{
    [SerializeField]
    string bundleIdentifier;

    [SerializeField]
    private GameObject ixvatixInternalADAndNoticeWindows_Horizontal_Prefab;
    [SerializeField]
    private GameObject ixvatixInternalADAndNoticeWindows_Vertical_Prefab;
    private IxvatixInternalADAndNoticeWindows ixvatixInternalADAndNoticeWindows;

    private Texture2D _texture2D_AD;
    private Texture2D _texture2D_Notice;

    string _message;
    string _adUrl;
    string _noticeUrl;

    string _loadADTextureUrl;
    string _loadNoticeTextureUrl;

    private int loadedCount = 0;

    private bool isHorizontal;

    [SerializeField]
    private Vector3 instantiatePosition;
    /// <summary>
    /// Seconds that GetAds_and_notice waits before it sends the request.
    /// </summary>
    [SerializeField]
    private float dalay;

    [SerializeField]
    private bool dontShowIxvatixADForTheFirstTime;

    public static string NoticeURL = "http://203.0.113.10/ads_and_notice.php";
    private string hash = "hashcode";

    void Start()
    {
        if (IsShowIxvatixAD())
        {
            // A square screen counts as vertical.
            if (Screen.width > Screen.height)
            {
                isHorizontal = true;
            }
            else
            {
                isHorizontal = false;
            }

            StartCoroutine(GetAds_and_notice());
        }
    }

    /// <summary>
    /// When dontShowIxvatixADForTheFirstTime is set, the first run stores a PlayerPrefs flag and
    /// returns false, so nothing is shown. Every later run returns true.
    /// </summary>
    private bool IsShowIxvatixAD()
    {
        if (dontShowIxvatixADForTheFirstTime == false)
        {
            return true;
        }
        else
        {
            if (PlayerPrefs.GetInt("HDFCAD", 0) == 0)
            {
                PlayerPrefs.SetInt("HDFCAD", 1);
                PlayerPrefs.Save();
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    public IEnumerator GetAds_and_notice()
    {
        //delay
        yield return new WaitForSeconds(dalay);

        // The form posts a fixed hash value, the method name, and bundleIdentifier as the game
        // name.
        WWWForm form = new WWWForm();
        form.AddField("hash", hash);
        form.AddField("method", "GetAds_and_notice");
        form.AddField("myGameName", bundleIdentifier);

        WWW w = new WWW(NoticeURL, form);
        yield return w;

        if (w.error != null)
        {
        }
        else
        {
            OpenAD(w.text);
        }
    }

    //下载广告文字图
    private IEnumerator DownloadADTexture(string url)
    {
        WWW w = new WWW(url);
        yield return w;
        if (w.error != null)
        {
            LoadFail();
        }
        else
        {
            _texture2D_AD = w.texture;
            // The notice download starts only after the advert texture arrives. The two downloads
            // therefore run one after the other, and a failed advert download means the notice is
            // never fetched.
            StartCoroutine(DownloadNoticeTexture(_loadNoticeTextureUrl));
        }
    }

    //下载公告文字图
    private IEnumerator DownloadNoticeTexture(string url)
    {
        WWW w = new WWW(url);
        yield return w;
        if (w.error != null)
        {
            LoadFail();
        }
        else
        {
            _texture2D_Notice = w.texture;
            LoadSuccess();
        }
    }

    public void OpenAD(string text)
    {
        // Fields of the reply by index: 0 and 1 are the horizontal and vertical advert textures; 3
        // and 4 are the advert links for other languages and for Chinese; 5 and 6 are the Chinese
        // notice texture and link; 7 and 8 are the notice texture and link for other languages. A
        // reply with fewer than nine fields throws IndexOutOfRangeException.
        string[] textArray = text.Split('|'); //使用字符|分离，得到string[]

        if (isHorizontal == true)
        {
            _loadADTextureUrl = textArray[0];
        }
        else
        {
            _loadADTextureUrl = textArray[1];
        }

        if (Application.systemLanguage == SystemLanguage.Chinese) //如果是中文环境
        {
            _loadNoticeTextureUrl = textArray[5];
            _noticeUrl = textArray[6];

        }
        else
        {
            _loadNoticeTextureUrl = textArray[7];
            _noticeUrl = textArray[8];
        }

        //下载广告文字图
        StartCoroutine(DownloadADTexture(_loadADTextureUrl));

        // _adUrl is set after the download has started, but it is still set before LoadSuccess
        // reads it. The coroutine suspends at its first yield, and LoadSuccess runs only after
        // both downloads finish.
        if (Application.systemLanguage == SystemLanguage.Chinese) //如果是中文环境
        {
            _adUrl = textArray[4];

        }
        else
        {
            _adUrl = textArray[3];
        }
    }

    private void LoadSuccess()
    {
        if (CheckGameState() == true)
        {
            GameObject windowsObject;
            if (isHorizontal == true)
            {
                windowsObject = Instantiate(ixvatixInternalADAndNoticeWindows_Horizontal_Prefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            }
            else
            {
                windowsObject = Instantiate(ixvatixInternalADAndNoticeWindows_Vertical_Prefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            }

            // The window is spawned at the origin and then moved to the position set in the
            // inspector.
            windowsObject.transform.position = instantiatePosition;

            // The prefab must carry the window component, because its setters are called at once.
            ixvatixInternalADAndNoticeWindows = windowsObject.GetComponent<IxvatixInternalADAndNoticeWindows>();
            ixvatixInternalADAndNoticeWindows.SetADTexture(_texture2D_AD);
            ixvatixInternalADAndNoticeWindows.SetMessageTexture(_texture2D_Notice);
            ixvatixInternalADAndNoticeWindows.SetADUrl(_adUrl);
            ixvatixInternalADAndNoticeWindows.SetNoticeUrl(_noticeUrl);
        }
        else
        {
            // Outside the menu state, LoadSuccess schedules itself again one second later. The
            // downloaded textures are kept until the game is back in the menu.
            Invoke("LoadSuccess", 1);
        }
    }

    private void LoadFail()
    {
    }

    private bool CheckGameState()
    {
        if (GameManager.gameState == GameState.Menu)
        {
            return true;
        }
        return false;
    }
}
