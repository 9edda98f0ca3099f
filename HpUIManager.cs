/*
 * Hands out pooled health bars parented under this object at a uniform scale of 288, and sends
 * them back to the pool.
 */
using UnityEngine;

public class HpUIManager : MonoBehaviour {

	public HpUI InstantiateHpUI()
	{
		HpUI tempHpUI = GamePool.hpUIPool.Spawn().GetComponent<HpUI>();
		tempHpUI.transform.parent = this.transform;
		tempHpUI.transform.localScale = Vector3.one * 288f;
		return tempHpUI;
	}

	public void RecycleHpUI(HpUI hpUI)
	{
		hpUI.Recycle();
	}

}
