using UnityEngine;

/// <summary>
/// Bombing zones of a battle-royale match. Initialized plans every zone from the shared random
/// state right after the poison gas, so all clients plan the same zones: each lies inside the safe
/// area of the gas stage running at its start time. A zone is announced warningTime seconds ahead,
/// then bombs fall on it every bombInterval seconds for duration seconds. Each bomb hits the humans
/// on foot and the cars within bombRadius of it, and Human.BeHit and Car.BeHit decide which client
/// applies the damage, as with AreaDamage.
/// </summary>
public class BombingSystem : MonoBehaviour
{
    [SerializeField]
    private PoisonGas poisonGas;

    [SerializeField]
    private Transform bombingZone_Sign;

    [SerializeField]
    private int zoneCount = 4;
    [SerializeField]
    private float firstZoneStartTime = 240f;
    [SerializeField]
    private float zoneInterval = 180f;
    [SerializeField]
    private float zoneRadius = 150f;
    [SerializeField]
    private float warningTime = 15f;
    [SerializeField]
    private float duration = 20f;
    [SerializeField]
    private float bombInterval = 0.5f;
    [SerializeField]
    private float bombRadius = 10f;
    [SerializeField]
    private int bombDamage = 40;

    private GameSyncTimer gameSyncTimer;
    private BroadcastSystem broadcastSystem;

    private Vector3[] zoneCenters;
    private float[] zoneStartTimes;
    private int[] zoneSeeds;

    private int nowZone;
    private bool wasWarned;
    private int nowBomb;
    private System.Random bombRandom;

    public void Initialized()
    {
        if (GameManager.gameMode != GameMode.BattleRoyaleMode)
        {
            enabled = false;
            return;
        }
        gameSyncTimer = GameObject.FindWithTag("GameSyncTimer").GetComponent<GameSyncTimer>();

        zoneCenters = new Vector3[zoneCount];
        zoneStartTimes = new float[zoneCount];
        zoneSeeds = new int[zoneCount];
        for (int i = 0; i < zoneCount; i++)
        {
            zoneStartTimes[i] = firstZoneStartTime + i * zoneInterval;
            int step = GetPoisonGasStep(zoneStartTimes[i]);
            // Safe-area radius is 100 times the stage size; the whole zone stays inside it when it
            // can.
            float maxOffset = Mathf.Max(0f, poisonGas.sizeOfStep[step] * 100f - zoneRadius);
            zoneCenters[i] = poisonGas.targetPositionOfStep[step] + MyRandom.BetweenTwoSpheresRandomPoint2D(0f, maxOffset);
            zoneSeeds[i] = Random.Range(0, int.MaxValue);
        }

        nowZone = 0;
        wasWarned = false;
        HideSign();
    }

    /// <summary>
    /// The latest gas stage whose start time has come by the given time, or the first stage before
    /// any has started.
    /// </summary>
    private int GetPoisonGasStep(float time)
    {
        int step = 0;
        for (int i = 0; i < poisonGas.startTimeOfStep.Length; i++)
        {
            if (poisonGas.startTimeOfStep[i] <= time)
            {
                step = i;
            }
        }
        return step;
    }

    private void Update()
    {
        if (zoneCenters == null || nowZone >= zoneCenters.Length || GameManager.gameState != GameState.Playing)
        {
            return;
        }
        double nowTime = (double)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime;
        float startTime = zoneStartTimes[nowZone];

        if (!wasWarned && nowTime >= startTime - warningTime)
        {
            wasWarned = true;
            nowBomb = 0;
            bombRandom = new System.Random(zoneSeeds[nowZone]);
            ShowSign(zoneCenters[nowZone]);
            if (nowTime < startTime + duration)
            {
                if (Localization.language == "简体中文")
                {
                    SendBroadcast("[FF0000FF]轰炸区出现了，请离开地图红圈");
                }
                else
                {
                    SendBroadcast("[FF0000FF]Bombing zone appeared, please leave the Red Circle");
                }
            }
        }

        // Bombs are dropped in order on the shared clock. A client that joins late draws the
        // points it missed without dropping them, so later bombs land where everyone else sees
        // them.
        while (wasWarned && nowBomb * bombInterval <= duration && nowTime >= startTime + nowBomb * bombInterval)
        {
            float angle = (float)(bombRandom.NextDouble() * 2.0 * Mathf.PI);
            float distance = (float)(bombRandom.NextDouble() * zoneRadius);
            Vector3 point = zoneCenters[nowZone] + new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * distance;
            if (nowTime - (startTime + nowBomb * bombInterval) < 1.0)
            {
                DropBomb(point);
            }
            nowBomb++;
        }

        if (nowTime >= startTime + duration)
        {
            HideSign();
            nowZone++;
            wasWarned = false;
        }
    }

    private void DropBomb(Vector3 point)
    {
        Human[] humans = FindObjectsOfType<Human>();
        for (int i = 0; i < humans.Length; i++)
        {
            Human human = humans[i];
            // Like the poison gas, bombs miss those in cars (the car takes the hit) and those still
            // up in the air at 100 or more.
            if (human.dead || human.nowCar != null || human.transform.position.y >= 100f)
            {
                continue;
            }
            Vector3 offset = human.transform.position - point;
            offset.y = 0f;
            if (offset.magnitude <= bombRadius)
            {
                human.BeHit(bombDamage, "-1", DeathCauses.Bombing, false, 0, 0, 0, offset);
            }
        }

        Car[] cars = FindObjectsOfType<Car>();
        for (int i = 0; i < cars.Length; i++)
        {
            Vector3 offset = cars[i].transform.position - point;
            offset.y = 0f;
            if (!cars[i].beDestroy && offset.magnitude <= bombRadius)
            {
                cars[i].BeHit(bombDamage, "-1", false, offset);
            }
        }

        if (GamePool.bombingPool != null)
        {
            GamePool.bombingPool.Spawn(point, Quaternion.Euler(new Vector3(270, 0, 0))).GetComponent<ParticleControl>().Active();
        }
    }

    private void ShowSign(Vector3 center)
    {
        bombingZone_Sign.position = new Vector3(center.x, 10f, center.z);
        // The sign model is 100 units in radius at scale 1, like the safe-area marker.
        bombingZone_Sign.localScale = new Vector3(zoneRadius * 0.01f, 1f, zoneRadius * 0.01f);
        bombingZone_Sign.gameObject.SetActive(true);
    }

    private void HideSign()
    {
        bombingZone_Sign.gameObject.SetActive(false);
    }

    private void SendBroadcast(string message)
    {
        if ((bool)broadcastSystem)
        {
            broadcastSystem.AddNewBroadcastMessage(message);
            return;
        }
        GameObject go = GameObject.FindWithTag("BroadcastSystem");
        if ((bool)go)
        {
            broadcastSystem = go.GetComponent<BroadcastSystem>();
            broadcastSystem.AddNewBroadcastMessage(message);
        }
    }
}
