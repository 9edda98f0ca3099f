/*
 * Inspector data for one costume entry: its name, how it is obtained, the login, win, currency or
 * fragment amounts tied to it, and an effect name.
 */
using UnityEngine;

public class CostumeInfo : MonoBehaviour
{
	public GameShopMenu gameShopMenu;

	public string characterName;

	public int num;

	public CommodityGetWays characterGetWays;

	public int totalLoginDays;

	public int totalChijiCount;

	public int money;

	public int cash;

	public float cash_USD;

	public int skinFragments;

	public string specialEffect;
}
