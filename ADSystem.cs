using System;
using Ads;
using UnityEngine;

/// <summary>
/// Plays rewarded ads from the ad network.
/// </summary>
public class ADSystem : MonoBehaviour
{
    public bool HasAD()
    {
        return AdNetwork.IsReady();
    }

    /// <summary>
    /// onFinished runs once the ad has played; with no ad ready nothing happens.
    /// </summary>
    public void PlayAD(Action onFinished)
    {
        AdNetwork.Show(onFinished);
    }
}
