/*
 * One row in the room list: UpdateInfo fills in the labels and stores the room's full network
 * name. JoinRoom checks that room against the current Photon room list before asking the room list
 * menu to join it.
 */
using UnityEngine;

public class RoomInfoUI : MonoBehaviour {

	[SerializeField]
	private UILabel roomName_UILabel;

	[SerializeField]
	private UILabel roomCreaterName_UILabel;

	[SerializeField]
	private UILabel mode_UILabel;

	[SerializeField]
	private UILabel count_UILabel;

	private bool isSingle;

    private string realRoomName;

	private RoomListMenu roomListMenu;

	public void UpdateInfo(RoomListMenu _roomListMenu, string _roomName, string _roomCreaterName, bool _isSingle, int _count, string _realRoomName)
	{
		roomName_UILabel.text = _roomName;

		roomCreaterName_UILabel.text = _roomCreaterName;

		mode_UILabel.text = _isSingle? Localization.Get("SoloMatch"): Localization.Get("TeamMatch");

		count_UILabel.text = _count + "/" + GameCommonProperties.MaxPlayersPerRoom;

		isSingle = _isSingle;
		realRoomName = _realRoomName;

		roomListMenu = _roomListMenu;
	}

	//---------------------------------------------------
	private float lastTapJoinRoomButtonTime = -99;

	//加入房间
	public void JoinRoom() {

		// Taps within 2 seconds of the last accepted one are ignored; the -99 start value lets the
		// first tap through.
		if (Time.time - lastTapJoinRoomButtonTime > 2)
		{
			lastTapJoinRoomButtonTime = Time.time;

			RoomInfo[] roomsInfo = PhotonNetwork.GetRoomList();

			bool hasRoom = false;

			for(int i = 0; i < roomsInfo.Length; i++) {

				// Rooms are matched by the stored full name, not by the displayed one.
				if (realRoomName == roomsInfo[i].Name)
				{
					hasRoom = true;
					string[] roomTitle = roomsInfo[i].Name.Split('/');

                    if (roomsInfo[i].PlayerCount < roomsInfo[i].MaxPlayers)
                    {

                        // A player in a team needs free slots for the whole team list and may only
                        // join team matches: with MaxPlayers 10, 7 players and a team list of 4,
                        // only 3 slots are free, so the join is refused.
                        if (PlayerInformation.MyTeamID != string.Empty)
                        {
                            //剩余的人数是否大于等于队伍列表人数
                            if (roomsInfo[i].MaxPlayers - roomsInfo[i].PlayerCount >= TeamInfosManager.myTeamInfo.teammateInfoList.Count)
                            {
                                if (!isSingle)
                                {
                                    //合法加入
                                    roomListMenu.JoinRoom(realRoomName);
                                }
                                else {
                                    GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage(Localization.Get("Can not join solo match when teaming"));
                                }
                            }
                            else
                            {
                                GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage(Localization.Get("Too many player for this room"));
                            }
                        }
                        else
                        {
                            // A player without a team only needs the one free slot checked above.
                            roomListMenu.JoinRoom(realRoomName);
                        }

                    }
                    else
                    {
                        GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage(Localization.Get("Room is Full"));
                    }
				}
			}

			// If no room in the current list has that name, the player is asked to refresh.
			if (!hasRoom)
			{
				GameObject.FindWithTag("MessageWindow").GetComponent<MessageWindow>().ShowMessage(Localization.Get("Room not exist，please refresh"));
			}
		}

		
	}

	
}
