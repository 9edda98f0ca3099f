/*
 * Empties the referenced NGUI input field, for example when hooked to a button.
 */
using UnityEngine;

public class ClearUIInput : MonoBehaviour
{
	[SerializeField]
	private UIInput uiInput;

	public void ClearInput()
	{
		uiInput.value = string.Empty;
	}
}
