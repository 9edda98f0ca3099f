/*
 * Serializable bundle of what is needed to place a prefab instance: the prefab, its parent object,
 * and local position, Euler rotation and size.
 */
using UnityEngine;

[System.Serializable]
public struct PrefabInstantiaInfo
{
    public Vector3 localPosition;
    public Vector3 localEulerAngle;
    public Vector3 localSize;

    public GameObject prefab;
    public GameObject parent;

    public PrefabInstantiaInfo(Vector3 _localPosition, Vector3 _localEulerAngle, Vector3 _localSize, GameObject _prefab, GameObject _parent)
    {
        localPosition = _localPosition;
        localEulerAngle = _localEulerAngle;
        localSize = _localSize;
        prefab = _prefab;
        parent = _parent;
    }
}
