/*
 * Lowers the render resolution to a preset chosen by GameOptions.Quality, widening or heightening
 * that preset to match the display's aspect ratio. The new size is applied full screen only when
 * its width is below the native width. The native size is captured once, in static fields, so
 * later Awakes measure against the real display and not an already reduced size.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameResolutionSetting : MonoBehaviour {
	static int originScaleWidth = 0;
	static int originHeight;
	static int scaleWidth;
	static int scaleHeight;

	void Awake() {
		if (originScaleWidth == 0) {
			originScaleWidth = Screen.currentResolution.width;
			originHeight = Screen.currentResolution.height;
		}
		SetGameResolution();
	}

	public static void SetGameResolution() {
		int width = originScaleWidth;
		int height = originHeight;

		int setWidth = 0;
		int setHeight = 0;

		switch (GameOptions.Quality) {
			case 3:
				setWidth = 1280;
				setHeight = 720;
				break;
			case 2:
				setWidth = 1120;
				setHeight = 630;
				break;
			case 1:
				setWidth = 960;
				setHeight = 540;
				break;
			case 0:
				setWidth = 800;
				setHeight = 450;
				break;
		}

		float setScale = (float)setWidth / setHeight;
		float originScale = (float)width / height;

		// For example, at native 2400x1080 (ratio about 2.22) and quality 3, the preset ratio 1.78
		// is smaller, so the width becomes 1600 and 1600x720 is applied.
		if (setScale < originScale) {
			setWidth = Mathf.FloorToInt(setHeight * originScale);
		}
		else if (setScale > originScale) {
			setHeight = Mathf.FloorToInt(setWidth / originScale);
		}

		float sc = (float)setWidth / width;
		if (sc < 1) {
			scaleWidth = setWidth;
			scaleHeight = setHeight;
		}
		// When the scaled width is not below native, the last size applied is set again, and
		// nothing happens if no size was ever applied.
		if (scaleWidth > 0 && scaleHeight > 0) {
			Screen.SetResolution(scaleWidth, scaleHeight, true);
		}
	}
}
