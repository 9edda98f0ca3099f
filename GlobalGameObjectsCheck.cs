/*
 * CheckDistance takes a GameObjectCheck and has an empty body, so calls do nothing.
 */
using UnityEngine;

public class GlobalGameObjectsCheck : MonoBehaviour
{
    public void CheckDistance(GameObjectCheck gameObjectCheck)
    {

    }
}
