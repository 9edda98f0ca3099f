// Stand-in for ShareSDK's ShareContent: holds what the scripts set on a share.
using System.Collections;

namespace cn.sharesdk.unity3d
{
    public class ShareContent
    {
        private Hashtable content = new Hashtable();

        /// <summary>What was set, for the share's log line.</summary>
        internal Hashtable Fields
        {
            get { return content; }
        }

        public void SetText(string text)
        {
            content["text"] = text;
        }

        public void SetTitle(string title)
        {
            content["title"] = title;
        }

        public void SetTitleUrl(string titleUrl)
        {
            content["titleUrl"] = titleUrl;
        }

        public void SetSite(string site)
        {
            content["site"] = site;
        }

        public void SetSiteUrl(string siteUrl)
        {
            content["siteUrl"] = siteUrl;
        }

        public void SetUrl(string url)
        {
            content["url"] = url;
        }

        public void SetImagePath(string imagePath)
        {
            content["imagePath"] = imagePath;
        }

        public void SetImageUrl(string imageUrl)
        {
            content["imageUrl"] = imageUrl;
        }

        public void SetShareType(int shareType)
        {
            content["shareType"] = shareType;
        }
    }
}
