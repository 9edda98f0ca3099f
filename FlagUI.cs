/*
 * One pooled offscreen marker made of an icon sprite and an arrow sprite. Initialize stores the
 * real flag type, picks the icon's sprite and tint, colors the arrow for airships and sets the
 * icon's starting rotation. Show and Hide just toggle the object, ShowEffect replays a scale pop
 * with a sound, and Recycle hands the object back to the flag UI pool.
 */
using UnityEngine;

public class FlagUI : MonoBehaviour {

	[SerializeField]
	private UISprite uiSprite;
	[SerializeField]
	private UISprite arrow_uiSprite;
	[SerializeField]
	private FlagType realFlagType;
	[SerializeField]
	private TweenScale flagUI_TweenScale;
	//顯示音效
	[SerializeField]
	private AudioClip showSound;

	public void Show(){
		gameObject.SetActive (true);
	}

	public void Hide(){
		gameObject.SetActive (false);
	}

	public void Initialize(FlagType flagType , bool isHideRealFlag){
		realFlagType = flagType;
        // The argument is overwritten, so the unknown-flag branch never runs from here.
        isHideRealFlag = false;
		if (isHideRealFlag)
			ShowUnknownFlag ();
		else
			ShowRealFlag ();

		switch(flagType){
		case FlagType.Airship:
			SetAirshipColor ();
			break;
		default:
			break;
		}

		// Sets the starting icon rotation; FixTextureAngle later resets it upright in world space.
		uiSprite.transform.localEulerAngles = new Vector3(0,0,270f);
	}

	public void ShowUnknownFlag(){
		uiSprite.spriteName = "Question_circle_blue";
		SetUnknownPointColor ();
	}

	/// <summary>
	/// This reads realFlagType, so it shows the right icon only after Initialize has stored the
	/// type.
	/// </summary>
	public void ShowRealFlag(){
		uiSprite.spriteName = FlagTypeToUIName(realFlagType);
		SetDefaultColor ();
	}

	public void ShowEffect(){
		// Rewinding first makes the pop start from its initial scale each time, even if an earlier
		// play already finished.
		flagUI_TweenScale.ResetToBeginning ();
		flagUI_TweenScale.Play ();
		AudioManager.PlayAudioClip_OneShot (showSound, Vector3.zero,1f,1,1f , 1f);
	}

	void SetSafePointColor(){
		uiSprite.color = new Color (0, 1, 0);
	}

	void SetUnknownPointColor(){
		uiSprite.color = new Color (1, 1, 1);
	}

	void SetItemColor(){
		arrow_uiSprite.color = new Color (0.447f, 1f, 0.8745f);
	}

	void SetCarColor(){
		arrow_uiSprite.color = new Color (1f, 0.447f, 0.4392f);
	}

	void SetAirshipColor(){
		arrow_uiSprite.color = new Color (0.972f, 0.729f, 0.298f);
	}

	void SetDefaultColor(){
		uiSprite.color = new Color (1, 1, 1);
	}

	/// <summary>
	/// Zeroing the world rotation cancels whatever z rotation the parent arrow has, so the icon
	/// stays upright.
	/// </summary>
	public void FixTextureAngle(){
		uiSprite.transform.eulerAngles = new Vector3 (0, 0, 0);
	}

	public void Recycle(){
		GamePool.flagUIPool.Recycle (gameObject);
	}

	public string FlagTypeToUIName(FlagType flagType){
		switch (flagType) {
		case FlagType.Airship:
			return "Airship_UI";
		default:
			// Except for Airship, the sprite name comes from the flag type's name.
			return flagType.ToString() + "_UI";
		}
	}

}
