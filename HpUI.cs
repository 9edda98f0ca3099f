/*
 * Floating health bar, name, rank and VIP badges that follow a target transform. slider1 jumps to
 * the new health at once. slider2 waits half a second and then eases down to it, which shows
 * recent damage. Initialize must run first, because it sets the follow target and myGO, which
 * ShowHpAndName and HideHpAndName use. When the target is gone, Update returns the object to
 * GamePool.hpUIPool.
 */
using UnityEngine;

public class HpUI : MonoBehaviour {

	[SerializeField]
	private GameObject hpRoot;

	[SerializeField]
	private Transform slider1;
	[SerializeField]
	private Transform slider2;
	[SerializeField]
	private SpriteRenderer hp1_SpriteRenderer;
	[SerializeField]
	private SpriteRenderer hp2_SpriteRenderer;

	private Transform followTarget;


	[SerializeField]
	private float nowSliderValue1 = 1.0f;
	[SerializeField]
	private float nowSliderValue2 = 1.0f;

	private GameObject myGO;
	/// <summary>
	/// True while slider2 is easing toward nowSliderValue1.
	/// </summary>
	private bool startSlider2 = false;
	private float slider2StartTime = 0f;

	[SerializeField]
	private GameObject rankUI_Rank_Bronze_Small;

	[SerializeField]
	private GameObject rankUI_Rank_Silver_Small;

	[SerializeField]
	private GameObject rankUI_Rank_Gold_Small;

	[SerializeField]
	private GameObject rankUI_Rank_Platinum_Small;

	[SerializeField]
	private GameObject rankUI_Rank_Diamond_Small;

	[SerializeField]
	private GameObject rankUI_Rank_Master_Small;

	[SerializeField]
	private GameObject rankUI_Rank_KingOfSurvival_Small;
	[SerializeField]
	private GameObject vip1;
	[SerializeField]
	private GameObject vip2;
	[SerializeField]
	private GameObject vip3;
	[SerializeField]
	private GameObject microphone;
	[SerializeField]
	private UILabel name_UILabel;

	public void Initialize(float hpPercent, Transform followTarget, float hpUIHeight, bool isHuman)
	{
		this.followTarget = followTarget;
		// hpUIHeight lifts the bar above the target's pivot in local units.
		hpRoot.transform.localPosition = new Vector3(0f, hpUIHeight, 0f);
		myGO = this.gameObject;

		SetHpPercent(hpPercent);

		if(isHuman)
		{
		}
		else
		{
			// Non-human targets get the green scheme and lose the name, rank and VIP markers,
			// which a reused pooled instance may still show.
			GreenColor();
			if(name_UILabel.gameObject.activeSelf)
			{
				name_UILabel.gameObject.SetActive(false);
			}
			
			if(rankUI_Rank_Bronze_Small.activeSelf)
			{
				rankUI_Rank_Bronze_Small.SetActive(false);
			}
			if(rankUI_Rank_Silver_Small.activeSelf)
			{
				rankUI_Rank_Silver_Small.SetActive(false);
			}
			if(rankUI_Rank_Gold_Small.activeSelf)
			{
				rankUI_Rank_Gold_Small.SetActive(false);
			}
			if(rankUI_Rank_Platinum_Small.activeSelf)
			{
				rankUI_Rank_Platinum_Small.SetActive(false);
			}
			if(rankUI_Rank_Diamond_Small.activeSelf)
			{
				rankUI_Rank_Diamond_Small.SetActive(false);
			}
			if(rankUI_Rank_Master_Small.activeSelf)
			{
				rankUI_Rank_Master_Small.SetActive(false);
			}
			if(rankUI_Rank_KingOfSurvival_Small.activeSelf)
			{
				rankUI_Rank_KingOfSurvival_Small.SetActive(false);
			}
			if(vip1.activeSelf)
			{
				vip1.SetActive(false);
			}
			if(vip2.activeSelf)
			{
				vip2.SetActive(false);
			}
			if(vip3.activeSelf)
			{
				vip3.SetActive(false);
			}

		}

	}
	
	public void SetName(string playerName)
	{
		name_UILabel.text = playerName; 
	}

	public void ShowName()
	{
		name_UILabel.gameObject.SetActive(true);
	}

	/// <summary>
	/// Levels 1 to 7 each enable one badge, and any other value changes nothing. No badge is turned
	/// off here, so earlier ones stay visible until Initialize runs with isHuman false.
	/// </summary>
	public void SetRank(int level)
	{
		if(level == 1)
		{
			rankUI_Rank_Bronze_Small.SetActive(true);
		}
		else if(level == 2)
		{
			rankUI_Rank_Silver_Small.SetActive(true);
		}
		else if(level == 3)
		{
			rankUI_Rank_Gold_Small.SetActive(true);
		}
		else if(level == 4)
		{
			rankUI_Rank_Platinum_Small.SetActive(true);
		}
		else if(level == 5)
		{
			rankUI_Rank_Diamond_Small.SetActive(true);
		}
		else if(level == 6)
		{
			rankUI_Rank_Master_Small.SetActive(true);
		}
		else if(level == 7)
		{
			rankUI_Rank_KingOfSurvival_Small.SetActive(true);
		}
	}
	
	/// <summary>
	/// Values 1 to 3 each enable one badge, and other values do nothing. Badges enabled earlier are
	/// not cleared.
	/// </summary>
	public void SetVIP(int vip)
	{
		switch(vip)
		{
		case 1:
			vip1.SetActive(true);
			break;
			
		case 2:
			vip2.SetActive(true);
			break;
			
		case 3:
			vip3.SetActive(true);
			break;
		};
	}

	public void GreenColor()
	{
		// The back bar (hp2) is the same dark red in every scheme, and only the front bar and name
		// color vary.
		hp1_SpriteRenderer.color = new Color(0f,1f,0f);
		hp2_SpriteRenderer.color = new Color(0.5f,0f,0f);
		name_UILabel.color = new Color(1f,1f,1f);
	}
	public void BlueColor()
	{
		hp1_SpriteRenderer.color = new Color(0f,0.545f,1f);
		hp2_SpriteRenderer.color = new Color(0.5f,0f,0f);
		name_UILabel.color = new Color(1f,1f,1f);
	}
	public void DeepBlueColor()
	{
		hp1_SpriteRenderer.color = new Color(0,0.423f,1);
		hp2_SpriteRenderer.color = new Color(0.5f,0f,0f);
		name_UILabel.color = new Color(1f,1f,1f);
	}
	public void RedColor()
	{
		hp1_SpriteRenderer.color = new Color(1f,0f,0f);
		hp2_SpriteRenderer.color = new Color(0.5f,0f,0f);
		name_UILabel.color = new Color(1f, 0.235f, 0.235f);
	}
	public void OrangeColor()
	{
		// Unlike the other schemes, this one leaves the name color as it was.
		hp1_SpriteRenderer.color = new Color(1f,0.51f,0f);
		hp2_SpriteRenderer.color = new Color(0.5f,0f,0f);
	}

	public void HideName()
	{
		name_UILabel.gameObject.SetActive(false);
	}

	public void SetHpPercent(float hpPercent)
	{
		nowSliderValue1 = hpPercent;
		slider1.localScale = new Vector3(nowSliderValue1, 1f, 1f);

		// The first hit starts slider2 after a 0.5 second delay. Hits that arrive while it is
		// easing restart its 0.5 second window instead.
		if(!startSlider2)
		{
			Invoke("DelaySetSlider2", 0.5f);
		}
		else
		{
			slider2StartTime = Time.time;
		}
	}

	public void Speaking()
	{
		if(!microphone.activeSelf)
		{
			microphone.SetActive(true);
		}
	}

	public void NoSpeaking()
	{
		if(microphone.activeSelf)
		{
			microphone.SetActive(false);
		}
	}
	private void DelaySetSlider2()
	{
		startSlider2 = true;
		slider2StartTime = Time.time;
	}

	public void Recycle()
	{
		GamePool.hpUIPool.Recycle(this.gameObject);
	}

	public void Update()
	{
		// Uses Unity's object check, so a destroyed target counts as gone.
		if(followTarget)
		{
			this.transform.position = followTarget.position;

			if(startSlider2)
			{
				// For 0.5 seconds slider2 lerps with t equal to deltaTime times 2. At 60 fps t is
				// about 0.033, so a drop from 1 to 0.4 first moves it to about 0.98. After that it
				// snaps to the target and stops.
				if(Time.time - slider2StartTime < 0.5f)
				{
					nowSliderValue2 = Mathf.Lerp(nowSliderValue2, nowSliderValue1, Time.deltaTime * 2);
					slider2.localScale = new Vector3(nowSliderValue2, 1f, 1f);
				}
				else
				{
					nowSliderValue2 = nowSliderValue1;
					slider2.localScale = new Vector3(nowSliderValue2, 1f, 1f);
					startSlider2 = false;
				}
			}
		}
		else
		{
			// Returns this object to the pool instead of destroying it.
			Recycle();
		}

	}

	public void ShowHpAndName()
	{
		if(!myGO.activeSelf)
		{
			myGO.SetActive(true);
		}
	}

	public void HideHpAndName()
	{
		if(myGO.activeSelf)
		{
			myGO.SetActive(false);
		}
	}
}
