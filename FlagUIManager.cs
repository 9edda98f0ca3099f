/*
 * Takes a FlagUI from GamePool, parents it here at unit scale, initializes it and returns it.
 */
using UnityEngine;

public class FlagUIManager : MonoBehaviour {

	public FlagUI InstantiateFlagUI(FlagType flagType , bool isHideRealFlag){
		FlagUI fu = GamePool.flagUIPool.Spawn().GetComponent<FlagUI>();
		fu.transform.parent = transform;
		fu.transform.localScale = Vector3.one;
		fu.Initialize (flagType,isHideRealFlag);
		return fu;
	}
}
