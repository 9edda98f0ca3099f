/*
 * Returns a particle effect to the GamePool pool matching its particleType, either duration
 * seconds after Active or DelayRecycle, or at once through Recycle.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour {

    [SerializeField]
    ParticleType particleType;

    [SerializeField]
    int duration = 2;

    public void Active()
    {
        DelayRecycle();
    }

    /// <summary>
    /// Attaches the effect to parent at its origin; unlike Active() it schedules no recycle, so
    /// recycling is left to a later DelayRecycle or Recycle call.
    /// </summary>
    public void Active(Transform parent)
    {
        transform.parent = parent;
        transform.localPosition = Vector3.zero;
    }

    public void DelayRecycle()
    {
        Invoke("Recycle", duration);
    }

    public void Recycle()
    {
        switch(particleType)
        {
            case ParticleType.Tree:
                GamePool.treeParticlePool.Recycle(gameObject);
                break;
            case ParticleType.BulletSmoke:
                GamePool.bulletSmokePool.Recycle(gameObject);
                break;
            case ParticleType.Spark:
                GamePool.sparkParticlePool.Recycle(gameObject);
                break;
            case ParticleType.Explosion:
                GamePool.explosionPool.Recycle(gameObject);
                break;
            case ParticleType.RocketSmoke:
                GamePool.rocketSmokePool.Recycle(gameObject);
                break;
            case ParticleType.SprayOfWater:
                GamePool.sprayOfWaterPool.Recycle(gameObject);
                break;
            // These hit effects are destroyed rather than pooled; a type with no case here is left
            // as is.
            case ParticleType.ItemBeHitParticle:
                Destroy(gameObject);
                break;
            case ParticleType.BombingParticle:
                GamePool.bombingPool.Recycle(gameObject);
                break;
        }
    }
}
