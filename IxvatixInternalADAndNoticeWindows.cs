/*
 * Holds the advert and notice textures and links passed in by the loader, and takes the user
 * through two panels. The first CloseWindows call swaps the advert panel for the notice panel, and
 * the second call destroys the whole window. The two open methods launch whichever link was set.
 */
using UnityEngine;

//UI广告及公告界面管理脚本
public class IxvatixInternalADAndNoticeWindows : MonoBehaviour
{
    [SerializeField]
    private UITexture adTexture;
    [SerializeField]
    private UITexture noticeTexture;
    [SerializeField]
    private GameObject adWindows;
    [SerializeField]
    private GameObject noticeWindows;

    private string adUrl;
    private string noticeUrl;

    /// <summary>
    /// Stays 0 while the advert panel is shown and becomes 1 once the notice panel has replaced it.
    /// </summary>
    int step = 0; //步骤

    //设置广告贴图
    public void SetADTexture(Texture2D texture2D)
    {
        adTexture.mainTexture = texture2D;
    }

    //设置公告贴图
    public void SetMessageTexture(Texture2D texture2D)
    {
        noticeTexture.mainTexture = texture2D;
    }

    //设置广告网址
    public void SetADUrl(string url)
    {
        adUrl = url;
    }

    //设置公告网址
    public void SetNoticeUrl(string url)
    {
        noticeUrl = url;
    }

    //关闭窗口
    public void CloseWindows()
    {
        if (step == 0)
        {
            step += 1;
            adWindows.SetActive(false);
            noticeWindows.SetActive(true);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    //打开广告网址
    public void OpenADUrl()
    {
        Application.OpenURL(adUrl);
    }

    //打开公告网址
    public void OpenNoticeUrl()
    {
        Application.OpenURL(noticeUrl);
    }
}
