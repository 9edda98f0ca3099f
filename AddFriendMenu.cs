/*
 * Drives a panel for finding players and sending them friend requests. Search clears old result
 * rows, resets the scroll view and publishes a search message on the "MainMenu" channel. Replies
 * arrive later through AddSearchFriendInfoUI, which keeps only matches to the stored query and
 * stacks them as rows. FriendRequests checks the friend cap and a one-second throttle before
 * asking ChatHandler and showing the outcome.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddFriendMenu : MonoBehaviour {

	[SerializeField] private GameObject uiPanel;
	[SerializeField] private MessageWindow messageWindow;

	private float lastFriendRequestsTime = 0f;
	private float lastSearchFriendsTime = 0f;

	public SearchFriendInfoUI searchFriendInfoUI_Prefab;
	public Transform searchFriendInfoUIs_InstantiatePoint;

	private List<SearchFriendInfoUI> searchFriendInfoUIList = new List<SearchFriendInfoUI>();

	private int nowIndex = 0;

	public void OpenMenu(){
		uiPanel.SetActive(true);
	}

	public void CloseMenu(){
		uiPanel.SetActive(false);
	}

	public void Search(string idOrNickname){
		if(idOrNickname.Trim()!=string.Empty){
			// A repeated identical query is ignored for 10 seconds, while a different query always
			// runs at once.
			if(lastSearchIdOrNickname!=idOrNickname||Time.time-lastSearchFriendsTime>=10f){
				lastSearchIdOrNickname = idOrNickname;
				lastSearchFriendsTime = Time.time;
				ClearSearchFriendInfoUIs();
				// Resetting the clip offset and panel position returns the scroll view to its
				// starting place before new rows arrive.
				UIPanel scrollViewPanel = searchFriendInfoUIs_InstantiatePoint.GetComponentInParent<UIPanel>();
				scrollViewPanel.clipOffset = new Vector2(0f,0f);
				scrollViewPanel.transform.localPosition = new Vector3(-7f,-270f,0f);
				ChatHandler.Instance.Client.PublishMessage("MainMenu", "#SearchPlayer/" + idOrNickname, false);
			}
		}
	}

	private void ClearSearchFriendInfoUIs(){
		// Destroys every row's GameObject, then empties the list so later rows start again at
		// index 0.
		for(int i=searchFriendInfoUIList.Count-1;i>=0;i--){
			Destroy(searchFriendInfoUIList[i].gameObject);
		}
		searchFriendInfoUIList.Clear();
	}

	private string lastSearchIdOrNickname;
	public void AddSearchFriendInfoUI(string id,string name){
		
		// Only results whose id or name contains the last search text are shown, and an id already
		// listed is skipped, so duplicate replies add nothing.
		if(id.Contains(lastSearchIdOrNickname)||name.Contains(lastSearchIdOrNickname)){
			for(int i=0;i<searchFriendInfoUIList.Count;i++){
				if(searchFriendInfoUIList[i].id==id){
					return;
				}
			}
			searchFriendInfoUIList.Add(Instantiate(searchFriendInfoUI_Prefab, searchFriendInfoUIs_InstantiatePoint));
			searchFriendInfoUIList[searchFriendInfoUIList.Count-1].Initialized(this,id,name);
			// Each row sits 95 units below the previous one, so the third row goes to y = -190.
			searchFriendInfoUIList[searchFriendInfoUIList.Count-1].transform.localPosition = new Vector3(0f,(searchFriendInfoUIList.Count-1)*-95,0f);
		}
	}
	
	public void FriendRequests(string id){
		
		if(ChatHandler.Instance.IsOverFriendsCountLimit()==false){
			// Requests are limited to one per second, and quicker attempts show a warning instead.
			if(Time.time-lastFriendRequestsTime>=1f){
				lastFriendRequestsTime = Time.time;
				
				// The result code picks the message, and codes outside 0 to 3 show nothing.
				switch(ChatHandler.Instance.FriendRequests(id)){
				case 0:
					UnityEngine.Debug.Log("ID不能为空");
					messageWindow.ShowMessage(Localization.Get("ID can't be empty"));
					break;
				case 1:
					UnityEngine.Debug.Log("该ID已经是你的好友了");
					messageWindow.ShowMessage(Localization.Get("This id is your friend already"));
					break;
				case 2:
					UnityEngine.Debug.Log("发送申请成功");
					messageWindow.ShowMessage(Localization.Get("sent invitation，please wait for response"));
					break;
				case 3:
					UnityEngine.Debug.Log("发送申请失败");
					messageWindow.ShowMessage(Localization.Get("user not online or not exist"));
					break;
				}
				
			}else{
				UnityEngine.Debug.Log("请勿频繁操作");
				messageWindow.ShowMessage(Localization.Get("please don't operate frequency"));
			}
		}else{
			// The cap message is built directly rather than through Localization, choosing English
			// or Chinese text from the current language.
			if(Localization.language == "English"){
				messageWindow.ShowMessage("No more than " + GameCommonProperties.FriendsCountLimit + " friends");
			}else{
				messageWindow.ShowMessage("好友数量不能超出" + GameCommonProperties.FriendsCountLimit + "个");
			}
		}
	}


}
