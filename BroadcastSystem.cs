/*
 * Shows a short on-screen feed of broadcast messages under one root transform. Each public Add
 * method first purges destroyed entries, then instantiates a plain label or a kill message and
 * appends it to messageList, then restacks the feed. Plain messages are either supplied text or
 * built by CombineContent from a death cause and a name. The feed keeps at most three entries,
 * with the newest at the bottom. Reset destroys every entry still alive.
 */
using UnityEngine;
using System.Collections.Generic;


public class BroadcastSystem : MonoBehaviour
{
    GameManager gameManager;
    [SerializeField]
    Transform broadcastMessageRoot;

    [SerializeField]
    UILabel broadcastMessage_Prefab;

    [SerializeField]
    BroadcastMessage_Kill broadcastMessage_Kill_NoVip_Prefab;
    [SerializeField]
    BroadcastMessage_Kill broadcastMessage_Kill_Vip_Prefab;

    /// <summary>
    /// Ordered oldest first: each new message is appended, so the last index is always the newest.
    /// </summary>
    List<Transform> messageList = new List<Transform>();

    void Start()
    {
        gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
    }

    public void AddNewBroadcastMessage(DeathCauses deathCauses, string deadID)
    {
        // Purging first keeps SetBroadcastMessagePosition from touching entries whose objects were
        // destroyed elsewhere. CombineContent may return an empty string, and a label is still
        // created for it.
        ClearNull();
        messageList.Add(InstanitateBroadcastMessage(CombineContent(deathCauses, deadID)));
        SetBroadcastMessagePosition();
    }

    public void AddNewBroadcastMessage_Kill(string attackerName, string deadName, int attackerVipLv, int deadVipLv, DeathCauses deathCauses)
    {
        // Kill messages are suppressed entirely in tutorial mode, so nothing is created or
        // restacked.
        if (GameManager.gameMode == GameMode.Tutorial)
            return;

        ClearNull();

        // Only a VIP level of exactly zero picks the non-VIP prefab; any other value, including a
        // negative one, picks the VIP prefab.
        if (attackerVipLv == 0)
            messageList.Add(InstanitateBroadcastMessage_Kill_NoVip(attackerName, deadName, attackerVipLv, deadVipLv, deathCauses));
        else
            messageList.Add(InstanitateBroadcastMessage_Kill_Vip(attackerName, deadName, attackerVipLv, deadVipLv, deathCauses));

        SetBroadcastMessagePosition();
    }

    public void AddNewBroadcastMessage(string message)
    {
        ClearNull();
        messageList.Add(InstanitateBroadcastMessage(message));
        SetBroadcastMessagePosition();
    }

    Transform InstanitateBroadcastMessage(string message)
    {
        UILabel newMessage = Instantiate(broadcastMessage_Prefab);
        newMessage.text = message;
        // Assigning transform.parent keeps the world transform, so the local scale is reset
        // afterwards to undo any scaling inherited from the root.
        newMessage.transform.parent = broadcastMessageRoot;
        newMessage.transform.localScale = Vector3.one;
        return newMessage.transform;
    }

    Transform InstanitateBroadcastMessage_Kill_Vip(string attackerName, string deadName, int attackerVipLv, int deadVipLv, DeathCauses deathCauses)
    {
        BroadcastMessage_Kill newMessage = Instantiate(broadcastMessage_Kill_Vip_Prefab);
        newMessage.transform.parent = broadcastMessageRoot;
        newMessage.Initialized_VIP(attackerName, deadName, attackerVipLv, deadVipLv, deathCauses);
        // Both kill variants are scaled to 1.2, while plain labels stay at scale 1.
        newMessage.transform.localScale = Vector3.one * 1.2f;
        return newMessage.transform;
    }

    Transform InstanitateBroadcastMessage_Kill_NoVip(string attackerName, string deadName, int attackerVipLv, int deadVipLv, DeathCauses deathCauses)
    {
        BroadcastMessage_Kill newMessage = Instantiate(broadcastMessage_Kill_NoVip_Prefab);
        newMessage.transform.parent = broadcastMessageRoot;
        newMessage.Initialized_NoVIP(attackerName, deadName, attackerVipLv, deadVipLv, deathCauses);
        newMessage.transform.localScale = Vector3.one * 1.2f;
        return newMessage.transform;
    }

    void ClearNull()
    {
        // Walks backwards so that RemoveAt does not shift entries not yet visited. Destroyed Unity
        // objects compare equal to null and are dropped here.
        if (messageList.Count > 0)
        {
            for (int i = messageList.Count - 1; i >= 0; i--)

                if (messageList[i] == null)
                    messageList.RemoveAt(i);
        }
    }

    void ClearAll()
    {
        if (messageList.Count > 0)
        {
            for (int i = messageList.Count - 1; i >= 0; i--)
            {
                // A destroyed entry converts to false, so Destroy is only called on live objects,
                // but every slot is removed either way.
                if (messageList[i])
                    Destroy(messageList[i].gameObject);

                messageList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Stacks entries upwards from the newest one, 40 units apart, keeping each entry's own x. For
    /// example, with five entries, indices 4, 3 and 2 get y of 0, 40 and 80, and indices 1 and 0
    /// are destroyed and removed. The reverse walk makes removal at i safe.
    /// </summary>
    void SetBroadcastMessagePosition()
    {
        if (messageList.Count > 0)
        {
            int count = 0;
            for (int i = messageList.Count - 1; i >= 0; i--)
            {
                messageList[i].localPosition = new Vector3(messageList[i].localPosition.x, count * 40, 0);

                // An entry is positioned before this check even when it is about to be destroyed.
                if (count >= 3)
                {
                    Destroy(messageList[i].gameObject);
                    messageList.RemoveAt(i);
                }

                count++;
            }
        }
    }

    public void Reset()
    {
        ClearAll();
    }

    /// <summary>
    /// Picks a Chinese or English sentence by comparing Localization.language with the Simplified
    /// Chinese name. Any other language falls back to English. Disconnect omits the name, and
    /// Bombing, FellDown and Explosion share one text. Unlisted causes yield an empty string.
    /// </summary>
    string CombineContent(DeathCauses deathCauses, string deadID)
    {
        switch (deathCauses)
        {
            case DeathCauses.Disconnect:
                if (Localization.language == "简体中文")
                {
                    return "一名玩家被神秘力量带走了";
                }
                else
                return "One player was gone by mystery power";
            case DeathCauses.Drowned:
                if (Localization.language == "简体中文")
                {
                    return deadID + " 溺水了";
                }
                else
                return deadID + " was drown";
            case DeathCauses.Bombing:
            case DeathCauses.FellDown:
            case DeathCauses.Explosion:
                if (Localization.language == "简体中文")
                {
                    return deadID + " 被淘汰了";
                }
                else
                return deadID + " was eliminated";
            case DeathCauses.PoisonGas:
                if (Localization.language == "简体中文")
                {
                    return deadID + " 被毒雾淘汰了";
                }
                else
                return deadID + "  was eliminated by posion gas";
            default:
                return string.Empty;
        }
    }
}
