/*
 * Holds inspector-set shop data for one pet item: how it is obtained, unlock conditions, and coin,
 * diamond, cash and USD prices for forever, 7-day and 30-day terms. UpdateUI passes this object to
 * petsShopMenu to fill its panel, and the Show and Hide methods toggle the highlight background
 * and lock overlay.
 */
using UnityEngine;

public class ShopPetInfo : MonoBehaviour 
{
	public string petName;			//名称
	
	public int num;							//编号
	public CommodityGetWays commodityGetWays;				//得到方式
	public bool isLife;						//是否限时
	public int totalLoginDays;				//累计登陆天数
	public int totalChijiCount;				//累计吃鸡次数
	
	public int money_Forever;				//永久购买金币数量
	public int money_7Days;				//7日购买金币数量
	public int money_30Days;				//30日购买金币数量
	
	public int diamond_Forever;			//永久购买钻石数量
	public int diamond_7Days;				//7日购买钻石数量
	public int diamond_30Days;				//30日购买钻石数量
	
	public int cash_Forever;				//永久价格
	public int cash_7Days;					//7日价格
	public int cash_30Days;				//30日价格
	
	//amazon支付平台
	public float cash_Forever_USD;			//永久价格
	public float cash_7Days_USD;			//7日价格
	public float cash_30Days_USD;			//30日价格
	
	public int skinFragments;				//皮肤碎片条
	
	/// <summary>
	/// Seven effect strings, one for each affection threshold (0, 20, 40, 60, 80, 100 and max), in
	/// place of the single specialEffect string of the character and parachute items.
	/// </summary>
	public string specialEffect_Friendly0;		//属性（0点好感度）
	public string specialEffect_Friendly20;		//属性（20点好感度）
	public string specialEffect_Friendly40;		//属性（40点好感度）
	public string specialEffect_Friendly60;		//属性（60点好感度）
	public string specialEffect_Friendly80;		//属性（80点好感度）
	public string specialEffect_Friendly100;		//属性（100点好感度）
	public string specialEffect_FriendlyMax;		//属性（满好感度）
	
	[SerializeField] private GameObject yellowBG;
	[SerializeField] private GameObject lockUI;
	public GameObject character_Prefab;
	public PetsShopMenu petsShopMenu;
 
	public void UpdateUI()
	{
		// petsShopMenu must be assigned in the inspector, or this call throws a
		// NullReferenceException.
		petsShopMenu.UpdateUIsInfo(this);
	}
	
	public void ShowYellowBG()
	{
		yellowBG.SetActive(true);
	}
	
	public void HideYellowBG()
	{
		yellowBG.SetActive(false);
	}
	
	public void ShowLockUI()
	{
		lockUI.SetActive(true);
	}
	
	public void HideLockUI()
	{
		lockUI.SetActive(false);
	}
}
