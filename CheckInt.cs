/*
 * Inspector test hook that logs whether str is numeric according to GameCommonlyMethod.IsNum.
 */
using UnityEngine;

public class CheckInt : MonoBehaviour
{
	public string str;

	public bool test;

	private void Update()
	{
		if (test)
		{
			// Clearing the flag first makes each tick of the box log exactly once.
			test = false;
			Debug.Log("是否纯数字：" + GameCommonlyMethod.IsNum(str));
		}
	}
}
