using UnityEngine;

/// <summary>
/// One kill line of the kill feed: attacker, cause and the player knocked out. It removes itself
/// after a few seconds; BroadcastSystem drops the destroyed entries.
/// </summary>
public class BroadcastMessage_Kill : MonoBehaviour
{
    [SerializeField]
    private UILabel attackerName_UILabel;
    [SerializeField]
    private UILabel deadName_UILabel;
    [SerializeField]
    private UISprite deathCauses_UISprite;
    [SerializeField]
    private UISprite attackerVip_UISprite;
    [SerializeField]
    private UISprite deadVip_UISprite;
    [SerializeField]
    private float showTime = 5f;

    public void Initialized_NoVIP(string attackerName, string deadName, int attackerVipLv, int deadVipLv, DeathCauses deathCauses)
    {
        SetContent(attackerName, deadName, deathCauses);
        SetVip(deadVip_UISprite, deadVipLv);
    }

    public void Initialized_VIP(string attackerName, string deadName, int attackerVipLv, int deadVipLv, DeathCauses deathCauses)
    {
        SetContent(attackerName, deadName, deathCauses);
        SetVip(attackerVip_UISprite, attackerVipLv);
        SetVip(deadVip_UISprite, deadVipLv);
    }

    void SetContent(string attackerName, string deadName, DeathCauses deathCauses)
    {
        attackerName_UILabel.text = attackerName;
        deadName_UILabel.text = deadName;
        // The cause icons are named after the DeathCauses values.
        deathCauses_UISprite.spriteName = deathCauses.ToString();
        Destroy(gameObject, showTime);
    }

    void SetVip(UISprite vip_UISprite, int vipLv)
    {
        if (vip_UISprite == null)
        {
            return;
        }
        vip_UISprite.gameObject.SetActive(vipLv > 0);
        if (vipLv > 0)
        {
            vip_UISprite.spriteName = "VIP" + vipLv;
        }
    }
}
