/*
 * Switches a pet between run and standby animations, cross-fading only on a state change and
 * running the optional particle effect only while running.
 */
using UnityEngine;

public class PetAnimation : MonoBehaviour
{
    public Animation myAnimation;
    
    public string standbyAnimationName;

    public string runAnimationName;

    private bool isRun;

    private bool isStandby;

    public ParticleSystem particleSystem;
    /// <summary>
    /// Tracks whether the particle system was started here, so Play and Stop are each issued once
    /// per transition.
    /// </summary>
    private bool isPartialPlay;

    public void Run()
    {
        if(!isRun)
        {
            isStandby = false;
            isRun = true;
            myAnimation.CrossFade(runAnimationName);

            if(particleSystem != null && !isPartialPlay)
            {
                isPartialPlay = true;
                particleSystem.Play();
            }
        }
    }

    public void Standby()
    {
        if(!isStandby)
        {
            isRun = false;
            isStandby = true;
            myAnimation.CrossFade(standbyAnimationName);

            if(particleSystem != null && isPartialPlay)
            {
                isPartialPlay = false;
                particleSystem.Stop();
            }
        }
    }
}
