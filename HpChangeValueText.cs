/*
 * Shows a floating hit-point change number. Each public method picks a colour, a drift target and
 * a speed, resets opacity to full, writes the signed value and schedules Recycle one second later.
 * Update then eases the object toward the target and fades it out, so it is nearly invisible when
 * it goes back to the shared pool.
 */
using UnityEngine;
using TMPro;

public class HpChangeValueText : MonoBehaviour
{
    [SerializeField]
    private TextMeshPro textMeshPro;


    [SerializeField]
    private TweenScale tweenScale;


    /// <summary>
    /// Update fades these cached copies each frame. They are set only after the method picks its
    /// colour.
    /// </summary>
    private float alpha;
    private Color color;
    private Vector3 toPosition;
    private float speed = 1f;

    public void Damage(int damage, Vector3 position, Vector3 direction)
    {
        textMeshPro.color = new Color(1f,0f,0f,1f);
        speed = 8f;
        tweenScale.transform.localScale = Vector3.one;
        tweenScale.to = Vector3.one * 1.2f;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
        transform.position = position;
        // The offset is five units along the normalized direction. For example, direction (3,4,0)
        // gives an offset of (3,4,0), and a zero direction gives no drift.
        toPosition = transform.position + direction.normalized * 5f;
        alpha = 1f;
        // The colour is copied so that Update changes only the alpha and keeps the hue.
        color = textMeshPro.color;
        color.a = alpha;
        textMeshPro.color = color;
        textMeshPro.text = "-" + damage.ToString();
        // The call is by string name, so renaming Recycle breaks this without a compile error.
        Invoke("Recycle",1f);
    }
    public void CritDamage(int damage, Vector3 position,Vector3 direction)
    {
        textMeshPro.color = new Color(1f, 0.725f, 0f, 1f);
        speed = 8f;
        tweenScale.transform.localScale = Vector3.one;
        tweenScale.to = Vector3.one * 2f;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
        transform.position = position;
        toPosition = transform.position + direction.normalized * 5f;
        alpha = 1f;
        color = textMeshPro.color;
        color.a = alpha;
        textMeshPro.color = color;
        textMeshPro.text = "-" + damage.ToString();
        Invoke("Recycle",1f);
    }

    public void BurningDamage(int damage, Vector3 position)
    {
        textMeshPro.color = new Color(1f, 0.329f, 0f, 1f);
        speed = 10f;
        tweenScale.transform.localScale = Vector3.one;
        tweenScale.to = Vector3.one*1.5f;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
        transform.position = position;
        toPosition = transform.position + Vector3.up * 4f;
        alpha = 1f;
        color = textMeshPro.color;
        color.a = alpha;
        textMeshPro.color = color;
        textMeshPro.text = "-" + damage.ToString();
        Invoke("Recycle", 1f);
    }
    public void Poison(int damage, Vector3 position)
    {
        textMeshPro.color = new Color(1f,0f,1f,1f);
        speed = 4f;
        tweenScale.transform.localScale = Vector3.one;
        tweenScale.to = Vector3.one * 1.2f;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
        transform.position = position;
        toPosition = transform.position + Vector3.up*2f;
        alpha = 1f;
        color = textMeshPro.color;
        color.a = alpha;
        textMeshPro.color = color;
        textMeshPro.text = "-" + damage.ToString();
        Invoke("Recycle", 1f);
    }
    public void Heal(int healValue,Vector3 position)
    {
        textMeshPro.color = new Color(0f,1f,0f,1f);
        speed = 1f;
        // Heal resets the scale but never plays the tween, so the text stays at scale one.
        tweenScale.transform.localScale = Vector3.one;
        transform.position = position;
        toPosition = transform.position + Vector3.up;
        alpha = 1f;
        color = textMeshPro.color;
        color.a = alpha;
        textMeshPro.color = color;
        textMeshPro.text = "+" + healValue.ToString();
        Invoke("Recycle", 1f);
    }

    private void Update()
    {
        // The lerp factor is deltaTime times speed. At speed 8 and 60 fps it covers about 13% of
        // the remaining gap per frame, so the text slows as it nears the target.
        transform.position = Vector3.Lerp(transform.position, toPosition, Time.deltaTime * speed);
        // Opacity drops by one per second and reaches about zero when the scheduled Recycle runs.
        alpha -= Time.deltaTime;
        color.a = alpha;
        textMeshPro.color = color;
    }

    public void Recycle()
    {
        GamePool.hpChangeValueText.Recycle(gameObject);
    }
}
