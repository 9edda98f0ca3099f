/*
 * Publishes the scene's object pools as static fields so any script can reach them without holding
 * a reference. Awake copies each entry of the inspector array into its field by fixed index. The
 * array therefore needs at least 18 entries, in exactly the order the assignments expect. The
 * static fields stay null until this Awake has run.
 */
using UnityEngine;

public class GamePool : MonoBehaviour {
	/// <summary>
	/// Order matters: an entry's position in this array decides which static field it fills, for
	/// example element 0 becomes bulletPool and element 17 becomes falconBeHitEffectPool.
	/// </summary>
	public GameObjectPool[] gameObjectPools;
	public static GameObjectPool bulletPool;
	public static GameObjectPool sparkParticlePool;
	public static GameObjectPool bulletSmokePool;
	public static GameObjectPool explosionPool;
	public static GameObjectPool hpUIPool;
	public static GameObjectPool flagUIPool;
	public static GameObjectPool treeParticlePool;
	public static GameObjectPool rocketPool;
	public static GameObjectPool rocketSmokePool;
	public static GameObjectPool sprayOfWaterPool;
	public static GameObjectPool hpChangeValueText;
	public static GameObjectPool bombingPool;
	public static GameObjectPool xianYuPool;
	public static GameObjectPool firePool;
	public static GameObjectPool chatBubblePool;
	public static GameObjectPool bulletShellPool;
	public static GameObjectPool scoreBroadcastMessageUIPool;
	public static GameObjectPool falconBeHitEffectPool;

	/// <summary>
	/// Other scripts that read these fields in their own Awake may still see null, because Unity
	/// does not guarantee the order in which Awake runs across components.
	/// </summary>
	void Awake() {
		bulletPool = gameObjectPools[0];
		sparkParticlePool = gameObjectPools[1];
		bulletSmokePool = gameObjectPools[2];
		explosionPool = gameObjectPools[3];
		hpUIPool = gameObjectPools[4];
		flagUIPool = gameObjectPools[5];
		treeParticlePool = gameObjectPools[6];
		rocketPool = gameObjectPools[7];
		rocketSmokePool = gameObjectPools[8];
		sprayOfWaterPool = gameObjectPools[9];
		hpChangeValueText = gameObjectPools[10];
		bombingPool = gameObjectPools[11];
		xianYuPool = gameObjectPools[12];
		firePool = gameObjectPools[13];
		chatBubblePool = gameObjectPools[14];
		bulletShellPool = gameObjectPools[15];
		scoreBroadcastMessageUIPool = gameObjectPools[16];
		falconBeHitEffectPool = gameObjectPools[17];
		Debug.Log("PoolInitialize");
	}
}
