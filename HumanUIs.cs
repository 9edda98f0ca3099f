/*
 * Attaches a pooled health bar and chat bubbles to a character. InstantiateHpUI finds the
 * HpUIManager by its tag, takes an HpUI from it and binds it to this transform at hpUIHeight. The
 * setters then pass the name, rank, VIP, health and speaking state on to that bar. Every method
 * that forwards to hpUI does nothing until InstantiateHpUI has run and again after RecycleHpUI.
 * SetMessage reuses the last bubble when the same sender speaks again and that bubble is still
 * active; otherwise it spawns a new bubble from the pool.
 */
using UnityEngine;
using Photon;
using ExitGames.Client.Photon;

public class HumanUIs : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Cached by InstantiateHpUI so that RecycleHpUI can give the bar back to the same manager.
    /// </summary>
    HpUIManager hpUIManager;
    [HideInInspector]
    public HpUI hpUI;
    [SerializeField]
    float hpUIHeight = 5;

    /// <summary>
    /// Most recent bubble from SetMessage, kept so that a follow-up message from the same id
    /// updates it instead of stacking a second bubble.
    /// </summary>
    ChatBubble lastChatBubble;

    public void InstantiateHpUI(float hpPercent)
    {
        hpUIManager = GameObject.FindWithTag("HpUIManager").GetComponent<HpUIManager>();
        hpUI = hpUIManager.InstantiateHpUI();
        hpUI.Initialize(hpPercent, transform, hpUIHeight, true);
    }

    public void SetName(string playerName)
    {
        // Unity's implicit bool check is false both when hpUI is null and when it points to a
        // destroyed object.
        if (hpUI)
        {
            hpUI.SetName(playerName);
        }
    }

    public void SetRank(int level)
    {
        if (hpUI)
        {
            hpUI.SetRank(level);
        }
    }

    public void SetVIP(int vip)
    {
        if (hpUI)
        {
            hpUI.SetVIP(vip);
        }
    }

    public void ShowName()
    {
        if (hpUI)
        {
            hpUI.ShowName();
        }
    }

    public void HideName()
    {
        if (hpUI)
        {
            hpUI.HideName();
        }
    }

    public void SetHpPercent(float hpPercent)
    {
        if (hpUI)
        {
            hpUI.SetHpPercent(hpPercent);
        }
    }

    public void Speaking()
    {
        if (hpUI)
        {
            hpUI.Speaking();
        }
    }

    public void NoSpeaking()
    {
        if (hpUI)
        {
            hpUI.NoSpeaking();
        }
    }

    public void SetMessage(string id, string message)
    {
        if (lastChatBubble != null)
        {
            // An inactive bubble, or one showing another sender's id, is not reused and a new one
            // is spawned.
            if (lastChatBubble.gameObject.activeSelf && lastChatBubble.lastUserID == id)
            {
                lastChatBubble.SetMessage(id, message, transform, new Vector3(0.842f, 5.971f, 0.842f), 8.64f);
            }
            else
            {
                // Spawned at a fixed offset from the character with a 45 degree tilt; the same
                // offset and the transform are passed to SetMessage.
                lastChatBubble = GamePool.chatBubblePool.Spawn(transform.position + new Vector3(0.842f, 5.971f, 0.842f), Quaternion.Euler(new Vector3(45, 45, 0))).GetComponent<ChatBubble>();
                lastChatBubble.SetMessage(id, message, transform, new Vector3(0.842f, 5.971f, 0.842f), 8.64f);
            }
        }
        else
        {
            lastChatBubble = GamePool.chatBubblePool.Spawn(transform.position + new Vector3(0.842f, 5.971f, 0.842f), Quaternion.Euler(new Vector3(45, 45, 0))).GetComponent<ChatBubble>();
            lastChatBubble.SetMessage(id, message, transform, new Vector3(0.842f, 5.971f, 0.842f), 8.64f);
        }
    }

    public void RecycleHpUI()
    {
        if (hpUI)
        {
            hpUIManager.RecycleHpUI(hpUI);
            // Cleared so that later forwarding calls do nothing and a second RecycleHpUI cannot
            // return the same bar twice.
            hpUI = null;
        }
    }

    public void Show()
    {
        if (hpUI)
        {
            hpUI.ShowHpAndName();
        }
    }

    public void Hide()
    {
        if (hpUI)
        {
            hpUI.HideHpAndName();
        }
    }
}
