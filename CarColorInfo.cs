/*
 * Serializable pair of a CarColor and its material, set in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class CarColorInfo
{
    public CarColor carColor;
    public Material material;
}
