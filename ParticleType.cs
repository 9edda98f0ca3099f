/// <summary>
/// Names eight kinds of particle effect, from tree to bombing particles.
/// </summary>
public enum ParticleType
{
    Tree,
    BulletSmoke,
    Spark,
    Explosion,
    RocketSmoke,
    SprayOfWater,
    ItemBeHitParticle,
    BombingParticle
}
