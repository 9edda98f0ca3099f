/*
 * Sends the local player's human and locally owned cars to other players as targeted Photon
 * events, and applies incoming events to proxy objects. Login creates a SycObj for each human or
 * car and stores it in one of two lists, while Logout and player disconnects remove it. Each
 * Update picks distance thresholds from the game state and sorts other players' humans into four
 * distance bands. Each band is sent its own payload at its own rate, with nearer bands sent more
 * often and with more data. OnEvent, registered in Awake, finds the target by view ID and hands
 * the values to SycObj, which moves itself and passes them on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SycManager : Photon.PunBehaviour
{
    [SerializeField]
    SycObj sycObj_Prefab;

    /// <summary>
    /// Human and Car are the event codes raised in Update and matched in OnEvent.
    /// </summary>
    const int Human = 0;
    const int Car = 1;
    const int OnlineAsk = 2;
    const int OnlineReply = 3;

    /// <summary>
    /// Shared scratch table: Update assigns a fresh one before filling each payload, and OnEvent
    /// overwrites it with each received one, so it carries no state between calls.
    /// </summary>
    ExitGames.Client.Photon.Hashtable inHash = new ExitGames.Client.Photon.Hashtable();

    [SerializeField]
    GameCamera gameCamera;

    /// <summary>
    /// Set by Login only for the human whose isMine is true; while it is null, Update sends nothing
    /// for humans.
    /// </summary>
    SycObj myHumanSycObj;
    public Human myHuman;

    /// <summary>
    /// Every logged-in object, local and remote; remote humans' createrID values become the
    /// TargetActors of each send, and lookups by view ID search these lists linearly.
    /// </summary>
    List<SycObj> sycObjList_Human = new List<SycObj>();
    List<SycObj> sycObjList_Car = new List<SycObj>();

    /// <summary>
    /// Squared distance limits for the nearest three bands, compared against sqrMagnitude so no
    /// square root is taken; anything beyond distance_5s falls into the fourth band.
    /// </summary>
    int distance_1s;
    int distance_3s;
    int distance_5s;

    /// <summary>
    /// Actor IDs per band, refilled each Update: group 1 is within distance_1s, 2 within
    /// distance_3s, 3 within distance_5s, and 4 beyond. The human and car sections share them, so
    /// each clears them before use.
    /// </summary>
    Stack<int> playerIDGroup1 = new Stack<int>();
    Stack<int> playerIDGroup2 = new Stack<int>();
    Stack<int> playerIDGroup3 = new Stack<int>();
    Stack<int> playerIDGroup4 = new Stack<int>();

    /// <summary>
    /// Keeps its last value in game states other than WaittingRoom and Playing; when set, it slows
    /// the human send tick from 0.1 to 0.2 seconds.
    /// </summary>
    bool isWaittingRoom;

    float tempDistance;

    /// <summary>
    /// Last send time per human band: 01s is the tick and 1s/3s/5s are bands 2 to 4, each reset
    /// only when that band actually sends; 10s marks the last forced resync.
    /// </summary>
    float lastUpdateTime01s_Human;
    float lastUpdateTime1s_Human;
    float lastUpdateTime3s_Human;
    float lastUpdateTime5s_Human;
    float lastUpdateTime10s_Human;

    /// <summary>
    /// Car counterparts of the human timers; unlike those, all of them are reset at the end of a
    /// car tick whether or not anything was sent.
    /// </summary>
    float lastUpdateTime01s_Car;
    float lastUpdateTime1s_Car;
    float lastUpdateTime3s_Car;
    float lastUpdateTime5s_Car;
    float lastUpdateTime10s_Car;


    private void Awake()
    {
        // Assigning with = replaces any handler set before, so every custom event this client
        // receives goes to OnEvent.
        PhotonNetwork.OnEventCall = OnEvent;

        // Starting the human timers at the current time delays the first band 2, 3 and 4 sends,
        // and the first forced resync, by their full intervals.
        lastUpdateTime01s_Human = Time.time;
        lastUpdateTime1s_Human = Time.time;
        lastUpdateTime3s_Human = Time.time;
        lastUpdateTime5s_Human = Time.time;
        lastUpdateTime10s_Human = Time.time;
    }

    /// <summary>
    /// Creates the proxy for a human, keyed by its view ID and its owner's actor ID. The local
    /// human's proxy becomes the origin of the human distance checks and the only human that sends.
    /// The caller keeps the returned object to pass to Logout.
    /// </summary>
    public SycObj Login(Human human)
    {
        SycObj sycObj = Instantiate(sycObj_Prefab);

        sycObj.Initialized(human.photonView.viewID, human.photonView.owner.ID, human.networkHuman, human.isMine);
        sycObjList_Human.Add(sycObj);

        if (human.isMine)
        {
            myHumanSycObj = sycObj;
            myHuman = human;
        }

        return sycObj;
    }

    /// <summary>
    /// Car proxies get no createrID or isMine; Update reads ownership through networkCar.car.IsMine
    /// on every tick instead.
    /// </summary>
    public SycObj Login(Car car)
    {
        SycObj sycObj = Instantiate(sycObj_Prefab);

        sycObj.Initialized(car.photonView.viewID, car.networkCar);
        sycObjList_Car.Add(sycObj);

        return sycObj;
    }

    /// <summary>
    /// Null is ignored, which lets OnPhotonPlayerDisconnected pass a failed lookup straight in;
    /// isHuman picks the list to remove from before the GameObject is destroyed.
    /// </summary>
    public void Logout(SycObj sycObj)
    {
        if (sycObj != null)
        {
            if (sycObj.isHuman)
            {
                sycObjList_Human.Remove(sycObj);
                Destroy(sycObj.gameObject);
            }
            else
            {
                sycObjList_Car.Remove(sycObj);
                Destroy(sycObj.gameObject);
            }
        }
    }

    private void Update()
    {
        // Thresholds are squared radii. In the waiting room the first is 60*60 = 3600, so a player
        // 50 units away (2500) is in band 1, and one 70 away (4900 ≤ 5625) is in band 2. While
        // playing, they widen to 450/500/600 when the local human is on the plane or parachuting,
        // and otherwise use 110/150/180.
        switch (GameManager.gameState)
        {
            case GameState.WaittingRoom:
                distance_1s = 60 * 60;
                distance_3s = 75 * 75;
                distance_5s = 100 * 100;

                isWaittingRoom = true;
                break;
            case GameState.Playing:
                if (myHuman != null)
                {
                    if (myHuman.onPlane || myHuman.isParachuting)
                    {
                        distance_1s = 450 * 450;
                        distance_3s = 500 * 500;
                        distance_5s = 600 * 600;
                    }
                    else
                    {
                        distance_1s = 110 * 110;
                        distance_3s = 150 * 150;
                        distance_5s = 180 * 180;
                    }
                }
                else
                {
                    distance_1s = 110 * 110;
                    distance_3s = 150 * 150;
                    distance_5s = 180 * 180;
                }

                isWaittingRoom = false;
                break;
            default:
                break;
        }

        // Cleared every frame so that a band left empty this frame sends nothing.
        playerIDGroup1.Clear();
        playerIDGroup2.Clear();
        playerIDGroup3.Clear();
        playerIDGroup4.Clear();

        #region Human

        if (myHumanSycObj != null)
        {
            // Human tick: 0.1 s while playing, 0.2 s in the waiting room. lastUpdateTime01s_Human
            // only advances when band 1 sends, so with no near players this check passes every
            // frame.
            if (Time.time - lastUpdateTime01s_Human > (isWaittingRoom ? 0.2f : 0.1f))
            {
                // A proxy with a NetworkHuman sends its own movement; without one, the else branch
                // follows the game camera and sends positions only.
                if (myHumanSycObj.networkHuman != null)
                {
                    // Nothing is sent for the human while it is on the plane or in a car.
                    if (myHuman != null && myHuman.onPlane == false && myHuman.nowCar == null)
                    {
                        // Bands are rebuilt only when NeedSync reports a change or 14 seconds have
                        // passed since the last forced resync; otherwise the groups stay empty and
                        // the sends below are skipped.
                        if (myHumanSycObj.networkHuman.NeedSync() || Time.time - lastUpdateTime10s_Human > 14)
                        {
                            myHumanSycObj.networkHuman.UpdateLocalData();
                            // Moving the proxy to the freshly captured position makes the distance
                            // checks below measure from where the human is now.
                            myHumanSycObj.SetSycObjPosition(myHumanSycObj.networkHuman.lastSycPosition);

                            for (int i = 0; i < sycObjList_Human.Count; i++)
                            {
                                if (sycObjList_Human[i] != null)
                                {
                                    if (sycObjList_Human[i].isMine == false)
                                    {
                                        tempDistance = (sycObjList_Human[i].transform.position - myHumanSycObj.transform.position).sqrMagnitude;

                                        // Band 1 is added on every tick; bands 2, 3 and 4 are
                                        // added only after 1, 3 and 7 seconds since their last
                                        // send. For example, on foot while playing, a player at
                                        // sqrMagnitude 20000 (between 110² = 12100 and 150² =
                                        // 22500) goes into band 2 at most once per second.
                                        if (tempDistance <= distance_1s)
                                            playerIDGroup1.Push(sycObjList_Human[i].createrID);
                                        else if (tempDistance <= distance_3s)
                                        {
                                            if (Time.time - lastUpdateTime1s_Human > 1)
                                                playerIDGroup2.Push(sycObjList_Human[i].createrID);
                                        }
                                        else if (tempDistance <= distance_5s)
                                        {
                                            if (Time.time - lastUpdateTime3s_Human > 3)
                                                playerIDGroup3.Push(sycObjList_Human[i].createrID);
                                        }
                                        else
                                        {
                                            if (Time.time - lastUpdateTime5s_Human > 7)
                                                playerIDGroup4.Push(sycObjList_Human[i].createrID);
                                        }
                                    }
                                }
                            }
                        }

                        #region

                        // Near bands get position, look direction and move direction; bands 3 and
                        // 4 get position only, which OnEvent routes to the single-argument
                        // Sync_Human.
                        if (playerIDGroup1.Count > 0)
                        {
                            // A fresh table per payload keeps the direction keys of bands 1 and 2
                            // out of the position-only payloads of bands 3 and 4.
                            inHash = new ExitGames.Client.Photon.Hashtable();
                            inHash["viewID"] = myHumanSycObj.viewID;
                            inHash["position"] = myHumanSycObj.networkHuman.lastSycPosition;
                            inHash["lookDirection"] = myHumanSycObj.networkHuman.lastSycLookDirection;
                            inHash["moveDirection"] = myHumanSycObj.networkHuman.lastSycMoveDirection;

                            lastUpdateTime01s_Human = Time.time;
                            // Sent unreliably, and only to the actors collected for this band.
                            PhotonNetwork.RaiseEvent(Human,
                                               inHash, false, new RaiseEventOptions() { TargetActors = playerIDGroup1.ToArray() });
                        }

                        #endregion

                        #region

                        if (playerIDGroup2.Count > 0)
                        {
                            inHash = new ExitGames.Client.Photon.Hashtable();
                            inHash["viewID"] = myHumanSycObj.viewID;
                            inHash["position"] = myHumanSycObj.networkHuman.lastSycPosition;
                            inHash["lookDirection"] = myHumanSycObj.networkHuman.lastSycLookDirection;
                            inHash["moveDirection"] = myHumanSycObj.networkHuman.lastSycMoveDirection;

                            lastUpdateTime1s_Human = Time.time;
                            PhotonNetwork.RaiseEvent(Human, inHash, false, new RaiseEventOptions() { TargetActors = playerIDGroup2.ToArray() });
                        }

                        #endregion

                        #region

                        if (playerIDGroup3.Count > 0)
                        {
                            inHash = new ExitGames.Client.Photon.Hashtable();
                            inHash["viewID"] = myHumanSycObj.viewID;
                            inHash["position"] = myHumanSycObj.networkHuman.lastSycPosition;

                            lastUpdateTime3s_Human = Time.time;
                            PhotonNetwork.RaiseEvent(Human, inHash, false, new RaiseEventOptions() { TargetActors = playerIDGroup3.ToArray()});
                        }
                        #endregion

                        #region

                        if (playerIDGroup4.Count > 0)
                        {
                            inHash = new ExitGames.Client.Photon.Hashtable();
                            inHash["viewID"] = myHumanSycObj.viewID;
                            inHash["position"] = myHumanSycObj.networkHuman.lastSycPosition;

                            lastUpdateTime5s_Human = Time.time;
                            PhotonNetwork.RaiseEvent(Human, inHash, false, new RaiseEventOptions() { TargetActors = playerIDGroup4.ToArray() });
                        }
                        #endregion

                        #region OnlineAsk
                        // Restarts the 14-second window that forces a rebuild in the check above;
                        // it only advances here, after the sends.
                        if (Time.time - lastUpdateTime10s_Human > 14)
                        {
                            lastUpdateTime10s_Human = Time.time;
                        }
                        #endregion
                    }
                }
                else
                {
                    #region

                    // Camera-following proxy: bands are rebuilt only when the camera has moved
                    // more than 0.001 on some axis since the last position stored by
                    // SetSycObjPosition.
                    if (myHumanSycObj.NeedSync(gameCamera.transform.position))
                    {
                        myHumanSycObj.SetSycObjPosition(gameCamera.transform.position);

                        for (int i = 0; i < sycObjList_Human.Count; i++)
                        {
                            if (sycObjList_Human[i] != null)
                            {
                                if (sycObjList_Human[i].isMine == false)
                                {
                                    tempDistance = (sycObjList_Human[i].transform.position - myHumanSycObj.transform.position).sqrMagnitude;

                                    if (tempDistance <= distance_1s)
                                        playerIDGroup1.Push(sycObjList_Human[i].createrID);
                                    else if (tempDistance <= distance_3s)
                                    {
                                        if (Time.time - lastUpdateTime1s_Human > 1)
                                            playerIDGroup2.Push(sycObjList_Human[i].createrID);
                                    }
                                    else if (tempDistance <= distance_5s)
                                    {
                                        if (Time.time - lastUpdateTime3s_Human > 3)
                                            playerIDGroup3.Push(sycObjList_Human[i].createrID);
                                    }
                                    else
                                    {
                                        if (Time.time - lastUpdateTime5s_Human > 7)
                                            playerIDGroup4.Push(sycObjList_Human[i].createrID);
                                    }
                                }
                            }
                        }
                    }

                    #endregion

                    #region

                    if (playerIDGroup1.Count > 0)
                    {
                        inHash = new ExitGames.Client.Photon.Hashtable();
                        inHash["viewID"] = myHumanSycObj.viewID;
                        // The proxy's own transform position is sent; SetSycObjPosition set it to
                        // the camera position unless the proxy is parented.
                        inHash["position"] = myHumanSycObj.transform.position;

                        lastUpdateTime01s_Human = Time.time;
                        PhotonNetwork.RaiseEvent(Human,
                                           inHash, false, new RaiseEventOptions() { TargetActors = playerIDGroup1.ToArray() });
                    }

                    #endregion

                    #region

                    if (playerIDGroup2.Count > 0)
                    {
                        inHash = new ExitGames.Client.Photon.Hashtable();
                        inHash["viewID"] = myHumanSycObj.viewID;
                        inHash["position"] = myHumanSycObj.transform.position;

                        lastUpdateTime1s_Human = Time.time;
                        PhotonNetwork.RaiseEvent(Human,
                                           inHash, false, new RaiseEventOptions() { TargetActors = playerIDGroup2.ToArray() });
                    }

                    #endregion

                    #region

                    if (playerIDGroup3.Count > 0)
                    {
                        inHash = new ExitGames.Client.Photon.Hashtable();
                        inHash["viewID"] = myHumanSycObj.viewID;
                        inHash["position"] = myHumanSycObj.transform.position;

                        lastUpdateTime3s_Human = Time.time;
                        PhotonNetwork.RaiseEvent(Human,
                                           inHash, false, new RaiseEventOptions() { TargetActors = playerIDGroup3.ToArray() });
                    }
                    #endregion

                    #region

                    if (playerIDGroup4.Count > 0)
                    {
                        inHash = new ExitGames.Client.Photon.Hashtable();
                        inHash["viewID"] = myHumanSycObj.viewID;
                        inHash["position"] = myHumanSycObj.transform.position;

                        lastUpdateTime5s_Human = Time.time;
                        PhotonNetwork.RaiseEvent(Human,
                                            inHash, false, new RaiseEventOptions() { TargetActors = playerIDGroup4.ToArray() });
                    }
                    #endregion

                    #region OnlineAsk
                    // Advances the 14-second timer here too, although this branch's NeedSync check
                    // does not read it.
                    if (Time.time - lastUpdateTime10s_Human > 14)
                    {
                        lastUpdateTime10s_Human = Time.time;
                    }
                    #endregion
                }
            }
        }

        #endregion

        #region Car

        // The car tick runs every 0.1 s in every game state, separately from the human tick.
        if (Time.time - lastUpdateTime01s_Car > 0.1f)
        {
            for (int i = 0; i < sycObjList_Car.Count; i++)
            {
                // Bands are cleared for each car because each car has its own set of nearby
                // players.
                playerIDGroup1.Clear();
                playerIDGroup2.Clear();
                playerIDGroup3.Clear();
                playerIDGroup4.Clear();

                if (sycObjList_Car[i] != null)
                {
                    if (sycObjList_Car[i].networkCar != null)
                    {
                        // Only cars owned by this client are sent, and only when
                        // networkCar.NeedSync() returns true; cars have no 14-second forced
                        // resync.
                        if (sycObjList_Car[i].networkCar.car.IsMine)
                        {
                            if (sycObjList_Car[i].networkCar.NeedSync())
                            {
                                sycObjList_Car[i].networkCar.UpdateLocalData();
                                sycObjList_Car[i].SetSycObjPosition(sycObjList_Car[i].networkCar.lastSycPosition);

                                for (int j = 0; j < sycObjList_Human.Count; j++)
                                {
                                    if (sycObjList_Human[j] != null)
                                    {
                                        if (sycObjList_Human[j].isMine == false)
                                        {
                                            // Distance is measured from the car to each remote
                                            // human, using the same thresholds and band rules as
                                            // for the local human.
                                            tempDistance = (sycObjList_Human[j].transform.position - sycObjList_Car[i].transform.position).sqrMagnitude;

                                            if (tempDistance <= distance_1s)
                                                playerIDGroup1.Push(sycObjList_Human[j].createrID);
                                            else if (tempDistance <= distance_3s)
                                            {
                                                if (Time.time - lastUpdateTime1s_Car > 1)
                                                    playerIDGroup2.Push(sycObjList_Human[j].createrID);
                                            }
                                            else if (tempDistance <= distance_5s)
                                            {
                                                if (Time.time - lastUpdateTime3s_Car > 3)
                                                    playerIDGroup3.Push(sycObjList_Human[j].createrID);
                                            }
                                            else
                                            {
                                                if (Time.time - lastUpdateTime5s_Car > 7)
                                                    playerIDGroup4.Push(sycObjList_Human[j].createrID);
                                            }
                                        }
                                    }
                                }

                                #region

                                // Bands 1 and 2 get position, rotation and velocity; bands 3 and 4
                                // get position only, which is handled by the single-argument
                                // Sync_Car.
                                if (playerIDGroup1.Count > 0)
                                {
                                    inHash = new ExitGames.Client.Photon.Hashtable();
                                    inHash["viewID"] = sycObjList_Car[i].viewID;
                                    inHash["position"] = sycObjList_Car[i].networkCar.lastSycPosition;
                                    inHash["rotation"] = sycObjList_Car[i].networkCar.lastSycRotation;
                                    inHash["velocity"] = sycObjList_Car[i].networkCar.lastSycVelocity;

                                    PhotonNetwork.RaiseEvent(Car,
                                                       inHash, false, new RaiseEventOptions() { TargetActors = playerIDGroup1.ToArray()});
                                }
                                #endregion
                                #region

                                if (playerIDGroup2.Count > 0)
                                {
                                    inHash = new ExitGames.Client.Photon.Hashtable();
                                    inHash["viewID"] = sycObjList_Car[i].viewID;
                                    inHash["position"] = sycObjList_Car[i].networkCar.lastSycPosition;
                                    inHash["rotation"] = sycObjList_Car[i].networkCar.lastSycRotation;
                                    inHash["velocity"] = sycObjList_Car[i].networkCar.lastSycVelocity;

                                    PhotonNetwork.RaiseEvent(Car,
                                                       inHash, false, new RaiseEventOptions() { TargetActors = playerIDGroup2.ToArray() });
                                }
                                #endregion
                                #region

                                if (playerIDGroup3.Count > 0)
                                {
                                    inHash = new ExitGames.Client.Photon.Hashtable();
                                    inHash["viewID"] = sycObjList_Car[i].viewID;
                                    inHash["position"] = sycObjList_Car[i].networkCar.lastSycPosition;

                                    PhotonNetwork.RaiseEvent(Car,
                                                       inHash, false, new RaiseEventOptions() { TargetActors = playerIDGroup3.ToArray() });
                                }
                                #endregion
                                #region

                                if (playerIDGroup4.Count > 0)
                                {
                                    inHash = new ExitGames.Client.Photon.Hashtable();
                                    inHash["viewID"] = sycObjList_Car[i].viewID;
                                    inHash["position"] = sycObjList_Car[i].networkCar.lastSycPosition;

                                    PhotonNetwork.RaiseEvent(Car,
                                                       inHash, false, new RaiseEventOptions() { TargetActors = playerIDGroup4.ToArray() });
                                }
                                #endregion
                            }
                        }
                    }
                }
            }

            #region

            // Timers advance once per tick, after every car has been processed, so all cars share
            // the same band 2 to 4 windows.
            if (Time.time - lastUpdateTime01s_Car > 0.1f)
                lastUpdateTime01s_Car = Time.time;
            if (Time.time - lastUpdateTime1s_Car > 1)
                lastUpdateTime1s_Car = Time.time;
            if (Time.time - lastUpdateTime3s_Car > 3)
                lastUpdateTime3s_Car = Time.time;
            if (Time.time - lastUpdateTime5s_Car > 7)
                lastUpdateTime5s_Car = Time.time;
            #endregion
        }

        #endregion
    }

    /// <summary>
    /// PUN handler for all custom events. A payload without an int viewID and a Vector3 position is
    /// dropped before any lookup. A human event applies only if the sender's actor ID equals the
    /// createrID recorded for that view, and events from any other actor are ignored; car events
    /// are matched by view ID alone.
    /// </summary>
    public void OnEvent(byte eventCode, object content, int senderId)
    {
        inHash = content as ExitGames.Client.Photon.Hashtable;

        if (inHash == null || !(inHash["viewID"] is int) || !(inHash["position"] is Vector3))
            return;

        switch (eventCode)
        {
            case Human:
                SycObj sycObj = FindSycObj_HumanByViewID((int)inHash["viewID"]);

                if (sycObj != null && sycObj.createrID == senderId)
                {
                    // Full payloads carry both directions; if either is missing or of the wrong
                    // type, only the position is applied.
                    if (inHash["lookDirection"] is Vector3 && inHash["moveDirection"] is Vector3)
                        sycObj.Sync_Human((Vector3)inHash["position"], (Vector3)inHash["lookDirection"], (Vector3)inHash["moveDirection"]);
                    else
                        sycObj.Sync_Human((Vector3)inHash["position"]);
                }
                break;

            case Car:
                SycObj carSycObj = FindSycObj_Car((int)inHash["viewID"]);

                if (carSycObj != null)
                {
                    // If rotation or velocity is missing or of the wrong type, only the position
                    // is applied.
                    if (inHash["rotation"] is Quaternion && inHash["velocity"] is Vector3)
                        carSycObj.Sync_Car((Vector3)inHash["position"], (Quaternion)inHash["rotation"], (Vector3)inHash["velocity"]);
                    else
                        carSycObj.Sync_Car((Vector3)inHash["position"]);
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Returns the first human proxy with this view ID, or null if none matches; destroyed entries
    /// compare equal to null under Unity's equality and are skipped.
    /// </summary>
    SycObj FindSycObj_HumanByViewID(int viewID)
    {
        for (int i = 0; i < sycObjList_Human.Count; i++)
        {
            if (sycObjList_Human[i] != null)
            {
                if (sycObjList_Human[i].viewID == viewID)
                    return sycObjList_Human[i];
            }
        }

        return null;
    }

    /// <summary>
    /// The same linear search over the car list.
    /// </summary>
    SycObj FindSycObj_Car(int viewID)
    {
        for (int i = 0; i < sycObjList_Car.Count; i++)
        {
            if (sycObjList_Car[i] != null)
            {
                if (sycObjList_Car[i].viewID == viewID)
                    return sycObjList_Car[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first entry with isHuman set whose createrID matches, or null if none does.
    /// </summary>
    SycObj FindSycObj_HumanByCreaterID(int createrID)
    {
        for (int i = 0; i < sycObjList_Human.Count; i++)
        {
            if (sycObjList_Human[i] != null)
            {
                if (sycObjList_Human[i].isHuman)
                {
                    if (sycObjList_Human[i].createrID == createrID)
                        return sycObjList_Human[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// PUN callback when another player leaves: removes that player's first human proxy, or does
    /// nothing through Logout's null check if there is none.
    /// </summary>
    private void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        Logout(FindSycObj_HumanByCreaterID(otherPlayer.ID));
    }
}

/// <summary>
/// Proxy whose transform position is used for the distance checks; incoming sync calls move it and
/// pass the data on to its NetworkHuman or NetworkCar.
/// </summary>
public class SycObj : MonoBehaviour
{
    /// <summary>
    /// Photon view ID used to match incoming events; createrID is the owner's actor ID, used as a
    /// send target and to check senders.
    /// </summary>
    public int viewID;
    public int createrID;

    public bool isHuman;
    public bool isMine;

    public NetworkHuman networkHuman;
    public NetworkCar networkCar;

    int replyIsOnlineFailedCount;
    /// <summary>
    /// Position at the last move or sync, read by NeedSync; this private field is separate from the
    /// NetworkHuman field of the same name.
    /// </summary>
    Vector3 lastSycPosition;

    /// <summary>
    /// Human setup; isHuman decides the list in Logout and the match in
    /// FindSycObj_HumanByCreaterID.
    /// </summary>
    public void Initialized(int _viewID, int _createrID, NetworkHuman _networkHuman, bool _isMine)
    {
        isHuman = true;

        viewID = _viewID;

        isMine = _isMine;
        createrID = _createrID;
        networkHuman = _networkHuman;
    }

    /// <summary>
    /// Car setup sets neither createrID nor isMine, so they keep whatever the instantiated prefab
    /// holds.
    /// </summary>
    public void Initialized(int _viewID, NetworkCar _networkCar)
    {
        isHuman = false;

        viewID = _viewID;

        networkCar = _networkCar;
    }

    /// <summary>
    /// Moves the proxy only when it has no parent; a parented proxy keeps following its parent, and
    /// lastSycPosition records its actual world position rather than the argument.
    /// </summary>
    public void SetSycObjPosition(Vector3 position)
    {
        if (transform.parent == null)
            transform.position = position;

        lastSycPosition = transform.position;
    }

    /// <summary>
    /// Applied for band 1 and 2 human events; the received position still goes to NetworkHuman when
    /// a parent kept the transform in place.
    /// </summary>
    public void Sync_Human(Vector3 position, Vector3 lookDirection, Vector3 moveDirection)
    {
        if (transform.parent == null)
            transform.position = position;

        lastSycPosition = transform.position;

        if (networkHuman != null)
            networkHuman.Sync(position, lookDirection, moveDirection);
    }

    /// <summary>
    /// Position-only human update for bands 3 and 4.
    /// </summary>
    public void Sync_Human(Vector3 position)
    {
        if (transform.parent == null)
            transform.position = position;

        lastSycPosition = transform.position;

        if (networkHuman != null)
            networkHuman.Sync(position);
    }

    /// <summary>
    /// Full car update for bands 1 and 2.
    /// </summary>
    public void Sync_Car(Vector3 position, Quaternion rotation, Vector3 velocity)
    {
        if (transform.parent == null)
            transform.position = position;

        lastSycPosition = transform.position;

        if (networkCar != null)
            networkCar.Sync(position, rotation, velocity);
    }

    /// <summary>
    /// Position-only car update, forwarded through Sync2.
    /// </summary>
    public void Sync_Car(Vector3 position)
    {
        if (transform.parent == null)
            transform.position = position;

        lastSycPosition = transform.position;

        if (networkCar != null)
            networkCar.Sync2(position);
    }

    /// <summary>
    /// True when any axis differs from lastSycPosition by more than 0.001. For example, with last
    /// (0,0,0), a camera at (0,0,0.0005) gives false and one at (0,0,0.002) gives true.
    /// SetSycObjPosition then stores the new position, so the next frame returns false until the
    /// camera moves again.
    /// </summary>
    public bool NeedSync(Vector3 _position)
    {
        if (Mathf.Abs(_position.x - lastSycPosition.x) > 0.001F
               || Mathf.Abs(_position.y - lastSycPosition.y) > 0.001F
               || Mathf.Abs(_position.z - lastSycPosition.z) > 0.001F)
        {
            return true;
        }

        return false;
    }
}
