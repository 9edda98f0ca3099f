/*
 * Shows a set of buttons and an arrow by playing their tweens forward, and hides them by playing
 * the tweens in reverse. The toggle button's click list is emptied and then refilled 0.15 s later
 * with the opposite action, so clicks alternate between Unfold and Fold and are ignored in
 * between.
 */
using UnityEngine;

public class UnfoldButtonEffect : MonoBehaviour {

	public TweenPosition[] buttons;
	public TweenRotation arrow;
	public UIButton unfoldButton;

	public void Unfold () {
		for (int i = 0; i < buttons.Length; i++) {
			if (buttons [i]) {
				buttons [i].gameObject.SetActive (true);
				buttons [i].PlayForward ();
			}
		}
		arrow.PlayForward ();
		unfoldButton.onClick.Clear ();
		this.Invoke ("SetOnClick_Fold", 0.15f);
	}
	public void Fold () {
		for (int i = 0; i < buttons.Length; i++) {
			if (buttons [i]) {
				buttons [i].PlayReverse ();
			}
		}
		arrow.PlayReverse ();
		unfoldButton.onClick.Clear ();
		this.Invoke ("SetOnClick_Unfold", 0.15f);
		// The buttons are turned off only after the 0.15 s wait, leaving the reverse tween time to
		// play.
		this.Invoke ("CloseButton", 0.15f);
	}

	void CloseButton () {
		for (int i = 0; i < buttons.Length; i++) {
			if (buttons [i]) {
				buttons [i].gameObject.SetActive (false);
			}
		}
	}

	void SetOnClick_Unfold () {
		unfoldButton.onClick.Add (new EventDelegate (this, "Unfold"));
	}
	void SetOnClick_Fold () {
		unfoldButton.onClick.Add (new EventDelegate (this, "Fold"));
	}
}
