/*
 * Shows a whole-second countdown that pulses its label with alpha and scale tweens and hides
 * itself at the end. Ticks start at once and repeat every second until time drops below zero or
 * Stop is called.
 */
using UnityEngine;

public class CountDownUI : MonoBehaviour
{
	[SerializeField]
	private UILabel respawnTime_UILabel;

	[SerializeField]
	private TweenAlpha tweenAlpha;

	[SerializeField]
	private TweenScale tweenScale;

	private int time;

	public void StartCountDown(int _time)
	{
		base.gameObject.SetActive(value: true);
		time = _time;
		InvokeRepeating("CountDown", 0f, 1f);
	}

	private void CountDown()
	{
		// Both tweens are rewound before playing, so every tick restarts the pulse from the
		// beginning.
		respawnTime_UILabel.text = time.ToString();
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
		time--;
		// With a start of 3 the label shows 3, 2 and 1. The fourth tick writes 0, drops time to -1
		// and hides the object in the same call.
		if (time < 0)
		{
			Stop();
		}
	}

	public void Stop()
	{
		CancelInvoke("CountDown");
		base.gameObject.SetActive(value: false);
	}
}
