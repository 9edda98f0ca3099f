using UnityEngine;

/// <summary>
/// How a player is shown to the others: textColor is an NGUI colour tag such as "[00ff00]" put in
/// front of the name, signColor tints the mini-map sign.
/// </summary>
public class HumanIdNameColor
{
    public string name;
    public string textColor;
    public Color signColor;
}
