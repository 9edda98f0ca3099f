// Stand-in for NGUI's UILabel: holds its text exactly as set (the host prints it) and its outline colour.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
}
