/*
 * Drifts a cloud sprite through the world and animates its alpha and scale. Active sets speed and
 * tint. FadeIn, FadeOut and FillOut each store a per-second rate and a flag that Update advances
 * every frame. Fading out deactivates the object when alpha reaches zero.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
	private Transform myTransform;

	public Vector3 moveDirection;

	private float speed;

	private bool isFadeIn;

	private bool isFadeOut;

	private bool isFillOut;

	[SerializeField]
	private SpriteRenderer spriteRenderer;

	private float alpha;

	private float fadeInDuration;

	private float fadeOutDuration;

	private float fromSize;

	private float toSize;

	private float nowSize;

	private float fillOutDuration;

	public void Active(float _speed, Color color)
	{
		// The transform is cached here, while Update still reads base.transform directly.
		myTransform = base.transform;
		speed = _speed;
		if ((bool)spriteRenderer)
		{
			spriteRenderer.color = color;
		}
	}

	public void FadeIn(float _fadeInDuration)
	{
		if (!spriteRenderer)
		{
			spriteRenderer = GetComponent<SpriteRenderer>();
		}
		base.gameObject.SetActive(value: true);
		alpha = 0f;
		// The stored value is a rate, not a duration. A 2-second fade gives 0.5 per second, so
		// alpha reaches 1 after 2 seconds.
		fadeInDuration = 1f / _fadeInDuration;
		// Starting a fade in cancels any fade out, and FadeOut does the reverse, so only one runs
		// at a time.
		isFadeIn = true;
		isFadeOut = false;
	}

	public void FadeOut(float _fadeOutDuration)
	{
		if (!spriteRenderer)
		{
			spriteRenderer = GetComponent<SpriteRenderer>();
		}
		alpha = 1f;
		fadeOutDuration = 1f / _fadeOutDuration;
		isFadeIn = false;
		isFadeOut = true;
	}

	public void FillOut(float _fromSize, float _toSize, float _fillOutDuration)
	{
		isFillOut = true;
		fromSize = _fromSize;
		nowSize = fromSize;
		toSize = _toSize;
		// Rate is the size change per second. Growing from 1 to 3 over 2 seconds gives 1 per
		// second.
		fillOutDuration = 1f / _fillOutDuration * (_toSize - _fromSize);
	}

	private void Update()
	{
		// Movement runs every frame whatever the fade state, along moveDirection in world space.
		base.transform.Translate(moveDirection * speed * Time.deltaTime, Space.World);
		if (isFadeIn)
		{
			alpha += Time.deltaTime * fadeInDuration;
			if (alpha >= 1f)
			{
				alpha = 1f;
				isFadeIn = false;
			}
			spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha);
		}
		if (isFadeOut)
		{
			alpha -= Time.deltaTime * fadeOutDuration;
			// Reaching zero both ends the fade and hides the object, so the cloud disappears
			// rather than staying invisible.
			if (alpha <= 0f)
			{
				alpha = 0f;
				isFadeOut = false;
				base.gameObject.SetActive(value: false);
			}
			spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha);
		}
		if (isFillOut)
		{
			nowSize += Time.deltaTime * fillOutDuration;
			// Growth is clamped to toSize, and the flag is cleared so the scale stops being
			// rewritten.
			if (nowSize >= toSize)
			{
				nowSize = toSize;
				isFillOut = false;
			}
			base.transform.localScale = Vector3.one * nowSize;
		}
	}
}
