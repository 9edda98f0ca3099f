/*
 * Sends share requests to social platforms through the ShareSDK component on the same GameObject,
 * and runs a one-shot callback from the caller when a share succeeds. Start must run before any
 * Share_ or WeChat_ method, because it fetches the ShareSDK and installs the auth and share result
 * handlers. Each Share_ method stores its Action in CallBack, builds a fresh ShareContent and
 * passes it to ssdk.ShareContent for one platform; the outcome arrives later in
 * OnShareResultHandler. The battle-result variants point at Screenshot.png in
 * Application.persistentDataPath, while most game variants use the imageUrl field and a download
 * page. There is only one CallBack field, so a second share started before the first reports back
 * replaces the first callback.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;
using System;
using UnityEngine.SocialPlatforms;


public class ShareSystem : MonoBehaviour
{
	[SerializeField]private UILabel label_UILabel;
	private int num;
	/// <summary>
	/// Stays null until Start runs, so calling any share or authorize method before then throws a
	/// NullReferenceException.
	/// </summary>
	private ShareSDK ssdk;

	public string title;
	/// <summary>
	/// Remote image address passed unchanged to SetImageUrl by the WhatsApp battle-result share and
	/// by the game shares except WhatsApp, so it must be set before those calls.
	/// </summary>
	public string imageUrl;
	/// <summary>
	/// Callback for the share in flight. OnShareResultHandler runs and clears it only on success,
	/// so after a fail or cancel it stays set until the next Share_ call overwrites it.
	/// </summary>
	public Action CallBack;
	
	void Start ()
	{

		//通过GetComponent获取ShareSDK对象
		ssdk = this.gameObject.GetComponent<ShareSDK>();
		// The handlers are assigned with =, not added with +=, so any handler set earlier on this
		// ShareSDK instance is replaced.
		ssdk.authHandler = OnAuthResultHandler;
		ssdk.shareHandler = OnShareResultHandler;
	}

    public void Share_WeChatMoments_SharePersonalData_MyBattleResult(Action _CallBack)
    {
        CallBack = _CallBack;
        ShareContent content = new ShareContent();
        // Image-type share of a local file. The screenshot must already exist at this path when
        // the call is made, because this method only passes the path on.
        content.SetImagePath(Application.persistentDataPath + "/Screenshot.png");
        // Text and title are set to empty strings, so the request carries only the image path and
        // the Image type.
        content.SetText(string.Empty);
        content.SetTitle(string.Empty);
        content.SetShareType((int)ContentType.Image);

        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.WeChatMoments, content);
    }

    public void Share_WeChat_SharePersonalData_MyBattleResult(Action _CallBack)
    {
        CallBack = _CallBack;

        // Builds the same content as the Moments variant above, but sends it with
        // PlatformType.WeChat instead of WeChatMoments.
        ShareContent content = new ShareContent();
        content.SetImagePath(Application.persistentDataPath + "/Screenshot.png");
        content.SetText(string.Empty);
        content.SetTitle(string.Empty);
        content.SetShareType((int)ContentType.Image);

        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.WeChat, content);
    }

    public void Share_Qzone_SharePersonalData_MyBattleResult(Action _CallBack)
    {
        CallBack = _CallBack;

        ShareContent content = new ShareContent();
        // Qzone gets title, site and text in addition to the screenshot, unlike the WeChat
        // battle-result shares.
        if (Localization.language == "English")
        {
            content.SetTitle("求生之王");
            content.SetSite("求生之王");
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择!");
        }
        else
        {
            content.SetTitle("求生之王");
            content.SetSite("求生之王");
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择!");
        }
        content.SetImagePath(Application.persistentDataPath + "/Screenshot.png");
        // Title URL and site URL both point at the download page, while the image remains the
        // local screenshot.
        content.SetTitleUrl("http://203.0.113.10/download.html");
        content.SetSiteUrl("http://203.0.113.10/download.html");
        content.SetShareType((int)ContentType.Image);

        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.QZone, content);
    }

    public void Share_QQ_SharePersonalData_MyBattleResult(Action _CallBack)
    {
        CallBack = _CallBack;
        ShareContent content = new ShareContent();
        // The QQ battle-result share sets only the image path and the share type, with no title or
        // text.
        content.SetImagePath(Application.persistentDataPath + "/Screenshot.png");
        content.SetShareType((int)ContentType.Image);


        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.QQ, content);
    }

    public void Share_Facebook_SharePersonalData_MyBattleResult(Action _CallBack)
    {
        CallBack = _CallBack;

        ShareContent content = new ShareContent();
        if (Localization.language == "English")
        {
            // The download link is part of the text string; no separate URL field is set for
            // Facebook, Twitter or Instagram.
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择! http://203.0.113.10/download.html");
        }
        else
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择! http://203.0.113.10/download.html");
        }
        content.SetImagePath(Application.persistentDataPath + "/Screenshot.png");

        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.Facebook, content);
    }

    public void Share_Twitter_SharePersonalData_MyBattleResult(Action _CallBack)
    {
        CallBack = _CallBack;

        ShareContent content = new ShareContent();
        if (Localization.language == "English")
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择! http://203.0.113.10/download.html");
        }
        else
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择! http://203.0.113.10/download.html");
        }
        content.SetImagePath(Application.persistentDataPath + "/Screenshot.png");

        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.Twitter, content);
    }

    public void Share_WhatsApp_SharePersonalData_MyBattleResult(Action _CallBack)
    {
        CallBack = _CallBack;

        ShareContent content = new ShareContent();
        // WhatsApp receives both the local screenshot path and the remote imageUrl, and no share
        // type is set here.
        content.SetImagePath(Application.persistentDataPath + "/Screenshot.png");
        content.SetImageUrl(imageUrl);

        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.WhatsApp, content);
    }

    public void Share_Instagram_SharePersonalData_MyBattleResult(Action _CallBack)
    {
        CallBack = _CallBack;

        ShareContent content = new ShareContent();
        if (Localization.language == "English")
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择! http://203.0.113.10/download.html");
        }
        else
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择! http://203.0.113.10/download.html");
        }
        content.SetImagePath(Application.persistentDataPath + "/Screenshot.png");

        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.Instagram, content);
    }

    public void Share_WeChatMoments_ShareGame(Action _CallBack)
    {
        CallBack = _CallBack;

        ShareContent content = new ShareContent();
        content.SetText("nothing");
        content.SetImageUrl(imageUrl);
        if (Localization.language == "English")
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择!");
        }
        else
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择!");
        }
        content.SetUrl("http://203.0.113.10/download.html");
        // Webpage-type share: the text, the imageUrl picture and the download URL go out together
        // to WeChat Moments.
        content.SetShareType((int)ContentType.Webpage);


        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.WeChatMoments, content);
    }

    public void Share_WeChat_ShareGame(Action _CallBack)
    {
        CallBack = _CallBack;

        ShareContent content = new ShareContent();
        // Same webpage content as the Moments game share, sent with PlatformType.WeChat.
        content.SetText(string.Empty);
        content.SetImageUrl(imageUrl);
        if (Localization.language == "English")
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择!");
        }
        else
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择!");
        }
        content.SetUrl("http://203.0.113.10/download.html");
        content.SetShareType((int)ContentType.Webpage);


        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.WeChat, content);
    }

    public void Share_Qzone_ShareGame(Action _CallBack)
    {
        CallBack = _CallBack;

        ShareContent content = new ShareContent();
        if (Localization.language == "English")
        {
            content.SetTitle("求生之王");
            content.SetSite("求生之王");
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择!");
        }
        else
        {
            content.SetTitle("求生之王");
            content.SetSite("求生之王");
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择!");
        }
        content.SetImageUrl(imageUrl);
        // Qzone sets three address fields, TitleUrl, SiteUrl and Url, all to the same download
        // page.
        content.SetTitleUrl("http://203.0.113.10/download.html");
        content.SetSiteUrl("http://203.0.113.10/download.html");
        content.SetUrl("http://203.0.113.10/download.html");
        content.SetShareType((int)ContentType.Webpage);


        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.QZone, content);
    }

    public void Share_QQ_ShareGame(Action _CallBack)
    {
        CallBack = _CallBack;

        ShareContent content = new ShareContent();
        if (Localization.language == "English")
        {
            content.SetTitle("求生之王");
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择!");
        }
        else
        {
            content.SetTitle("求生之王");
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择!");
        }
        // QQ needs both TitleUrl and Url here, alongside the title, text and imageUrl picture.
        content.SetTitleUrl("http://203.0.113.10/download.html");
        content.SetUrl("http://203.0.113.10/download.html");
        content.SetImageUrl(imageUrl);
        content.SetShareType((int)ContentType.Webpage);

        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.QQ, content);
    }

    public void Share_Facebook_ShareGame(Action _CallBack)
    {
        CallBack = _CallBack;

        ShareContent content = new ShareContent();
        if (Localization.language == "English")
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择! http://203.0.113.10/download.html");
        }
        else
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择! http://203.0.113.10/download.html");
        }
        // Facebook and Twitter game shares attach imageUrl and carry the link inside the text.
        content.SetImageUrl(imageUrl);

        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.Facebook, content);
    }

    public void Share_Twitter_ShareGame(Action _CallBack)
    {
        CallBack = _CallBack;

        ShareContent content = new ShareContent();
        if (Localization.language == "English")
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择! http://203.0.113.10/download.html");
        }
        else
        {
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择! http://203.0.113.10/download.html");
        }
        content.SetImageUrl(imageUrl);

        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.Twitter, content);
    }

    public void Share_WhatsApp_ShareGame(Action _CallBack)
    {
        CallBack = _CallBack;

        ShareContent content = new ShareContent();
        // The WhatsApp game share sends only a title and text (link included), with no image and
        // no share type.
        if (Localization.language == "English")
        {
            content.SetTitle("求生之王");
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择! http://203.0.113.10/download.html");
        }
        else
        {
            content.SetTitle("求生之王");
            content.SetText("王者视角3D透视搜刮、半自动刚枪、纯手工斗车、火箭跳伞！800万玩家的选择! http://203.0.113.10/download.html");
        }

        ssdk.ShareContent(cn.sharesdk.unity3d.PlatformType.WhatsApp, content);
    }

    public void WeChat_Authorize()
    {
        // Outcome is reported to OnAuthResultHandler, which Start installed.
        print(ssdk == null);
        ssdk.Authorize(cn.sharesdk.unity3d.PlatformType.WeChat);
    }

    public void WeChat_GetUserInfo()
    {
        // Requests the WeChat user profile through the same ShareSDK instance.
        ssdk.GetUserInfo(cn.sharesdk.unity3d.PlatformType.WeChat);
    }

    /// <summary>
    /// Called by ShareSDK with each share outcome. reqID and type are not read, so the single
    /// CallBack belongs to whichever share reports success first.
    /// </summary>
    void OnShareResultHandler(int reqID, ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("share result :");
            print(MiniJSON.jsonEncode(result));
            
            // The flag changes only from 0 to 1 on a success; any other value is left as it is, so
            // repeated successes write nothing.
            if(PlayerActiveValueInformation.IsShareGameToday_ActiveValue == 0)
            {
                PlayerActiveValueInformation.IsShareGameToday_ActiveValue = 1;
            }

            if (CallBack != null)
            {
                CallBack();
                // Cleared right after it runs, so a second success report cannot invoke the same
                // caller twice.
                CallBack = null;
            }
        }
        else if (state == ResponseState.Fail)
        {
            // On failure result should contain "stack" and "msg"; a missing key returns null from
            // the Hashtable and prints as an empty string. CallBack is kept.
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
    


    /// <summary>
    /// Installed in Start as the auth handler. It only logs the outcome and changes no state.
    /// </summary>
    void OnAuthResultHandler(int reqID, ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("authorize success !");
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// Logs a user-info response as JSON on success, or the stack and message on failure, in the
    /// same shape as the share handler.
    /// </summary>
    void GetUserInfoResultHandler(int reqID, ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("get user info result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
}
