using UnityEngine;

/// <summary>
/// Added to an emptied weapon when it is thrown away: the model leaves the hand, falls and blinks,
/// then is destroyed.
/// </summary>
public class ThrowDownItemEffect : MonoBehaviour
{
    [SerializeField]
    private float duration = 1.5f;
    [SerializeField]
    private float blinkInterval = 0.1f;

    private MeshRenderer[] meshRenderers;
    private Vector3 velocity;
    private bool isVisible = true;

    public void ThrowDown(MeshRenderer[] _meshRenderers)
    {
        meshRenderers = _meshRenderers;
        transform.parent = null;
        velocity = Vector3.up * 2f;
        InvokeRepeating("Blink", blinkInterval, blinkInterval);
        Destroy(gameObject, duration);
    }

    private void Update()
    {
        velocity += Physics.gravity * Time.deltaTime;
        transform.position += velocity * Time.deltaTime;
    }

    private void Blink()
    {
        isVisible = !isVisible;
        if (meshRenderers == null)
        {
            return;
        }
        for (int i = 0; i < meshRenderers.Length; i++)
        {
            if (meshRenderers[i] != null)
            {
                meshRenderers[i].enabled = isVisible;
            }
        }
    }
}
