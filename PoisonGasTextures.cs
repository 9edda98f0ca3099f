/*
 * Swaps among four sprite sizes as the gas steps advance, either instantly or with a one-second
 * cross-fade. SetStep receives a zero-based step and changes sprites only for 2, 3 and 5. With
 * fading on, SetStep shows the incoming sprite and enables this component; Update raises a from 0
 * to 1 using frame time, FadeInOut sets the two alphas, and at 1 the component disables itself and
 * hides the outgoing sprite.
 */
using UnityEngine;

public class PoisonGasTextures : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer sprite_512;

    [SerializeField]
    private SpriteRenderer sprite_256;

    [SerializeField]
    private SpriteRenderer sprite_128;

    [SerializeField]
    private SpriteRenderer sprite_64;

    [SerializeField]
    private bool fadeEffect_ON;

    private int step;

    private float a;

    public void SetLayer(int layer)
    {
        sprite_512.gameObject.layer = layer;
        sprite_256.gameObject.layer = layer;
        sprite_128.gameObject.layer = layer;
        sprite_64.gameObject.layer = layer;
    }

    public void SetStep(int _step)
    {
        step = _step;
        // Resetting a restarts the fade for the new step.
        a = 0f;
        if (fadeEffect_ON)
        {
            switch (step)
            {
                // Example: PoisonGas step 3 calls SetStep(2), so the 256 sprite fades in over the
                // 512.
                case 2:
                    base.enabled = true;
                    sprite_256.gameObject.SetActive(value: true);
                    break;
                case 3:
                    base.enabled = true;
                    sprite_128.gameObject.SetActive(value: true);
                    break;
                case 5:
                    base.enabled = true;
                    sprite_64.gameObject.SetActive(value: true);
                    break;
            }
            return;
        }
        // Without fading the outgoing sprite is hidden and the incoming one shown in the same
        // call.
        switch (step)
        {
            case 2:
                sprite_512.gameObject.SetActive(value: false);
                sprite_256.gameObject.SetActive(value: true);
                break;
            case 3:
                sprite_256.gameObject.SetActive(value: false);
                sprite_128.gameObject.SetActive(value: true);
                break;
            case 5:
                sprite_128.gameObject.SetActive(value: false);
                sprite_64.gameObject.SetActive(value: true);
                break;
        }
    }

    private void FadeInOut()
    {
        switch (step)
        {
            case 2:
                sprite_512.color = new Color(1f, 1f, 1f, 1f - a);
                sprite_256.color = new Color(1f, 1f, 1f, a);
                break;
            case 3:
                sprite_256.color = new Color(1f, 1f, 1f, 1f - a);
                sprite_128.color = new Color(1f, 1f, 1f, a);
                break;
            case 5:
                sprite_128.color = new Color(1f, 1f, 1f, 1f - a);
                sprite_64.color = new Color(1f, 1f, 1f, a);
                break;
        }
    }

    private void Update()
    {
        a += Time.deltaTime;
        // Clamping to exactly 1 makes the equality check below reliable.
        a = ((a > 1f) ? 1f : a);
        FadeInOut();
        if (a == 1f)
        {
            base.enabled = false;
            switch (step)
            {
                case 2:
                    sprite_512.gameObject.SetActive(value: false);
                    break;
                case 3:
                    sprite_256.gameObject.SetActive(value: false);
                    break;
                case 5:
                    sprite_128.gameObject.SetActive(value: false);
                    break;
            }
        }
    }
}
