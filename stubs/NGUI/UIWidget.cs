// Stand-in for NGUI's UIWidget: holds its colour and size; draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int height = 100;

    public override float alpha
    {
        get { return color.a; }
        set
        {
            Color c = color;
            c.a = value;
            color = c;
        }
    }

    public void MakePixelPerfect()
    {
    }
}
