/*
 * Holds per-car data fields read by other scripts; CarsManager looks cars up by carNum.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour
{
    public string carName;
    public int carNum;
    public int hp;
    public int maxPeople;
    public int hitRate;//精準度
    public string stunt;
    public int money;
    public float cash;
}
