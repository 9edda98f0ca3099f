/*
 * Chat reply selector: AddPlayer keeps the five most recent distinct senders on labelled buttons,
 * ReplyPlayer or ReplyTeam chooses the current target, and SendChat sends a filtered, rate-limited
 * message to that target. An empty target ID means team chat on the room channel, which is the
 * default set in Awake; any other ID sends a private message.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReplyPlayerButton : MonoBehaviour {
	
	public int index;
}

public struct ReplyPlayerInfo {

    public string playerID;
    public string playerName;

    public ReplyPlayerInfo(string _playerID, string _playerName) {
        playerID = _playerID;
        playerName = _playerName;
    }
}

public class ReplyPlayersManager : MonoBehaviour {

    /// <summary>
    /// Oldest first, with at most five entries, each shown on the label at the same index.
    /// </summary>
    private List<ReplyPlayerInfo> replyPlayerInfos = new List<ReplyPlayerInfo>();

    public ReplyPlayerInfo nowReplyPlayer;

    [SerializeField]
    private UILabel[] uiLabels;

    [SerializeField]
    private UILabel nowReply_UILabel;

    [SerializeField]
    private GameObject shortcutChatButtons;

    [SerializeField]
    private GameObject replyButtons;

    float lastSendTime;

    private void Awake() {

        nowReplyPlayer.playerID = System.String.Empty;

        nowReply_UILabel.text = Localization.Get("Team");
    }
    //UI文字显示玩家名字
    //UI文字点击回复玩家
    public void AddPlayer(string _playerID, string _playerName) {

        // A sender who is already listed returns here and keeps its old position rather than
        // moving to the newest slot.
        for (int i = 0; i < replyPlayerInfos.Count; i++)
        {
            if (replyPlayerInfos[i].playerID == _playerID)
                return;
        }
        replyPlayerInfos.Add(new ReplyPlayerInfo(_playerID, _playerName));

        // A sixth distinct sender drops the oldest, so uiLabels needs at least five entries.
        if (replyPlayerInfos.Count > 5)
            replyPlayerInfos.RemoveAt(0);

        for (int i = 0; i < replyPlayerInfos.Count; i++)
        {
            uiLabels[i].text = replyPlayerInfos[i].playerName;
        }


    }

    /// <summary>
    /// index must be below the current list count, because it reads the list directly.
    /// </summary>
    public void ReplyPlayer(int index) {

        nowReplyPlayer.playerID = replyPlayerInfos[index].playerID;
        nowReplyPlayer.playerName = replyPlayerInfos[index].playerName;

        nowReply_UILabel.text = nowReplyPlayer.playerName;
        HideReplyButtons();
    }
    //回复全队
    public void ReplyTeam() {

        nowReplyPlayer.playerID = string.Empty; ;
        nowReply_UILabel.text = Localization.Get("Team");
        HideReplyButtons();
    }
    //显示回复子按钮
    public void ShowReplyButtons() {

        replyButtons.SetActive(true);
        shortcutChatButtons.SetActive(false);
    }

    private void HideReplyButtons()
    {
        replyButtons.SetActive(false);
        shortcutChatButtons.SetActive(true);
    }

	public void SendChat(string message)
    {
        // Spaces are stripped before the check so spaced-out blocked words still match; a match
        // replaces the whole message with a fixed phrase chosen by language.
        if (SenesitiveWord.HasBlockWords(SenesitiveWord.RemoveChar(message, new string[] { " " })))
        {
            if (Localization.language != "English")
            {
                message = "喵喵喵?";
                
            }
            else
            {
                message = "HAHA";
                
            }
        }

        // At most one send per second; since lastSendTime starts at 0, nothing goes out during the
        // first second of play. Empty messages are dropped without updating the timer.
        if (Time.time - lastSendTime > 1 && message != string.Empty)
        {
            lastSendTime = Time.time;
            if (nowReplyPlayer.playerID == string.Empty)
            {
                Debug.Log("队伍聊天");
                // Fields are joined by '|': the #Message tag, sender name, network ID, team ID,
                // army group ID, then the text.
                ChatHandler.Instance.Client.PublishMessage(PlayerInformation.MyRoomChannel, "#Message|" + PlayerInformation.MyName + "|" + PlayerInformation.GetPlayerNetworkID() + "|" + PlayerInformation.MyTeamID + "|" + PlayerInformation.MyArmyGroupID + "|" + message, false);
            }
            else
            {
                Debug.Log("私聊");
                ChatHandler.Instance.Client.SendPrivateMessage(nowReplyPlayer.playerID, "#Message|" + PlayerInformation.MyName + "|" + PlayerInformation.GetPlayerNetworkID() + "|" + PlayerInformation.MyTeamID + "|" + PlayerInformation.MyArmyGroupID + "|" + message, false);
            }
        }
    }
}
