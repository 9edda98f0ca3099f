/*
 * Runs a shrinking, moving poison-gas circle whose whole timeline is derived from a synchronized
 * clock, the sum of gameSyncTimer.totalPassTime and extraPassTime. Initialized computes the shrink
 * rate; outside Battlefield mode it also seeds Unity's random generator with the game seed, picks
 * a start position and precomputes each step's target centre, start time and safe-area reveal
 * time. Update compares the clock with those tables to advance step and safeAreaStep, which update
 * the textures and send countdown broadcasts. FixedUpdate then recomputes size and position
 * straight from the clock each tick, so they are functions of elapsed time rather than accumulated
 * deltas. IC periodically compares two obscured values with plain copies taken at initialization.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PoisonGas : MonoBehaviour
{
    [SerializeField]
    private SafePoint safePoint;

    [SerializeField]
    private Vector3 centerPosition;

    private Transform myTransform;

    /// <summary>
    /// Current diameter used for the x and z scale; starts at maxSize and is clamped to the current
    /// step's size in FixedUpdate.
    /// </summary>
    private float nowSize;

    [SerializeField]
    private float maxSize = 25f;

    [SerializeField]
    private float minSize = 1f;

    /// <summary>
    /// Both components are halved and passed to MyRandom to offset the start position from
    /// centerPosition.
    /// </summary>
    [SerializeField]
    private Vector2 moveRangeX = new Vector2(4000f, 2500f);

    [SerializeField]
    private Vector3 targetPosition;

    [SerializeField]
    private ObscuredFloat moveSpeed = 1f;

    [SerializeField]
    private ObscuredInt startTime = 30;

    [SerializeField]
    private ObscuredFloat toMinimumSizeUsedTime_Minute;

    /// <summary>
    /// Overwritten in Initialized so the full shrink from maxSize to minSize takes
    /// toMinimumSizeUsedTime_Minute minutes.
    /// </summary>
    [SerializeField]
    private ObscuredFloat reduceSpeedPerSecond;

    private bool active;

    [SerializeField]
    private Material myMaterial;

    [SerializeField]
    private float textureScale;

    private float textureScaleRate;

    private bool needUpdateData;

    /// <summary>
    /// 0 before the first start time is reached, otherwise the index plus one of the latest passed
    /// startTimeOfStep entry, so step - 1 indexes the per-step arrays.
    /// </summary>
    [SerializeField]
    private int step;

    /// <summary>
    /// Same scheme as step, but driven by safeAreaStartTimeOfStep.
    /// </summary>
    [SerializeField]
    private int safeAreaStep;

    /// <summary>
    /// Size the gas shrinks down to during each step; its length sets the number of steps and of
    /// every table built in InitializedData.
    /// </summary>
    public float[] sizeOfStep;

    [SerializeField]
    private float[] damagePercentOfStep;

    /// <summary>
    /// Seconds the gas holds at sizeOfStep[i] before the next step begins; InitializedData reads
    /// entries up to sizeOfStep.Length - 2.
    /// </summary>
    [SerializeField]
    public float[] pauseTimeOfStep;

    public Vector3[] targetPositionOfStep;

    public float[] startTimeOfStep;

    public float[] safeAreaStartTimeOfStep;

    [SerializeField]
    private Transform poisonGas_SafeTexture;

    /// <summary>
    /// Straight-line length from the previous centre to the current step's target; Move caps its
    /// travel at this value.
    /// </summary>
    private float totalDistanceOfNowStep;

    /// <summary>
    /// startTime plus every pause before the current step; FixedUpdate subtracts it from the clock
    /// so only shrinking time reduces the size.
    /// </summary>
    private float totalPausePassTime;

    public PoisonGasTextures poisonGasTextures_Poison;

    public PoisonGasTextures poisonGasTextures_Safe;

    private BroadcastSystem broadcastSystem;

    [SerializeField]
    private PoisonGasTimeRemainingMessageUI poisonGasTimeRemainingMessageUI_CN;

    [SerializeField]
    private PoisonGasTimeRemainingMessageUI poisonGasTimeRemainingMessageUI_EN;

    private GameCamera gameCamera;

    private GameSyncTimer gameSyncTimer;

    private bool once = true;

    /// <summary>
    /// Plain copy of moveSpeed taken after Initialized has set all speeds, compared by IC.
    /// </summary>
    private float moveSpeed_Contrast;

    private float reduceSpeedPerSecond_Contrast;

    private Vector3 startPosition;

    /// <summary>
    /// Set on the first detection so GameManager.Cheat is called only once.
    /// </summary>
    private bool ic;

    /// <summary>
    /// Each wasShow flag lets its countdown broadcast fire once per pause; SetNowStepSafeArea
    /// re-arms them.
    /// </summary>
    private bool wasShow60;

    private bool wasShow45;

    private bool wasShow30;

    private bool wasShow15;

    private bool wasShowTimeRemainingMessage;

    private Vector2 scaleVector2;

    private Vector2 offsetVector2;

    [SerializeField]
    private Vector2 offsetVector2Speed;

    [SerializeField]
    private Renderer wuRenderer;

    [SerializeField]
    private Renderer wu2Renderer;

    [SerializeField]
    private float wu2Speed;

    private Vector2 wu2OffsetVector2;

    /// <summary>
    /// Must run before the gas is used: it finds the camera and timer by tag, which Update,
    /// FixedUpdate and Move read every frame.
    /// </summary>
    public void Initialized()
    {
        gameCamera = GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>();
        gameSyncTimer = GameObject.FindWithTag("GameSyncTimer").GetComponent<GameSyncTimer>();
        myTransform = base.transform;
        // Starts at full texture scale, matching nowSize = maxSize set just below.
        myMaterial.mainTextureScale = new Vector2(textureScale, textureScale);
        textureScaleRate = textureScale / maxSize;
        nowSize = maxSize;
        base.gameObject.SetActive(value: true);
        Invoke("ShowRenderer", 1f);
        // Example: maxSize 25, minSize 1 and 8 minutes give 24 / 480 = 0.05 size units per second.
        reduceSpeedPerSecond = (maxSize - minSize) / ((float)toMinimumSizeUsedTime_Minute * 60f);
        step = 0;
        // The seed is set first so the start position and every centre point follow the shared
        // game seed; RandomStartPosition must precede InitializedData because
        // GetRandomCenterPoint(0) offsets from the transform's position.
        if (GameManager.gameMode != GameMode.BattlefieldMode)
        {
            Random.InitState(GameManager.gameRandomSeed);
            RandomStartPosition();
            InitializedData();
        }
        // Copies are taken after reduceSpeedPerSecond was recomputed above, so IC does not flag
        // that assignment.
        moveSpeed_Contrast = moveSpeed;
        reduceSpeedPerSecond_Contrast = reduceSpeedPerSecond;
        Invoke("StartDetection", 1f);
        InvokeRepeating("IC", 10f, 10f);
        // In Battlefield mode the gas is activated at once; Update and the size and movement code
        // ignore it there.
        if (GameManager.gameMode == GameMode.BattlefieldMode)
        {
            Active();
        }
    }

    /// <summary>
    /// Builds the timeline. Example: startTime 30, maxSize 25, sizeOfStep {15, 8}, rate 0.05,
    /// pauses {60}: step 1 starts at 30, shrinking 25→15 takes 200 s, so step 2 starts at 200 + 30
    /// + 60 = 290 and its safe area appears at 230, the moment the previous shrink ends.
    /// </summary>
    private void InitializedData()
    {
        targetPositionOfStep = new Vector3[sizeOfStep.Length];
        startTimeOfStep = new float[sizeOfStep.Length];
        safeAreaStartTimeOfStep = new float[sizeOfStep.Length];
        for (int i = 0; i < targetPositionOfStep.Length; i++)
        {
            // Centres are filled in index order because GetRandomCenterPoint(i) reads the entry at
            // i - 1.
            targetPositionOfStep[i] = GetRandomCenterPoint(i);
            if (i == 0)
            {
                startTimeOfStep[0] = startTime;
                safeAreaStartTimeOfStep[0] = startTime;
                continue;
            }
            if (i == 1)
            {
                startTimeOfStep[i] = (maxSize - sizeOfStep[0]) / (float)reduceSpeedPerSecond + startTimeOfStep[i - 1] + pauseTimeOfStep[i - 1];
                safeAreaStartTimeOfStep[i] = startTimeOfStep[i] - pauseTimeOfStep[i - 1];
                continue;
            }
            // From index 2 on, the shrink length is the difference between the two previous step
            // sizes, e.g. (15 - 8) / 0.05 = 140 s.
            startTimeOfStep[i] = (sizeOfStep[i - 2] - sizeOfStep[i - 1]) / (float)reduceSpeedPerSecond + startTimeOfStep[i - 1] + pauseTimeOfStep[i - 1];
            safeAreaStartTimeOfStep[i] = startTimeOfStep[i] - pauseTimeOfStep[i - 1];
        }
    }

    private void RandomStartPosition()
    {
        startPosition = centerPosition + MyRandom.BetweenTwoCubesRandomPoint2D((int)(moveRangeX.x * 0.5f), (int)(moveRangeX.y * 0.5f));
        myTransform.position = startPosition;
    }

    public int GetnowStep()
    {
        return step;
    }

    public float GetNowSize()
    {
        return nowSize;
    }

    /// <summary>
    /// Steps 0 and 1 both use the first entry; a step past the array uses the last, e.g. length 3
    /// and step 6 give index 2.
    /// </summary>
    public float GetNowStepDamage()
    {
        if (step - 1 < 0)
        {
            return damagePercentOfStep[0];
        }
        if (step - 1 < damagePercentOfStep.Length)
        {
            return damagePercentOfStep[step - 1];
        }
        return damagePercentOfStep[damagePercentOfStep.Length - 1];
    }

    public void Pause()
    {
        active = false;
    }

    /// <summary>
    /// The guard makes activation happen once; reparenting the safe-area texture to the gas's
    /// parent keeps it from moving and scaling with the gas.
    /// </summary>
    public void Active()
    {
        if (!active)
        {
            active = true;
            poisonGas_SafeTexture.gameObject.SetActive(value: true);
            poisonGas_SafeTexture.parent = base.transform.parent;
        }
    }

    /// <summary>
    /// Deactivates and hides the gas and clears active.
    /// </summary>
    public void Reset()
    {
        base.gameObject.SetActive(value: false);
        HideRenderer();
        once = true;
        active = false;
        CancelInvoke("ChangeCenterPoint");
    }

    private void Update()
    {
        if (GameManager.gameMode == GameMode.BattlefieldMode)
        {
            return;
        }
        // startTime is truncated to an int before the comparison.
        if (!active && (double)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime >= (float)(int)startTime)
        {
            Active();
        }
        // Once the final step has been reached no further steps, safe areas or countdowns are
        // handled.
        if (!active || step >= startTimeOfStep.Length)
        {
            return;
        }
        // Scanning from the last entry down picks the highest step whose start time has passed, so
        // a jump in the clock moves straight to the right step.
        for (int stepIndex = startTimeOfStep.Length - 1; stepIndex >= 0; stepIndex--)
        {
            if ((double)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime >= startTimeOfStep[stepIndex])
            {
                SetNowStep(stepIndex + 1);
                break;
            }
        }
        for (int safeAreaStepIndex = safeAreaStartTimeOfStep.Length - 1; safeAreaStepIndex >= 0; safeAreaStepIndex--)
        {
            if ((double)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime >= safeAreaStartTimeOfStep[safeAreaStepIndex])
            {
                SetNowStepSafeArea(safeAreaStepIndex + 1);
                break;
            }
        }
        // Countdowns run only between the first and last step and after the timer's localTime
        // exceeds 3 seconds.
        if (step == 0 || step >= startTimeOfStep.Length || !(gameSyncTimer.localTime > 3f))
        {
            return;
        }
        // Because step is the index plus one, startTimeOfStep[step] is the start of the next step;
        // the 10-second timer UI is chosen by whether the language is English.
        if (!wasShowTimeRemainingMessage && (double)startTimeOfStep[step] - ((double)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime) <= 10.0)
        {
            wasShowTimeRemainingMessage = true;
            if (Localization.language == "English")
            {
                poisonGasTimeRemainingMessageUI_EN.Initialized(10f);
            }
            else
            {
                poisonGasTimeRemainingMessageUI_CN.Initialized(10f);
            }
        }
        // Each threshold is checked separately, so if the clock is already past several in one
        // frame, all of their broadcasts are sent in the same frame.
        if (!wasShow60 && (double)startTimeOfStep[step] - ((double)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime) <= 60.0)
        {
            Debug.Log("if(!wasShow60 && startTimeOfStep[step] - totalPassTime <= 60){");
            wasShow60 = true;
            if (Localization.language == "简体中文")
            {
                SendBroadcast("距离下一次毒雾收缩还有60秒");
            }
            else
            {
                SendBroadcast("60 seconds to next Poison Fog shrink");
            }
        }
        if (!wasShow45 && (double)startTimeOfStep[step] - ((double)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime) <= 45.0)
        {
            wasShow45 = true;
            if (Localization.language == "简体中文")
            {
                SendBroadcast("距离下一次毒雾收缩还有45秒");
            }
            else
            {
                SendBroadcast("45 seconds to next Poison Fog shrink");
            }
        }
        if (!wasShow30 && (double)startTimeOfStep[step] - ((double)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime) <= 30.0)
        {
            wasShow30 = true;
            if (Localization.language == "简体中文")
            {
                SendBroadcast("距离下一次毒雾收缩还有30秒");
            }
            else
            {
                SendBroadcast("30 seconds to next Poison Fog shrink");
            }
        }
        if (!wasShow15 && (double)startTimeOfStep[step] - ((double)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime) <= 15.0)
        {
            wasShow15 = true;
            if (Localization.language == "简体中文")
            {
                SendBroadcast("距离下一次毒雾收缩还有15秒");
            }
            else
            {
                SendBroadcast("15 seconds to next Poison Fog shrink");
            }
        }
    }

    /// <summary>
    /// Acts only when the step changes, so calling it every frame from Update is harmless.
    /// </summary>
    private void SetNowStep(int _step)
    {
        if (step != _step)
        {
            step = _step;
            if (step == 1)
            {
                totalDistanceOfNowStep = (targetPositionOfStep[step - 1] - startPosition).magnitude;
            }
            else
            {
                totalDistanceOfNowStep = (targetPositionOfStep[step - 2] - targetPositionOfStep[step - 1]).magnitude;
            }
            // Example: startTime 30 and pauses {60, 45} at step 3 give 135; at step 2 with rate
            // 0.05 and clock 290, FixedUpdate gets 25 - (290 - 90) × 0.05 = 15, continuing exactly
            // where step 1 stopped.
            totalPausePassTime = startTime;
            for (int i = 1; i < step; i++)
            {
                totalPausePassTime += pauseTimeOfStep[i - 1];
            }
            // Texture steps are zero-based, hence step - 1.
            poisonGasTextures_Poison.SetStep(step - 1);
            // No broadcast for the first step or during the first 3 seconds of localTime.
            if (step != 1 && gameSyncTimer.localTime > 3f)
            {
                if (Localization.language == "简体中文")
                {
                    SendBroadcast("[FF00C3FF]毒雾开始转移，请移动到地图白圈(安全区)内");
                }
                else
                {
                    SendBroadcast("[FF00C3FF]Poison Fog is coming, please move to White Circle (Safe Area)");
                }
            }
        }
    }

    /// <summary>
    /// Places the safe-area marker at the step's target centre, at height 10, scaled to that step's
    /// size.
    /// </summary>
    private void SetNowStepSafeArea(int _safeAreaStep)
    {
        if (safeAreaStep != _safeAreaStep)
        {
            safeAreaStep = _safeAreaStep;
            wasShowTimeRemainingMessage = false;
            poisonGas_SafeTexture.transform.position = new Vector3(targetPositionOfStep[safeAreaStep - 1].x, 10f, targetPositionOfStep[safeAreaStep - 1].z);
            poisonGas_SafeTexture.transform.localScale = new Vector3(sizeOfStep[safeAreaStep - 1], 1f, sizeOfStep[safeAreaStep - 1]);
            poisonGasTextures_Safe.SetStep(safeAreaStep - 1);
            if (safeAreaStep != 1)
            {
                // If the pause is not longer than 60 seconds, the 60-second warning is skipped,
                // because the broadcast below already announces the full pause length.
                if (pauseTimeOfStep[safeAreaStep - 2] > 60f)
                {
                    wasShow60 = false;
                }
                else
                {
                    wasShow60 = true;
                }
                // Same rule as the 60-second flag: a threshold longer than the pause would fire
                // immediately, so it is marked as already shown.
                if (pauseTimeOfStep[safeAreaStep - 2] > 30f)
                {
                    wasShow30 = false;
                }
                else
                {
                    wasShow30 = true;
                }
                if (pauseTimeOfStep[safeAreaStep - 2] > 15f)
                {
                    wasShow15 = false;
                }
                else
                {
                    wasShow15 = true;
                }
                // The announced pause, pauseTimeOfStep[safeAreaStep - 2], is the one that begins
                // as this safe area appears.
                if (Localization.language == "简体中文")
                {
                    SendBroadcast("距离下一次毒雾收缩还有" + pauseTimeOfStep[safeAreaStep - 2] + "秒");
                }
                else
                {
                    SendBroadcast(pauseTimeOfStep[safeAreaStep - 2] + " seconds to next Poison Fog shrink");
                }
            }
        }
    }

    /// <summary>
    /// Caches the BroadcastSystem found by tag; if none exists the message is dropped and the
    /// lookup is retried on the next call.
    /// </summary>
    private void SendBroadcast(string message)
    {
        if ((bool)broadcastSystem)
        {
            broadcastSystem.AddNewBroadcastMessage(message);
            return;
        }
        GameObject broadcastSystemObject = GameObject.FindWithTag("BroadcastSystem");
        if ((bool)broadcastSystemObject)
        {
            broadcastSystem = broadcastSystemObject.GetComponent<BroadcastSystem>();
            broadcastSystem.AddNewBroadcastMessage(message);
        }
    }

    private void FixedUpdate()
    {
        if (active)
        {
            if (GameManager.gameMode != GameMode.BattlefieldMode)
            {
                // Example: step 1, totalPausePassTime 30, rate 0.05, clock 260: 25 - 230 × 0.05 =
                // 13.5, which the next line raises to sizeOfStep[0] = 15 so the gas holds during
                // the pause.
                nowSize = maxSize - (float)(((double)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime - totalPausePassTime) * (float)reduceSpeedPerSecond);
                nowSize = ((nowSize < sizeOfStep[step - 1]) ? sizeOfStep[step - 1] : nowSize);
                myTransform.localScale = new Vector3(nowSize, 0.2f, nowSize);
                Move();
            }
            else
            {
                // In Battlefield mode only the height is kept 3.5 above the camera.
                myTransform.position = new Vector3(myTransform.position.x, gameCamera.transform.position.y + 3.5f, myTransform.position.z);
            }
            MaterialScale();
            MaterialOffset();
            RotateWu();
        }
    }

    /// <summary>
    /// The radius passed to MyRandom is the shrink duration times moveSpeed, which is how far Move
    /// travels during that step's shrink; e.g. (25 - 15) / 0.05 × 1 = 200 units. Candidates outside
    /// 0–4000 on x or z are discarded and redrawn.
    /// </summary>
    private Vector3 GetRandomCenterPoint(int _step)
    {
        if (_step == 0)
        {
            while (true)
            {
                Vector3 centerPoint = myTransform.position + MyRandom.SpheresSideRandomPoint2D((maxSize - sizeOfStep[0]) / (float)reduceSpeedPerSecond * (float)moveSpeed);
                if (centerPoint.x > 0f && centerPoint.x < 4000f && centerPoint.z > 0f && centerPoint.z < 4000f)
                {
                    return centerPoint;
                }
            }
        }
        while (true)
        {
            Vector3 centerPoint = targetPositionOfStep[_step - 1] + MyRandom.SpheresSideRandomPoint2D((sizeOfStep[_step - 1] - sizeOfStep[_step]) / (float)reduceSpeedPerSecond * (float)moveSpeed);
            if (centerPoint.x > 0f && centerPoint.x < 4000f && centerPoint.z > 0f && centerPoint.z < 4000f)
            {
                return centerPoint;
            }
        }
    }

    /// <summary>
    /// Starts the Anti-Cheat Toolkit detector for obscured values, reporting through
    /// OnCheaterDetected.
    /// </summary>
    private void StartDetection()
    {
        CodeStage.AntiCheat.Detectors.ObscuredCheatingDetector.StartDetection(OnCheaterDetected);
    }

    private void OnCheaterDetected()
    {
        if (!ic)
        {
            ic = true;
            GameObject.FindWithTag("GameManager").GetComponent<GameManager>().Cheat(15);
        }
    }

    /// <summary>
    /// Runs every 10 seconds; any change to either value after Initialized counts as a detection.
    /// </summary>
    private void IC()
    {
        if ((float)moveSpeed != moveSpeed_Contrast)
        {
            OnCheaterDetected();
        }
        if ((float)reduceSpeedPerSecond != reduceSpeedPerSecond_Contrast)
        {
            OnCheaterDetected();
        }
    }

    /// <summary>
    /// Moves along a straight line from the previous centre, or startPosition for step 1, toward
    /// the current target.
    /// </summary>
    private void Move()
    {
        Vector3 direction;
        if (step == 1)
        {
            direction = (targetPositionOfStep[step - 1] - startPosition).normalized;
        }
        else
        {
            direction = (targetPositionOfStep[step - 1] - targetPositionOfStep[step - 2]).normalized;
        }
        direction.y = 0f;
        // Example: step start 30, moveSpeed 1, clock 130 gives 100 units; the cap on the next line
        // holds the gas at the target during the pause.
        float distance = (float)((double)gameSyncTimer.totalPassTime + gameSyncTimer.extraPassTime - startTimeOfStep[step - 1]) * (float)moveSpeed;
        distance = ((distance > totalDistanceOfNowStep) ? totalDistanceOfNowStep : distance);
        myTransform.position = ((step != 1) ? (targetPositionOfStep[step - 2] + distance * direction) : (startPosition + distance * direction));
        // Height is forced to 3.5 above the camera after the horizontal position is set.
        myTransform.position = new Vector3(myTransform.position.x, gameCamera.transform.position.y + 3.5f, myTransform.position.z);
    }

    private void SafePointFollowPoisonGas()
    {
        Vector3 position = myTransform.position;
        position.y = 1.5f;
        safePoint.transform.position = position;
    }

    /// <summary>
    /// Keeps texture scale proportional to size: textureScale 10 and maxSize 25 give a rate of 0.4,
    /// so size 15 gives 6. Skipped only when nowSize equals minSize exactly.
    /// </summary>
    private void MaterialScale()
    {
        if (nowSize != minSize)
        {
            scaleVector2.x = textureScaleRate * nowSize;
            scaleVector2.y = textureScaleRate * nowSize;
            myMaterial.mainTextureScale = scaleVector2;
        }
    }

    /// <summary>
    /// Scrolls the texture and wraps each axis back to 0 after it passes 1.
    /// </summary>
    private void MaterialOffset()
    {
        if (nowSize != minSize)
        {
            offsetVector2.x += Time.deltaTime * offsetVector2Speed.x;
            offsetVector2.y += Time.deltaTime * offsetVector2Speed.y;
            offsetVector2.x = ((offsetVector2.x > 1f) ? 0f : offsetVector2.x);
            offsetVector2.y = ((offsetVector2.y > 1f) ? 0f : offsetVector2.y);
            myMaterial.mainTextureOffset = offsetVector2;
        }
    }

    /// <summary>
    /// Scrolls only the x offset; Renderer.material gives this renderer its own material instance.
    /// </summary>
    private void RotateWu()
    {
        if (nowSize != minSize)
        {
            wu2OffsetVector2.x += Time.deltaTime * wu2Speed;
            wu2OffsetVector2.x = ((wu2OffsetVector2.x > 1f) ? 0f : wu2OffsetVector2.x);
            wu2Renderer.material.mainTextureOffset = wu2OffsetVector2;
        }
    }

    private void ShowRenderer()
    {
        wuRenderer.enabled = true;
        wu2Renderer.enabled = true;
    }

    private void HideRenderer()
    {
        wuRenderer.enabled = false;
        wu2Renderer.enabled = false;
    }
}
