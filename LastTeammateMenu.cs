/*
 * Shows the player's recent teammates as a scrollable list and lets each row send a friend
 * request. The list is built from PlayerInformation.LastTeammate, a '/'-separated string of
 * '|'-separated entries, with one instantiated row per non-empty entry. OpenMenu activates the
 * menu and always rebuilds the list. The rebuild clears old rows, resets the culling helper and
 * scroll position, adds the new rows, repositions the grid, then schedules culling setup.
 * FriendRequests checks the friend limit first, then a one-second throttle kept in
 * lastFriendRequestsTime, then turns ChatHandler's numeric result into a localized message.
 */
using UnityEngine;

/// <summary>
/// 最近的队友界面
/// </summary>
public class LastTeammateMenu : MonoBehaviour
{
    /// <summary>
    /// 小窗口 
    /// </summary>
    [SerializeField]
    private MessageWindow messageWindow;
    /// <summary>
    /// 朋友的预设
    /// </summary>
    [SerializeField]
    private LastTeammateInfoUI lastTeammateInfoUI_Prefab;
    /// <summary>
    /// 朋友列表的根节点
    /// </summary>
    [SerializeField]
    private Transform lastTeammateListRoot;
    /// <summary>
    /// uiGrid组件
    /// </summary>
    [SerializeField]
    private UIGrid uiGrid;
    /// <summary>
    /// UIPanel组件：ScrollView的面板
    /// </summary>
    [SerializeField]
    private UIPanel scrollView_UIPanel;
    /// <summary>
    /// UICullContent组件
    /// </summary>
    [SerializeField]
    private UICullContent uiCullContent;
    /// <summary>
    /// 最近一次申请好友的时间
    /// </summary>
    private float lastFriendRequestsTime;
    /// <summary>
    /// 打开界面
    /// </summary>
    public void OpenMenu()
    {
        gameObject.SetActive(true);
        // The list is rebuilt on every open, so it always matches the current LastTeammate string.
        InitializedFriendsList();
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 初始化好友列表
    /// </summary>
    public void InitializedFriendsList()
    {
        ClearFriendsInfoUIs();
        uiCullContent.Reset();
        scrollView_UIPanel.transform.localPosition = Vector3.zero;
        scrollView_UIPanel.clipOffset = Vector2.zero;
        // Example: "a|x/b|y/" splits into "a|x", "b|y" and "", and the trailing empty piece is
        // skipped by the check below.
        string[] teammateArr = PlayerInformation.LastTeammate.Split(new char[] { '/' });
        for (int i = 0; i < teammateArr.Length; i++)
        {
            if (teammateArr[i] != string.Empty)
            {
                string[] friendArr = teammateArr[i].Split(new char[] { '|' });
                LastTeammateInfoUI newLastTeammateInfoUI = Instantiate(lastTeammateInfoUI_Prefab, Vector3.zero, Quaternion.identity, lastTeammateListRoot);
                // Each non-empty entry needs at least one '|' so that index 1 exists; the field at
                // index 1 is passed before the one at index 0.
                newLastTeammateInfoUI.Initialized(this, friendArr[1], friendArr[0]);
            }
        }
        uiGrid.Reposition();
        // Initialize is called by name 0.1 s later, so it runs after the grid has been
        // repositioned.
        uiCullContent.Invoke("Initialize", 0.1f);
    }
    /// <summary>
    /// 清理已有的好友信息UI
    /// </summary>
    private void ClearFriendsInfoUIs()
    {
        // Children are walked from last to first, so the index stays valid while each one is
        // handled.
        for (int i = lastTeammateListRoot.childCount - 1; i >= 0; i--)
        {
            Destroy(lastTeammateListRoot.GetChild(i).gameObject);
        }
        // Destroy takes effect only at the end of the frame, so the children are detached now;
        // otherwise the grid and new rows would still see them in this frame.
        lastTeammateListRoot.DetachChildren();
    }
    /// <summary>
    /// 好友申请
    /// </summary>
    /// <param name="id"></param>
    public void FriendRequests(string id)
    {
        if (!ChatHandler.Instance.IsOverFriendsCountLimit())
        {
            // Example: after a request at 10.0, a click at 10.6 gets the warning, but one at 11.0
            // is sent.
            if (Time.time - lastFriendRequestsTime >= 1f)
            {
                lastFriendRequestsTime = Time.time;
                int result = ChatHandler.Instance.FriendRequests(id);

                // A result outside 0–3 shows no message.
                switch (result)
                {
                    case 0:
                        Debug.Log("ID不能为空");
                        messageWindow.ShowMessage(Localization.Get("ID can't be empty"));
                        break;
                    case 1:
                        Debug.Log("该ID已经是你的好友了");
                        messageWindow.ShowMessage(Localization.Get("This id is your friend already"));
                        break;
                    case 2:
                        Debug.Log("发送申请成功");
                        messageWindow.ShowMessage(Localization.Get("sent invitation，please wait for response"));
                        break;
                    case 3:
                        Debug.Log("发送申请失败");
                        messageWindow.ShowMessage(Localization.Get("user not online or not exist"));
                        break;
                }
            }
            else
            {
                Debug.Log("请勿频繁操作");
                messageWindow.ShowMessage(Localization.Get("please don't operate frequency"));
            }
        }
        else
        {
            // Only the exact value "English" gets the English text; every other language gets the
            // Chinese one.
            if (Localization.language == "English")
            {
                messageWindow.ShowMessage("No more than " + GameCommonProperties.FriendsCountLimit + " friends");
            }
            else
            {
                messageWindow.ShowMessage("好友数量不能超出" + GameCommonProperties.FriendsCountLimit + "个");
            }
        }
    }
}
