/*
 * Static settings stored in PlayerPrefs, each getter returning a default when its key is unset:
 * sound on, BGM 1, frame rate 45, shadow 2, quality 3. Sound is stored as 1 or 0, and any other
 * stored value reads as off.
 */
using UnityEngine;

public class GameOptions : MonoBehaviour {

	public static bool Sound
	{
		get
		{
			return PlayerPrefs.GetInt("Sound", 1) == 1 ? true : false;
		}
		
		set 
		{
			PlayerPrefs.SetInt("Sound", value ? 1 : 0);
		}
	}

	public static int BGM
	{
		get
		{
			return PlayerPrefs.GetInt("BGM", 1);
		}
		
		set 
		{
			PlayerPrefs.SetInt("BGM", value);
		}
	}

	public static int FrameRate
	{
		get
		{
			return PlayerPrefs.GetInt("Frame", 45);
		}
		
		set 
		{
			PlayerPrefs.SetInt("Frame", value);
		}
	}

	public static int Shadow
	{
		get
		{
			return PlayerPrefs.GetInt("Shadow", 2);
		}
		
		set 
		{
			PlayerPrefs.SetInt("Shadow", value);
		}
	}

	public static int Quality
	{
		get
		{
			return PlayerPrefs.GetInt("Quality", 3);
		}
		
		set 
		{
			PlayerPrefs.SetInt("Quality", value);
		}
	}

}
