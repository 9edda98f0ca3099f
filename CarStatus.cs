/*
 * Applies damage over time for burning. Burn starts or refreshes the effect, and UnityUpdate,
 * called by other code, ticks it on the Photon network clock.
 */
using UnityEngine;

public class CarStatus : MonoBehaviour
{
    Car car;
    string attackerID;
    bool isBurn;
    int burnDamage;
    float startBurnTime;
    float lastBurnTime;
    int burnCount;
    private void Awake()
    {
        car = GetComponent<Car>();
    }
    public void Burn(int _burnDamage,string _attackerID)
    {
        if(!isBurn)
        {
            isBurn = true;
            startBurnTime = (float)PhotonNetwork.time;
            // -99 makes the first tick land on the next update.
            lastBurnTime = -99;
        }
        else
        {
            startBurnTime = (float)PhotonNetwork.time;
        }
        // A new Burn restarts the damage scale and the 4-second window, but a car already burning
        // keeps its tick cadence.
        burnCount = 0;
        burnDamage = _burnDamage;
        attackerID = _attackerID;
    }
    public void UnityUpdate()
    {
        #region 燃燒
        if (isBurn && PhotonNetwork.time - lastBurnTime >= 1)
        {
            lastBurnTime = (float)PhotonNetwork.time;
            // Damage drops by 20 percent of the base per tick, rounded up: a base of 10 gives 10,
            // 8, 6, 4, 2, and later counts deal nothing.
            switch (burnCount)
            {
                case 0:
                    car.BeBurn(burnDamage, attackerID);
                    break;
                case 1:
                    car.BeBurn(Mathf.CeilToInt(burnDamage * 0.8f), attackerID);
                    break;
                case 2:
                    car.BeBurn(Mathf.CeilToInt(burnDamage * 0.6f), attackerID);
                    break;
                case 3:
                    car.BeBurn(Mathf.CeilToInt(burnDamage * 0.4f), attackerID);
                    break;
                case 4:
                    car.BeBurn(Mathf.CeilToInt(burnDamage * 0.2f), attackerID);
                    break;
            }
            burnCount++;
            // Ends after the tick at or past 4 seconds, which usually means five ticks at about 0,
            // 1, 2, 3 and 4 seconds.
            if(PhotonNetwork.time - startBurnTime >= 4)
            {
                isBurn = false;
                burnDamage = 0;
            }
        }
        #endregion
    }
}
