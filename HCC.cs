using UnityEngine;

/// <summary>
/// Health cheat check on the local player's human: HP above its maximum, standing or knocked down,
/// is reported once as cheat 16.
/// </summary>
public class HCC : MonoBehaviour
{
    private Human human;
    private bool ic;

    void Start()
    {
        human = GetComponent<Human>();
        InvokeRepeating("CheckHp", 1f, 1f);
    }

    private void CheckHp()
    {
        if (ic || human.dead)
        {
            return;
        }
        if ((int)human.humanProperty.nowHp > (int)human.humanProperty.maxHp || (int)human.humanProperty.fellDownNowHp > (int)human.humanProperty.fellDownMaxHp)
        {
            ic = true;
            CancelInvoke("CheckHp");
            human.gameManager.Cheat(16);
        }
    }
}
