/*
 * Show and Hide activate or deactivate the assigned showGO object.
 */
using UnityEngine;
using cn.sharesdk.unity3d;

public class ShowWhenTouch : MonoBehaviour
{
	public GameObject showGO;
	
	public void Show()
	{
		showGO.SetActive(true);
	}
	
	public void Hide()
	{
		showGO.SetActive(false);
	}

	
}
