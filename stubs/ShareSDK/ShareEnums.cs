// Stand-in for ShareSDK's PlatformType, ContentType and ResponseState enums: the values the scripts name.
namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        QZone,
        Facebook,
        Twitter,
        WeChat,
        WeChatMoments,
        QQ,
        Instagram,
        WhatsApp
    }

    public enum ContentType
    {
        Auto,
        Text,
        Image,
        Webpage
    }

    public enum ResponseState
    {
        Begin,
        Success,
        Fail,
        Cancel
    }
}
