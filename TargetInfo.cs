/*
 * Holds an aim target: its core trigger, a type string, the root PhotonView and a lock size.
 */
using System;
using UnityEngine;

[Serializable]
public struct TargetInfo
{
    public Transform coreTrigger;
    public string targetType;
    public PhotonView targetRootPhotonView;
    public float aimLockSize;

    public TargetInfo(Transform _coreTrigger, string _targetType, PhotonView _targetRootPhotonView, float _aimLockSize)
    {
        coreTrigger = _coreTrigger;
        targetType = _targetType;
        targetRootPhotonView = _targetRootPhotonView;
        aimLockSize = _aimLockSize;
    }
    public void SetTarget(Transform _coreTrigger, string _targetType)
    {
        coreTrigger = _coreTrigger;
        targetType = _targetType;
        // The root is found through the hierarchy: a Car sits two levels above the core trigger
        // and supplies its own aimLockSize, while a Human one level up uses 1.46. Other types keep
        // the earlier view and size. Because this is a struct, calling it on a copy leaves the
        // original unchanged.
        switch (targetType)
        {
            case "Car":
                targetRootPhotonView = coreTrigger.parent.parent.GetComponent<PhotonView>();
                aimLockSize = coreTrigger.parent.parent.GetComponent<Car>().aimLockSize;
                break;
            case "Human":
                targetRootPhotonView = coreTrigger.parent.GetComponent<PhotonView>();
                aimLockSize = 1.46f;
                break;
        }
    }
}
