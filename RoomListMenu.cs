/*
 * Lists custom multiplayer rooms from the Photon room list behind a friend-count unlock, and
 * passes a picked room name to the main menu to join it. Opening the menu asks for a silent
 * rebuild, while manual refreshes and joins are rate-limited by the two timestamp fields, with a
 * message shown when a request comes too soon.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RoomListMenu : MonoBehaviour{
    [SerializeField] GameMainMenu gameMainMenu;
    [SerializeField] Transform root;
    [SerializeField] RoomInfoUI roomInfoUI_Prefab;
    float lastUpdateTime;
    float lastJoinTime;

    public void OpenMenu(){
        // Splitting an empty string on ';' still yields one element, so no saved friends counts as
        // 1 and each separator adds one.
        int friendsCount = PlayerPrefs.GetString("FriendList", "").Split(';').Length;
        if (friendsCount >= GameCommonProperties.UnlockRoomFriendsCount){
            gameMainMenu.CloseMenu();
            gameObject.SetActive(true);

            UpdateRoomList2(true);
        }
        else{
            MessageWindow messageWindow = GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>();
            messageWindow.ShowMessage("好友达到3个或以上解锁房间功能");
        }
        
    }

    public void CloseMenu(){
        gameObject.SetActive(false);
    }

    public void UpdateRoomList(){
        UpdateRoomList2(false);
    }
    void UpdateRoomList2(bool isOpenMenu){
        // lastUpdateTime starts at 0, so even the first rebuild only runs once Time.time reaches 5
        // seconds.
        if (Time.time - lastUpdateTime >= 5f){
            lastUpdateTime = Time.time;



            int index = 0;
            ClearRoomInfoUIs();
            RoomInfo[] rooms = PhotonNetwork.GetRoomList();
            for (int i = 0; i < rooms.Length; i++){
                // Room names are read as '/'-separated parts: part 0 is shown as the room name and
                // part 2 is compared with the local version.
                string[] parsedName = rooms[i].Name.Split('/');
                if (parsedName[2] != PlayerInformation.RoomVersion)//排除不同版本匹配
                    continue;
                if (rooms[i].CustomProperties.ContainsKey("IsCustomRoom") && (bool)rooms[i].CustomProperties["IsCustomRoom"]){

                    RoomInfoUI roomInfoUI = Instantiate(roomInfoUI_Prefab, Vector3.zero, Quaternion.identity, root);
                    // index counts only the rows actually created, so the third shown room sits at
                    // y = -132.
                    roomInfoUI.transform.localPosition = new Vector3(0, -66 * index++, 0);
                    if ((bool)rooms[i].CustomProperties["IsSingle"]){
                        roomInfoUI.UpdateInfo(this, parsedName[0], (string)rooms[i].CustomProperties["CreaterName"], true, rooms[i].PlayerCount, rooms[i].Name);
                    }
                    else{
                        roomInfoUI.UpdateInfo(this, parsedName[0], (string)rooms[i].CustomProperties["CreaterName"], false, rooms[i].PlayerCount, rooms[i].Name);
                    }
                }
            }
            // Opening the menu rebuilds without a confirmation message.
            if (!isOpenMenu) 
                GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage(Localization.Get("Refreshed room list", true));
        }
        else if (!isOpenMenu){
            GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage(Localization.Get("Do not frequent refresh", true));
        }
        
    }
    void ClearRoomInfoUIs(){
        // Destroy takes effect at the end of the frame, so childCount stays fixed while this loop
        // runs.
        for (int i = root.childCount - 1; i >= 0; i--){
            Destroy(root.GetChild(i).gameObject);
        }
    }
    public void JoinRoom(string roomName){
        // A join needs more than 2 seconds since the last accepted one.
        if (Time.time - lastJoinTime > 2f){
            lastJoinTime = Time.time;
            gameMainMenu.JoinRoom(roomName);
        }
        else{
            if (Localization.language == "English")
                GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage(Localization.Get("please don't operate frequency", true));
            else
                GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage(Localization.Get("please don't operate frequency", true));
        }
    }
    
}
