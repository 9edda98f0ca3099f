// Stand-in for NGUI's UISprite: holds the sprite's name and fill amount.
using UnityEngine;

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}
