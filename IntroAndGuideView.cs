/*
 * Shows the guide views one at a time. Awake hides this object and opens the main menu. The shop
 * step hides the current view and passes Next as the callback, so the sequence resumes after the
 * shop closes.
 */
using UnityEngine;

public class IntroAndGuideView : MonoBehaviour
{
	public GameMainMenu gameMainMenu;
	public GameObject[] views;//引导和背景介绍依次出现

	private int index;
	private static bool isFirst = true;//是否首次进入游戏
	//商城弹出
	public GameShopMenu_Discount gameShopMenu_Discount;

	void Awake()
	{
		Close();
	}

	private void Initialized()
	{
		index = 0;
		views[index].SetActive(true);
	}

	public void Next()
	{
		views[index++].SetActive(false);//先关后开
		// With three views, Next on index 2 hides views[2] and raises index to 3, which equals
		// Length, so Close runs.
		if (index < views.Length)
		{
			views[index].SetActive(true);
		}
		else
		{
			Close();
		}
	}

	public void CloseView()
	{
		views[index].SetActive(false);
	}

	private void Close()
	{
		gameObject.SetActive(false);
		gameMainMenu.OpenMenu();
	}

	public void OpenGameShopMenu_Discount()
	{
		views[index].SetActive(false);
		gameShopMenu_Discount.OpenMenu_CallBack(Next);
	}
}
