/*
 * Makes this panel render with sorting order 5.
 */
using UnityEngine;

public class UIPanelSetting : MonoBehaviour {

	void Start () {
		UIPanel uiPanel = GetComponent <UIPanel> ();
		uiPanel.useSortingOrder = true;
		uiPanel.sortingOrder = 5;
	}
}
