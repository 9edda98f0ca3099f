/*
 * Colors a minimap marker's sprites and, when autoZoom is on, keeps the third sprite sized to the
 * parachuting camera's zoom. The sprite is sized only in camera modes 1 and 2 and hidden in other
 * modes. For a human marker it is also hidden while the Human is missing, on the plane or
 * parachuting. With autoZoom off the component disables itself in Start, so Update does not run.
 * isGrounded caches the sprite's visibility so SetActive runs only on changes; spriteRenderers
 * needs at least three entries.
 */
using UnityEngine;

public class MiniMap_Sign : MonoBehaviour
{
    [SerializeField] SpriteRenderer[] spriteRenderers;
    
    public string playerID;

    GameCamera gameCamera;
    [SerializeField] bool autoZoom = false;
    [SerializeField] int maxSize;
    [SerializeField] int minSize;
    [SerializeField] bool isHuman = false;
    /// <summary>
    /// Starts false, treating the third sprite as visible until a hiding case first occurs.
    /// </summary>
    bool isGrounded = false;
    Human human;
    /// <summary>
    /// gameCamera is looked up only when autoZoom is on, and only then is the component enabled so
    /// Update can run.
    /// </summary>
    void Start()
    {
        if (autoZoom)
        {
            gameCamera = GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>();
            enabled = true;
        }
        else
        {
            enabled = false;
        }
    }

    public void Initialized(Human _human)
    {
        human = _human;
    }

    public void SetColor(Color _color)
    {
        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            spriteRenderers[i].color = _color;
        }
    }

    void Update()
    {
        if (isHuman)
        {
            if (human != null)
            {
                if (!human.onPlane && !human.isParachuting)
                {
                    if (gameCamera.CameraMode == 1 || gameCamera.CameraMode == 2)
                    {
                        if (isGrounded)
                        {
                            isGrounded = false;
                            spriteRenderers[2].gameObject.SetActive(true);
                        }
                        // This equals minSize plus the size range scaled by (orthographicSize −
                        // 43) / 257. With maxSize 10 and minSize 2, size 43 gives 2, 300 gives 10,
                        // and 171.5 gives 2 + 8 × 0.5 = 6.
                        float size = maxSize - (maxSize - minSize - (maxSize - minSize) / 257f * (gameCamera.parachutingCamera.orthographicSize - 43));
                        spriteRenderers[2].transform.localScale = new Vector3(size, size, size);
                    }
                    else
                    {
                        if (!isGrounded)
                        {
                            isGrounded = true;
                            spriteRenderers[2].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    if (!isGrounded)
                    {
                        isGrounded = true;
                        spriteRenderers[2].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                if (!isGrounded)
                {
                    isGrounded = true;
                    spriteRenderers[2].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (gameCamera.CameraMode == 1 || gameCamera.CameraMode == 2)
            {
                if (isGrounded)
                {
                    isGrounded = false;
                    spriteRenderers[2].gameObject.SetActive(true);
                }
                float size = maxSize - (maxSize - minSize - (maxSize - minSize) / 257f * (gameCamera.parachutingCamera.orthographicSize - 43));
                spriteRenderers[2].transform.localScale = new Vector3(size, size, size);
            }
            else
            {
                if (!isGrounded)
                {
                    isGrounded = true;
                    spriteRenderers[2].gameObject.SetActive(false);
                }
            }
        }
    }
}
