/*
 * Applies debug settings from inspector flags in Awake and writes a summary to uiLabel. It can
 * override the room version and flag GameNetworkInitialized and LoginSystem, wipe ObscuredPrefs
 * and PlayerPrefs, set money and diamonds to 100000, and set the VIP level. SetVip0 to SetVip3 set
 * fixed levels later.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using CodeStage.AntiCheat.ObscuredTypes;

public class DevelopmentMode : MonoBehaviour
{
	public UILabel uiLabel;
	public bool isDeleteAllData;
	public bool isUseTestRoomVersion;
	public string roomVersion;
	public bool isSetMoneyAndDiamond;

	public bool isSetVipLevel;
	public int vipLevel;

	private void Awake()
	{
		string info = "调试模式";
		if(isUseTestRoomVersion)
		{
			PlayerInformation.RoomVersion = roomVersion;
			// Only objects already present when this Awake runs are flagged.
			if(FindObjectOfType<GameNetworkInitialized>())
			{
				FindObjectOfType<GameNetworkInitialized>().isDevelopmentMode = true;
			}
			if(FindObjectOfType<LoginSystem>())
			{
				FindObjectOfType<LoginSystem>().isDevelopmentMode = true;
			}
			info += "\n使用测试房间版本号:" + roomVersion + "(已开启)";
		}
		else
		{
			info += "\n使用测试房间版本号:" + roomVersion + "(已关闭)";
		}

		if(isDeleteAllData)
		{
			ObscuredPrefs.DeleteAll();
			PlayerPrefs.DeleteAll();
			info += "\n清除所有数据(已开启)";
		}
		else
		{
			info += "\n清除所有数据(已关闭)";
		}

		if(isSetMoneyAndDiamond)
		{
			PlayerInformation.Money = 100000;
			PlayerInformation.Diamond = 100000;
			info += "\n金钱和钻石将会设为10万(已开启)";
		}
		else
		{
			info += "\n金钱和钻石将会设为10万(已关闭)";
		}

		// The VIP override is not added to the label text.
		if(isSetVipLevel)
		{
			PlayerInformation.VipLv = vipLevel;
		}

		info += "\n搜索场景物体'DevelpmentMode'关闭物体即可";
		uiLabel.text = info;
	}

	public void SetVip0()
	{
		PlayerInformation.VipLv = 0;
	}

	public void SetVip1()
	{
		PlayerInformation.VipLv = 1;
	}

	public void SetVip2()
	{
		PlayerInformation.VipLv = 2;
	}

	public void SetVip3()
	{
		PlayerInformation.VipLv = 3;
	}
}
