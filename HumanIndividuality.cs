using UnityEngine;

public class HumanIndividuality : MonoBehaviour {
    public GameObject[] characters;

    public GameObject[] parachutes;

    public GameObject[] pets;

    /// <summary>
    /// characterIndex must be a valid index into characters. The local position and rotation are
    /// reset, so the model sits at the parent's origin.
    /// </summary>
    public void InstantiateCharacter(int characterIndex,Transform parent)
    {
        GameObject go = Instantiate(characters[characterIndex], Vector3.zero, Quaternion.identity, parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
    }

    public void InstantiateParachute(int parachuteIndex, Transform parent)
    {
        GameObject go = Instantiate(parachutes[parachuteIndex], Vector3.zero, Quaternion.identity, parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// -1 means no pet. The pet is not parented; it spawns here and PetFollow is given the parent
    /// to follow.
    /// </summary>
    public void InstantiatePet(int petIndex, Transform parent,Human human)
    {
        if (petIndex != -1)
        {
            GameObject go = Instantiate(pets[petIndex], transform.position, Quaternion.identity);
            go.GetComponent<PetFollow>().Initialized(parent,human);
        }
    }
}
