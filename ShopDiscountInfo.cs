/*
 * Inspector data for one discounted offer: current and original prices in cash, USD and diamonds.
 */
using UnityEngine;

public class ShopDiscountInfo : MonoBehaviour 
{
	public string shopDiscountName;
	
	public int nowCash;
	public int originalCash;
	
	public float nowCash_USD;
	public float originalCash_USD;
	
	public int nowDiamond;
	public int originalDiamond;
}
