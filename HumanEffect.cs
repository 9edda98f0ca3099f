/*
 * Shows a fire particle effect that burns for five seconds and thins out over time.
 */
using UnityEngine;

public class HumanEffect : MonoBehaviour
{
    public ParticleSystem fire_ParticleSystem;
    float burnFalloffValue;
    ParticleSystem.EmissionModule emissionModule;

    public void Burning()
    {
        // Repeat calls are ignored while the rate is at its peak of 20. Emission starts at 15,
        // then every 0.34 s the falloff sets 19, 18 and so on, stopping at 5 after 15 ticks, about
        // 5.1 s.
        if (burnFalloffValue != 20f)
        {
            emissionModule = fire_ParticleSystem.emission;
            emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(15f);
            if (fire_ParticleSystem.isPlaying == false)
                fire_ParticleSystem.Play();
            CancelInvoke("StopBurn");
            Invoke("StopBurn", 5f);

            burnFalloffValue = 20f;
            CancelInvoke("BurnFalloff");
            InvokeRepeating("BurnFalloff", 0.34f, 0.34f);
        }
    }

    void BurnFalloff()
    {
        burnFalloffValue--;
        emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(burnFalloffValue);
        if (burnFalloffValue == 5f)
        {
            CancelInvoke("BurnFalloff");
        }
    }

    void StopBurn()
    {
        fire_ParticleSystem.Stop();
    }
}
