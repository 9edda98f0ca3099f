/*
 * Opens and closes the exit menu by activating its own game object.
 */
using UnityEngine;

public class GameExitMenu : MonoBehaviour {
	public void OpenMenu() {
		gameObject.SetActive(true);
	}

	public void CloseMenu() {
		gameObject.SetActive(false);
	}
}
