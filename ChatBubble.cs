using TMPro;
using UnityEngine;

/// <summary>
/// Speech bubble from the chat bubble pool. It follows the speaker at a fixed offset and goes back
/// to the pool a few seconds after its last message.
/// </summary>
public class ChatBubble : MonoBehaviour
{
    [SerializeField]
    private TextMeshPro message_TextMeshPro;
    [SerializeField]
    private float showTime = 3f;

    public string lastUserID;

    private Transform target;
    private Vector3 offset;

    /// <summary>
    /// A new message on a shown bubble replaces its text and starts the show time again.
    /// </summary>
    public void SetMessage(string id, string message, Transform _target, Vector3 _offset, float scale)
    {
        lastUserID = id;
        target = _target;
        offset = _offset;
        message_TextMeshPro.text = message;
        transform.localScale = Vector3.one * scale;
        FollowTarget();

        CancelInvoke("Recycle");
        Invoke("Recycle", showTime);
    }

    void LateUpdate()
    {
        FollowTarget();
    }

    void FollowTarget()
    {
        if (target != null)
        {
            transform.position = target.position + offset;
        }
    }

    void Recycle()
    {
        target = null;
        GamePool.chatBubblePool.Recycle(gameObject);
    }
}
