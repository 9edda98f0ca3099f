/*
 * On Awake, sets this transform as the hand of the Human ten parents up.
 */
using UnityEngine;

public class CharactorWeaponPoint : MonoBehaviour
{
    void Awake()
    {
        transform.parent.parent.parent.parent.parent.parent.parent.parent.parent.parent.GetComponent<Human>().humanFireControlSystem.hand = transform;
    }
}
