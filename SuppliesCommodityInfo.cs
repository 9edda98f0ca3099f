/*
 * Buys one shop entry for Honor: an item when gameItemName is set, otherwise the vehicle carType,
 * which is spawned by carNum.
 */
using UnityEngine;

public class SuppliesCommodityInfo : MonoBehaviour {
	
	public SuppliesShopMenu suppliesShopMenu;
	public GameItemName gameItemName;
	public CarType carType;
	public int carNum;
	//买
	public void Buy(){
		// Item cost is deducted inside GetNewItem only when the backpack accepts the item; for
		// vehicles the price is deducted here after spawning.
		if(gameItemName!=GameItemName.None){
			if(!suppliesShopMenu.CheckBackpackIsFull(gameItemName)){
				if(PlayerInformation.Honor>=suppliesShopMenu.GetPurchasePrice(gameItemName)){
					Debug.Log("购买成功");
					suppliesShopMenu.GetNewItem(gameItemName);
				}else{
					Debug.Log("荣誉值不足");
				}
			}
		}else{
			if(PlayerInformation.Honor>=suppliesShopMenu.GetPurchasePrice(carType)){
				//生成载具
				Debug.Log("购买成功");
				suppliesShopMenu.GetNewCar(carNum);
				PlayerInformation.Honor = PlayerInformation.Honor - suppliesShopMenu.GetPurchasePrice(carType);
			}else{
				Debug.Log("荣誉值不足");
			}
		}
	}
	
}
