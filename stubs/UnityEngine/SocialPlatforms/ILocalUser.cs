// Stand-in for Unity's social platform user (UnityEngine.SocialPlatforms): the scripts name the namespace only.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
    }
}
