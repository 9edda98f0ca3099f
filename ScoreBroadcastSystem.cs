using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the points the player just earned, such as "KillEnemy +15". Lines come from the score
/// message pool, stack upward with the newest at y = 0, and go back to the pool after showTime;
/// at most three are shown.
/// </summary>
public class ScoreBroadcastSystem : MonoBehaviour
{
    [SerializeField]
    private Transform scoreBroadcastMessageRoot;
    [SerializeField]
    private float showTime = 1.5f;

    private const int MaxMessagesCount = 3;

    private List<GameObject> messageList = new List<GameObject>();
    private List<float> messageEndTimeList = new List<float>();

    public void AddNewBroadcastMessage(ScoreType scoreType, int score)
    {
        if (messageList.Count >= MaxMessagesCount)
        {
            RecycleMessage(0);
        }

        GameObject newMessage = GamePool.scoreBroadcastMessageUIPool.Spawn();
        newMessage.transform.parent = scoreBroadcastMessageRoot;
        newMessage.transform.localScale = Vector3.one;
        newMessage.GetComponent<UILabel>().text = Localization.Get(scoreType.ToString()) + " +" + score;

        messageList.Add(newMessage);
        messageEndTimeList.Add(Time.time + showTime);
        SetMessagePosition();
    }

    void Update()
    {
        // The oldest line is first, so expired lines are always at the front.
        while (messageList.Count > 0 && Time.time >= messageEndTimeList[0])
        {
            RecycleMessage(0);
            SetMessagePosition();
        }
    }

    void RecycleMessage(int index)
    {
        GameObject message = messageList[index];
        messageList.RemoveAt(index);
        messageEndTimeList.RemoveAt(index);
        if (message)
        {
            GamePool.scoreBroadcastMessageUIPool.Recycle(message);
        }
    }

    void SetMessagePosition()
    {
        int count = 0;
        for (int i = messageList.Count - 1; i >= 0; i--)
        {
            if (messageList[i])
            {
                messageList[i].transform.localPosition = new Vector3(0, count * 40, 0);
            }
            count++;
        }
    }
}
