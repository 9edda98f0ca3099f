/*
 * Adds a HeadCostume reference to CostumeInfo; its update method has an empty body.
 */
using UnityEngine;

public class HeadCostumeInfo : CostumeInfo
{
    public HeadCostume headCostume;
    public void UpdateCostumeInfoAndCharcter_Head()
    {

    }
}
