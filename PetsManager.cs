/*
 * Spawns the player's chosen pet under myPetPoint at start and swaps pet models under any given
 * point.
 */
using UnityEngine;

public class PetsManager : MonoBehaviour
{
    public GameObject[] pets;

    public Transform myPetPoint;
    public Transform petPoint1;
    public Transform petPoint2;
    public Transform petPoint3;

    void Start()
    {
        if(PlayerInformation.UsingPet != -1)
        {
            InstantiatePet(PlayerInformation.UsingPet, myPetPoint);
        }
    }

    /// <summary>
    /// Destroys the point's current pet first; a petIndex of -1 leaves the point empty, otherwise
    /// the pet prefab is placed at the point's origin, keeping the prefab's own local rotation.
    /// </summary>
    public void InstantiatePet(int petIndex, Transform parent)
    {
        if(parent.childCount > 0)
            Destroy(parent.GetChild(0).gameObject);
        if(petIndex != -1)
        {
            GameObject ggg = Instantiate(pets[petIndex], Vector3.zero, Quaternion.identity, parent);
            ggg.transform.localPosition = Vector3.zero;
            ggg.transform.localEulerAngles = pets[petIndex].transform.localEulerAngles;
        }
    }
}
