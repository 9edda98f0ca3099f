/*
 * Pulses a label's outline colour between two colours while playing. Each frame it eases the
 * colour toward the current target and reverses direction every duration seconds.
 */
using UnityEngine;

public class UILabelOutLineColor : MonoBehaviour {

	[SerializeField]	UILabel uiLabel;

	[SerializeField]	Color from, to;

	[SerializeField]	private float duration;

	//----------

	float speed;
	//true == from2To ; false == to2From
	bool from2To;
	float time;

	bool isPlaying;

	//----------

	void Awake () {
		Play ();
	}

	//----------

	public void Play () {
		if (!isPlaying) {
			isPlaying = true;
			ResetToBeginning ();
		}
	}

	/// <summary>
	/// Stopping leaves the colour where it is, and a later Play starts again from the from colour.
	/// </summary>
	public void Stop () {
		if (isPlaying) {
			isPlaying = false;
		}
	}

	void ResetToBeginning () {
		// For example, a duration of 2 gives a speed of 2, so at 60 fps each frame moves about 3%
		// of the way to the target.
		speed = 1f / duration * 4;
		time = Time.time;
		from2To = true;

		uiLabel.effectColor = from;
	}

	//----------

	public void SetOutLineColor () {
		if(from2To){
			uiLabel.effectColor = Color.Lerp (uiLabel.effectColor, to, Time.deltaTime * speed);
		}
		else{
			uiLabel.effectColor = Color.Lerp (uiLabel.effectColor, from, Time.deltaTime * speed);
		}

		if (Time.time - time > duration) {
			from2To = (from2To == true) ? false : true ;
			time = Time.time;
		}
	}

	//----------

	void Update () {
		if (isPlaying) {
			SetOutLineColor ();
		}
	}

}
