/*
 * Drives a button's sprite look: it can blink between the normal and highlight sprites on a timer,
 * and on Press it swaps to the press sprite and shifts a child transform by pressY. On Release it
 * moves that child to its original position plus releaseY and restarts the blinking.
 * SetButtonState_On and SetButtonState_Off set all three sprite names and the UIButton's normal
 * and disabled sprites to one on or off sprite, then update the child's sprite or its localized
 * label. Both setters run Awake themselves, so they work even when called before Unity does. Hover
 * and drag events reuse Press and Release.
 */
using UnityEngine;

public class UIButtonEffect : MonoBehaviour {

	UISprite uiSprite;

	//----------

	enum ButtonEffect {
		/// <summary>
		/// None leaves the sprite untouched by timers.
		/// </summary>
		None,
		/// <summary>
		/// Alternates swaps between the normal and highlight sprites every duration seconds.
		/// </summary>
		Alternates,
	}

	[SerializeField]	private bool playAtStart;

	[SerializeField]	private ButtonEffect buttonEffect;

	//----------

	int index;
	// 0 normal	// 1 highlight
	public string spriteName_normal;
	public string spriteName_highlight;
	public string spriteName_press;
	/// <summary>
	/// Seconds used as both the first delay and the repeat interval of Alternates, so one full
	/// normal-to-highlight cycle takes twice this value.
	/// </summary>
	public float duration;

	//----------

	[SerializeField]	private Transform uiSprite_OnTheButton;

	/// <summary>
	/// Offsets added to the child's original local y: pressY while pressed, releaseY on release and
	/// in the On state, while the Off state uses no offset.
	/// </summary>
	[SerializeField]	private float pressY, releaseY;

	[SerializeField]	private string
	uiSprite_On_TextureName,
	uiSprite_Off_TextureName,
	uiSprite_OnTheButton_On_TextureName,
	uiSprite_OnTheButton_Off_TextureName,
	uiLabel_On_String,
	uiLabel_Off_String;

	//----------

	Vector3 uiSprite_OnTheButton_originLocalPositionPosition = new Vector3();

	//----------

	bool wasInitialize = false;
	void Awake () {

		// The guard makes the body run only once even though the state setters call Awake
		// directly, so blinking is not restarted and a moved child position is never recorded as
		// its origin.
		if (wasInitialize == false) {
			wasInitialize = true;

			uiSprite = GetComponent <UISprite> ();

			if (playAtStart) {
				switch (buttonEffect) {
				case ButtonEffect.Alternates:
					StartAlternates ();
					break;
				default:
					break;
				}
			}

			if (uiSprite_OnTheButton) {
				// Every later position is this origin plus an offset, so repeated presses never
				// add up.
				uiSprite_OnTheButton_originLocalPositionPosition = uiSprite_OnTheButton.localPosition;
			}
		}
	}

	//----------

	public void SetButtonState_On () {
		Awake ();

		spriteName_normal = uiSprite_On_TextureName;
		spriteName_highlight = uiSprite_On_TextureName;
		spriteName_press = uiSprite_On_TextureName;

		uiSprite.spriteName = spriteName_normal;

		gameObject.GetComponent <UIButton> ().disabledSprite = spriteName_normal;
		gameObject.GetComponent <UIButton> ().normalSprite = spriteName_normal;

		if (uiSprite_OnTheButton) {
			uiSprite_OnTheButton.localPosition = new Vector3 (uiSprite_OnTheButton_originLocalPositionPosition.x, uiSprite_OnTheButton_originLocalPositionPosition.y + releaseY, uiSprite_OnTheButton_originLocalPositionPosition.z);

			// If the child has both a sprite and a label, only the sprite is changed.
			if (uiSprite_OnTheButton.GetComponent <UISprite> () != null) {
				uiSprite_OnTheButton.GetComponent <UISprite> ().spriteName = uiSprite_OnTheButton_On_TextureName;
			}
			else if (uiSprite_OnTheButton.GetComponent <UILabel> () != null) {
				uiSprite_OnTheButton.GetComponent <UILabel> ().text = Localization.Get (uiLabel_On_String);
			}
		}
	}

	//----------

	public void SetButtonState_Off () {
		Awake ();

		spriteName_normal = uiSprite_Off_TextureName;
		spriteName_highlight = uiSprite_Off_TextureName;
		spriteName_press = uiSprite_Off_TextureName;

		uiSprite.spriteName = spriteName_normal;

		gameObject.GetComponent <UIButton> ().disabledSprite = spriteName_normal;
		gameObject.GetComponent <UIButton> ().normalSprite = spriteName_normal;

		if (uiSprite_OnTheButton) {
			uiSprite_OnTheButton.localPosition = new Vector3 (uiSprite_OnTheButton_originLocalPositionPosition.x, uiSprite_OnTheButton_originLocalPositionPosition.y, uiSprite_OnTheButton_originLocalPositionPosition.z);

			if (uiSprite_OnTheButton.GetComponent <UISprite> () != null) {
				uiSprite_OnTheButton.GetComponent <UISprite> ().spriteName = uiSprite_OnTheButton_Off_TextureName;
			}
			else if (uiSprite_OnTheButton.GetComponent <UILabel> () != null) {
				uiSprite_OnTheButton.GetComponent <UILabel> ().text = Localization.Get (uiLabel_Off_String);
			}
		}
	}

	//----------

	public void SetLabelState_On () {
		// Assigns the stored string as is, without the Localization.Get lookup that the state
		// setters use.
		uiSprite_OnTheButton.GetComponent <UILabel> ().text = uiLabel_On_String;
	}

	//----------

	public void SetLabelState_Off () {
		uiSprite_OnTheButton.GetComponent <UILabel> ().text = uiLabel_Off_String;
	}

	//----------

	public void SetLabel (string str) {
		uiSprite_OnTheButton.GetComponent <UILabel> ().text = str;
	}

	//----------

	void PlayEffect () {
		switch (buttonEffect) {
		case ButtonEffect.Alternates:
			StartAlternates ();
			break;
		default:
			break;
		}
	}

	void StopEffect () {
		switch (buttonEffect) {
		case ButtonEffect.Alternates:
			StopAlternates ();
			break;
		default:
			break;
		}
	}

	//----------

	void StartAlternates () {
		CancelInvoke ("Alternates");
		// Cancelling first keeps a single repeating schedule, because Release calls this on every
		// release.
		InvokeRepeating ("Alternates", duration, duration);
	}

	void Alternates () {
		// The first tick shows the normal sprite and sets index to 1, so the next tick shows the
		// highlight sprite.
		if (index == 0) {
			uiSprite.spriteName = spriteName_normal;
			index = 1;
		}
		else {
			uiSprite.spriteName = spriteName_highlight;
			index = 0;
		}
	}

	void StopAlternates () {
		CancelInvoke ("Alternates");
	}

	float time;
	public void Press () {
		// Events within 0.1 s of real time are ignored, whatever the time scale, so a hover and a
		// drag that arrive together press only once.
		if (Time.realtimeSinceStartup - time > 0.1f) {
			time = Time.realtimeSinceStartup;
			StopEffect ();

			if (uiSprite_OnTheButton) {
				uiSprite_OnTheButton.localPosition = new Vector3 (uiSprite_OnTheButton_originLocalPositionPosition.x, uiSprite_OnTheButton_originLocalPositionPosition.y + pressY, uiSprite_OnTheButton_originLocalPositionPosition.z);
			}

			uiSprite.spriteName = spriteName_press;
		}
	}

	public void Release () {
		// The press sprite stays until the first Alternates tick, duration seconds later.
		PlayEffect ();

		if (uiSprite_OnTheButton) {
			uiSprite_OnTheButton.localPosition = new Vector3 (uiSprite_OnTheButton_originLocalPositionPosition.x, uiSprite_OnTheButton_originLocalPositionPosition.y + releaseY, uiSprite_OnTheButton_originLocalPositionPosition.z);
		}
	}

	public void HoverOver () {
		Press ();
	}

	public void HoverOut () {
		Release ();
	}

	public void DragOver () {
		Press ();
	}

	public void DragOut () {
		Release ();
	}
}
