/*
 * Fades a pooled hit sprite: OnEnable records the start time on each reuse, Update sets alpha from
 * alpha_Curve at elapsed/duration, then returns the object to GamePool.
 */
using UnityEngine;

public class FalconBeHitEffect : MonoBehaviour {

	[SerializeField]
	private SpriteRenderer spriteRenderer;
	Color alpha = new Color(1,1,1,1f);
	[SerializeField]
	private AnimationCurve alpha_Curve;
	private float startTime;
	[SerializeField]
	private float duration;

	public void OnEnable(){
		startTime = Time.time;
	}

	void Update () {
		if (Time.time - startTime >= duration) {
			Recycle ();
			return;
		}
		alpha.a = alpha_Curve.Evaluate ( (Time.time - startTime) / duration ) ;
		spriteRenderer.color = alpha;
	}

	void Recycle(){
		GamePool.falconBeHitEffectPool.Recycle (gameObject);
	}

}
