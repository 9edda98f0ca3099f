/*
 * On Awake, adds the amounts of five recorded purchase flags to
 * PlayerInformation.TotalPaymentAmount one time only. It then stores a flag in ObscuredPrefs so
 * that later launches skip the sum.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CalculateTotalPaymentAmount : MonoBehaviour
{
    void Awake()
    {
        if (ObscuredPrefs.GetInt("WasCalculateTotalPaymentAmount", 0) == 0)
        {
            if (ObscuredPrefs.GetInt("IsBuy98_20180323", 0) == 1)
            {
                PlayerInformation.TotalPaymentAmount += 98;
            }
            if (ObscuredPrefs.GetInt("IsBuy60_20180323", 0) == 1)
            {
                PlayerInformation.TotalPaymentAmount += 60;
            }
            if (ObscuredPrefs.GetInt("IsBuy98_20180213", 0) == 1)
            {
                PlayerInformation.TotalPaymentAmount += 98;
            }
            if (ObscuredPrefs.GetInt("IsBuy60_20180213", 0) == 1)
            {
                PlayerInformation.TotalPaymentAmount += 60;
            }
            if (ObscuredPrefs.GetInt("IsBuy30_20180213", 0) == 1)
            {
                PlayerInformation.TotalPaymentAmount += 30;
            }

            // The done flag is written and saved only after every addition, so later launches do
            // not count the purchases again. If every purchase flag is set, the total rises by 98
            // + 60 + 98 + 60 + 30 = 346.
            ObscuredPrefs.SetInt("WasCalculateTotalPaymentAmount", 1);
            ObscuredPrefs.Save();
        }
    }
}
