/*
 * Draws one backpack slot in the supplies shop and forwards its sell click to the shop menu. The
 * shop's refresh methods call SetGameItem with the slot's item and count text, which sets the
 * icon, background tint and whether the sell button and count label show. Sell then reports this
 * slot's index and remembered item back to SuppliesShopMenu.Sell.
 */
using UnityEngine;

public class SuppliesBackpackUI : MonoBehaviour {

	[SerializeField]
	SuppliesShopMenu suppliesShopMenu;
	/// <summary>
	/// Slot position within its backpack array, set in the inspector; Sell passes it so the
	/// backpack unloads the matching slot.
	/// </summary>
	[SerializeField]
	int index;
	/// <summary>
	/// 该backpackUI中的珍惜物品类型,此物品可出售.
	/// </summary>
	GameItemName gameItemName;
	
	[SerializeField]
	UISprite item_UISprite;
	[SerializeField]
	UISprite bg_UISprite;
	[SerializeField]
	GameObject sellButtonGO;
	[SerializeField]
	UILabel count_UILabel;

	/// <summary>
	/// An empty count leaves the label blank. A count of "0" for the three medical items hides both
	/// the sell button and the label, so a stack refreshed with none left can't be sold.
	/// </summary>
	public void SetGameItem(GameItemName _gameItemName,string count=""){
		gameItemName = _gameItemName;

		if(gameItemName!=GameItemName.None){
			item_UISprite.gameObject.SetActive(true);
			sellButtonGO.SetActive(true);

			if(count_UILabel){
				count_UILabel.gameObject.SetActive(true);
				count_UILabel.text = count;
			}


			
			bg_UISprite.color = new Color(255f/255,189f/255,73f/255);
			// Sprites are named after the item except SniperRifle, which shows "AWP", and
			// SniperRifle2, which shows "SG550"; unlisted items use their enum name. The pistol
			// keeps its icon but never shows a sell button.
			switch(gameItemName){
			case GameItemName.Pistol:
				item_UISprite.spriteName = "Pistol";
				sellButtonGO.SetActive(false);
				break;
			case GameItemName.Shotgun:
				item_UISprite.spriteName = "Shotgun";
				break;
			case GameItemName.AK47:
				item_UISprite.spriteName = "AK47";
				break;
			case GameItemName.GatlingGun:
				item_UISprite.spriteName = "GatlingGun";
				break;
			case GameItemName.RPG:
				item_UISprite.spriteName = "RPG";
				break;
			case GameItemName.Molotov:
				item_UISprite.spriteName = "Molotov";
				break;
			case GameItemName.SniperRifle:
				item_UISprite.spriteName = "AWP";
				break;
			case GameItemName.SniperRifle2:
				item_UISprite.spriteName = "SG550";
				break;
			case GameItemName.Revolver:
				item_UISprite.spriteName = "Revolver";
				break;
			case GameItemName.SawnOffShotgun:
				item_UISprite.spriteName = "SawnOffShotgun";
				break;
			case GameItemName.EnergyDrink:
				item_UISprite.spriteName = "EnergyDrink";
				if(count=="0"){
					sellButtonGO.SetActive(false);
					count_UILabel.gameObject.SetActive(false);
				}
				break;
			case GameItemName.Bandage:
				item_UISprite.spriteName = "Bandage";
				if(count=="0"){
					sellButtonGO.SetActive(false);
					count_UILabel.gameObject.SetActive(false);
				}
				break;
			case GameItemName.Medkit:
				item_UISprite.spriteName = "Medkit";
				if(count=="0"){
					sellButtonGO.SetActive(false);
					count_UILabel.gameObject.SetActive(false);
				}
				break;
			default:
				item_UISprite.spriteName = gameItemName.ToString();
				break;
			}
		}else{
			// GameItemName.None marks an empty slot: icon, sell button and label are hidden and
			// the background turns gray.
			item_UISprite.gameObject.SetActive(false);
			sellButtonGO.SetActive(false);

			if(count_UILabel){
				count_UILabel.gameObject.SetActive(false);
			}

			bg_UISprite.color = new Color(73f/255,73f/255,73f/255);
		}
	}

	//出售
	public void Sell(){
		suppliesShopMenu.Sell(index,gameItemName);
	}
	
}
