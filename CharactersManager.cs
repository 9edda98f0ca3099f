/*
 * Places a character model at a chosen point; Start shows the player's selected character at
 * myCharacterPoint.
 */
using UnityEngine;

public class CharactersManager : MonoBehaviour
{
    public GameObject[] characters;
    public Transform myCharacterPoint;
    public Transform characterPoint1;
    public Transform characterPoint2;
    public Transform characterPoint3;
    private void Start()
    {
        InstantiateCharacter(PlayerInformation.UsingCharacter, myCharacterPoint);
    }
    public void InstantiateCharacter(int characterIndex, Transform parent)
    {
        // Replaces the point's first child; Destroy takes effect only at frame end, so the old
        // model lingers until then.
        if(parent.childCount > 0)
        {
            Destroy(parent.GetChild(0).gameObject);
        }
        GameObject g;
        g = Instantiate(characters[characterIndex], Vector3.zero, Quaternion.identity, parent);
        g.transform.localPosition = Vector3.zero;
        // Position is reset to the parent's origin while the prefab's own local rotation is kept.
        g.transform.localEulerAngles = characters[characterIndex].transform.localEulerAngles;
    }
}
