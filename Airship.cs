/*
 * Flies a shared airship between random airdrop points and drops supplies where it lands. The
 * master client picks each leg in NewAirLine and sends its start, end and start time to the
 * others. Every client then derives the ship's position from the synced game timer, so all copies
 * agree without sending positions. Non-master clients poll the master through Sync until a leg
 * arrives. After arriving, the ship descends, and the master spawns random items or cars at
 * cleared spots near the end point until endTime, when the next leg begins.
 */
using UnityEngine;

public class Airship : Photon.PunBehaviour {

    GameSyncTimer gameSyncTimer;
    CreateManager createManager;
    WeaponsAndItemsDepot weaponsAndItemsDepot;

    bool isActive;


    /// <summary>
    /// Endpoints of the current leg; each new leg starts at the previous endPosition, whose y is
    /// the chosen zone's height.
    /// </summary>
    Vector3 startPosition;
    Vector3 endPosition;
    /// <summary>
    /// Synced-timer seconds when the leg began; every client measures progress from it.
    /// </summary>
    float startTime;
    /// <summary>
    /// Time after which the master starts the next leg: travel time plus 60 seconds on the ground.
    /// </summary>
    float endTime;
    float startPosToEndPosDistance;
    Vector3[] projectPositions;
    float passDistance;
    [SerializeField]float moveSpeed = 5f;
    float flightAltitude;//飞行高度
    /// <summary>
    /// Cruise altitude is 20 above this value, which PredictFlightAltitude refreshes once per
    /// second.
    /// </summary>
    float targetFlightAltitude;//目标飞行高度

    Vector3 centerPoint;

    [SerializeField]
    Transform body;

    public AirDropZone[] airDropZones;

    /// <summary>
    /// Starts true, so the master's Update launches the first leg once the synced time passes
    /// endTime, which starts at 0.
    /// </summary>
    bool isLanding = true;

    BroadcastSystem broadcastSystem;

    [SerializeField]
    Flag flag;

    [SerializeField]
    Transform arrow_Airship;

    [SerializeField]
    Transform miniMap_Sign_AirshipTargetPosition;

    [SerializeField]
    LineRenderer lineRenderer;

    [SerializeField]
    Material dottedLine_Material;
    Vector2 materialOffset;

    GameCamera gameCamera;

    /// <summary>
    /// Records that the fixed line settings for other camera modes are applied, so Update2 sets
    /// them once per switch.
    /// </summary>
    bool isGrounded;

    RaycastHit rayHit;
    Vector3 lineFromPos, lineToPos;
    Vector3 tempDirection;
    bool arrowIsShow;

    void Update2()
    {
		// Camera modes 1 and 2 size the line from the parachuting camera's zoom every frame.
		if (gameCamera.CameraMode == 1 || gameCamera.CameraMode == 2)
		{
			isGrounded = false;
			// Width follows zoom: at orthographicSize 43 it is 50 - 38 = 12, at 143 about 26.8,
			// and at 300 it reaches 50, the width used outside these modes.
			float lineWidth = 50 - (38 - ((float)0.14785992 * (gameCamera.parachutingCamera.orthographicSize - 43)));
			lineRenderer.startWidth = lineWidth;
			lineRenderer.endWidth = lineWidth;
			// Tiling follows the same zoom: 0.1 at size 43, about 0.069 at 143, and 0.02 at 300,
			// matching the else branch.
			float offsetScale = 0.02f + (0.08f - ((float)0.00031128403 * (gameCamera.parachutingCamera.orthographicSize - 43)));
			dottedLine_Material.mainTextureScale = new Vector2(offsetScale, 1);
			dottedLine_Material.mainTextureOffset = materialOffset;
		}
		else if (!isGrounded)
		{
			// isGrounded is cleared again whenever modes 1 or 2 return, so this branch runs once
			// per switch.
			isGrounded = true;
			lineRenderer.startWidth = 50;
			lineRenderer.endWidth = 50;
			dottedLine_Material.mainTextureScale = new Vector2(0.02f, 1);
		}
    }

    void Awake()
    {
        // Collaborators are found by tag; each tagged object must exist when the airship wakes.
        gameSyncTimer = GameObject.FindWithTag("GameSyncTimer").GetComponent<GameSyncTimer>();
        createManager = GameObject.FindWithTag("CreateManager").GetComponent<CreateManager>();
        weaponsAndItemsDepot = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>();
        broadcastSystem = GameObject.FindWithTag("BroadcastSystem").GetComponent<BroadcastSystem>();
        gameCamera = GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>();
        // The arrow check runs once per second from wake-up, independent of Initialized.
        this.InvokeRepeating("CheckDistanceAndVisible", 1, 1);
    }

    public void Initialized(Vector3 _centerPoint)
    {
        centerPoint = _centerPoint;
        // Start and end both sit at the centre, so the first leg begins from centerPoint.
        startPosition = centerPoint;
        endPosition = centerPoint;
        passDistance = 0;
        startPosToEndPosDistance = 0;

        this.InvokeRepeating("PredictFlightAltitude", 1, 1);

        this.InvokeRepeating("AirDrop", 1, 1);

        // Non-master clients ask for the current leg every 2 seconds after a 3 second wait, until
        // RPCNewAirLine cancels the polling.
        if (!PhotonNetwork.isMasterClient)
        {
            this.InvokeRepeating("Sync", 3, 2);
        }
        else
        {
            this.CancelInvoke("Sync");
        }
    }

    void Sync()
    {
        // The role is checked on each call; if this client has become master, polling stops.
        if (!PhotonNetwork.isMasterClient)
        {
            photonView.RPC("Sync_Request", PhotonTargets.MasterClient);
        }
        else
        {
            this.CancelInvoke("Sync");
        }
    }

    [PunRPC]
    void Sync_Request(PhotonMessageInfo info)
    {
        // Only an active master answers, and only to the asking client, with the same values
        // NewAirLine broadcasts, so a late joiner rebuilds the current leg.
        if (isActive && PhotonNetwork.isMasterClient)
        {
            photonView.RPC("RPCNewAirLine", info.sender, startPosition, endPosition, startTime);
        }
    }


    void Update()
    {
        if(isActive)
        {
            // Turns the body a Time.deltaTime fraction toward the leg direction each frame, so it
            // eases instead of snapping.
            body.rotation = Quaternion.LerpUnclamped(body.rotation, Quaternion.LookRotation((endPosition - startPosition).normalized, Vector3.up), Time.deltaTime);
            // Exact equality holds because Move clamps passDistance to this very value on arrival.
            if (passDistance == startPosToEndPosDistance)
            {
                Landing();
            }
            else
            {
                TakeOff();
            }

            if (lineRenderer.gameObject.activeSelf)
            {
                // Scrolls the dotted texture 0.5 units per second while the line is shown.
                materialOffset.x += Time.deltaTime * 0.5f;
                dottedLine_Material.mainTextureOffset = materialOffset;
            }
            UpdateDottedLine();
            UpdateArrow_Airship();
            Update2();
        }

        // This check runs even before isActive, which is how the first leg starts; only the master
        // starts legs.
        if(isLanding && gameSyncTimer.isFixNetworkTime && gameSyncTimer.totalPassTime >= endTime)
        {
            if(PhotonNetwork.isMasterClient)
            {
                NewAirLine();
            }
        }
    }


    void FixedUpdate()
    {
        if (isActive && gameSyncTimer.isFixNetworkTime)
        {
            FlightAltitude();
            Move();
        }
    }

    void Move()
    {
        // Progress comes from elapsed synced time: 10 seconds after startTime at moveSpeed 5 gives
        // 50 units.
        passDistance = ((float)gameSyncTimer.totalPassTime - startTime) * moveSpeed;
        // Clamping holds the ship at the start if startTime lies ahead, and at the end after
        // arrival.
        passDistance = passDistance > startPosToEndPosDistance ? startPosToEndPosDistance : passDistance < 0 ? 0 : passDistance;
        this.transform.position = startPosition + passDistance * (endPosition - startPosition).normalized + Vector3.up * flightAltitude;
    }

    void FlightAltitude()
    {
        if(!isLanding)
        {
            // While flying, altitude moves 5 units per second toward 20 above
            // targetFlightAltitude.
            flightAltitude = flightAltitude < 20 + targetFlightAltitude ? flightAltitude + Time.fixedDeltaTime * 5 : flightAltitude > 20 + targetFlightAltitude ? flightAltitude - Time.fixedDeltaTime * 5 : 20 + targetFlightAltitude;
        }
        else
        {
            // While landing it descends at the same rate and stops at 0, which AirDrop needs
            // before the ship reaches endPosition.
            flightAltitude = flightAltitude > 0 ? flightAltitude - Time.fixedDeltaTime * 5 : 0;
        }
    }

    void PredictFlightAltitude()
    {
        // Casts down 200 units from 100 above a point 5 units ahead along the leg; the hit height
        // becomes the target.
        if(Physics.Raycast((endPosition - startPosition).normalized * 5 + transform.position + Vector3.up * 100, Vector3.down, out rayHit, 200, 4227073)) 
        {
            targetFlightAltitude = rayHit.point.y;
        }
        else
        {
            targetFlightAltitude = 0;
        }
    }

    void Landing()
    {
        // The broadcast and marker hiding happen only on the first frame of arrival, while
        // isLanding is still false.
        if(!isLanding)
        {
            broadcastSystem.AddNewBroadcastMessage(Localization.Get("Airship is putting supplies", true));
            HideEndPosSign();
        }
        isLanding = true;
    }

    void TakeOff()
    {
        isLanding = false;
    }

    void NewAirLine()
    {
        isActive = true;
        startPosition = endPosition;
        // A random point within 400 of centerPoint that lies in an airdrop zone.
        endPosition = FindAirDropPoint(centerPoint, 400);
        // Forces a new drop spot to be searched around the new end point.
        foundAirDropPoint = false;
        startPosToEndPosDistance = (endPosition - startPosition).magnitude;
        startTime = (float)gameSyncTimer.totalPassTime;
        // Example: a 400 unit leg at speed 5 takes 80 seconds, so endTime is startTime + 140,
        // leaving 60 seconds of drops.
        endTime = startTime + startPosToEndPosDistance / moveSpeed + 60;
        passDistance = 0;

        // Endpoints and start time are enough for others to compute the same position from their
        // own synced timer.
        photonView.RPC("RPCNewAirLine", PhotonTargets.Others, startPosition, endPosition, startTime);

        broadcastSystem.AddNewBroadcastMessage(Localization.Get("Airship is heading to the new airdrop position", true));
        ShowEndPosSign();
    }

    [PunRPC]
    void RPCNewAirLine(Vector3 _startPosition, Vector3 _endPosition, float _startTime)
    {
        // Receiving a leg ends this client's polling.
        this.CancelInvoke("Sync");

        isActive = true;

        startPosition = _startPosition;
        endPosition = _endPosition;
        startPosToEndPosDistance = (endPosition - startPosition).magnitude;
        startTime = _startTime;
        // passDistance is not reset here; Move recomputes it from time on the next fixed step.
        endTime = startTime + startPosToEndPosDistance / moveSpeed + 60;

        broadcastSystem.AddNewBroadcastMessage(Localization.Get("Airship is heading to the new airdrop position", true));
        ShowEndPosSign();
    }

    void ShowEndPosSign()
    {
        miniMap_Sign_AirshipTargetPosition.transform.position = endPosition;
        miniMap_Sign_AirshipTargetPosition.gameObject.SetActive(true);
    }

    void HideEndPosSign()
    {
        miniMap_Sign_AirshipTargetPosition.gameObject.SetActive(false);
    }

    void UpdateDottedLine()
    {
        lineFromPos = transform.position;
        // Both ends are flattened to height 110 so the line lies in one horizontal plane.
        lineFromPos.y = 110;
        lineToPos = gameCamera.transform.position;
        lineToPos.y = 110;
        // The camera end is pulled 15 units toward the ship.
        lineToPos += (lineFromPos - lineToPos).normalized * 15;
        lineRenderer.SetPosition(0, lineFromPos);
        lineRenderer.SetPosition(1, lineToPos);
    }

    void UpdateArrow_Airship()
    {
        tempDirection = (transform.position - gameCamera.transform.position).normalized;
        // Only the horizontal heading is kept; LookRotation accepts the non-unit vector left after
        // zeroing y.
        tempDirection.y = 0;
        arrow_Airship.SetPositionAndRotation(gameCamera.transform.position + Vector3.up, Quaternion.LookRotation(tempDirection, Vector3.up));
    }

    void CheckDistanceAndVisible()
    {
        if (arrow_Airship.gameObject.activeSelf)
        {
            // 1600 is 40 squared: the arrow hides once the camera is within 40 units.
            if ((transform.position - gameCamera.transform.position).sqrMagnitude <= 1600)
            {
                arrow_Airship.gameObject.SetActive(false);
            }
        }
        else
        {
            // A hidden arrow reappears only when GameCommonlyMethod.CheckVisible reports the ship
            // not visible.
            if (!GameCommonlyMethod.CheckVisible(transform))
            {
                arrow_Airship.gameObject.SetActive(true);
            }
        }
    }

    Vector3 FindAirDropPoint(Vector3 centerPoint, float radius)
    {
        bool isFound = false;

        // The loop leaves only by returning, so at least one zone must overlap the sampled area
        // around centerPoint.
        while (!isFound)
        {
            Vector3 ranPos = centerPoint + MyRandom.BetweenTwoSpheresRandomPoint2D(0, radius);
            for (int i = 0; i < airDropZones.Length; i++)
            {
                if (!IsOutRange(ranPos, airDropZones[i]))
                {
                    isFound = true;
                    // The leg ends at the matching zone's height; earlier zones in the array win
                    // where rectangles overlap.
                    ranPos.y = airDropZones[i].height;
                    return ranPos;
                }
            }
        }
        return Vector3.zero;
    }

    bool IsOutRange(Vector3 position, AirDropZone airDropZone)
    {
        // rangeX and rangeZ hold minimum in x and maximum in y; bounds are inclusive, so an edge
        // point counts as inside.
        if(position.x < airDropZone.rangeX.x || position.x > airDropZone.rangeX.y)
        {
            return true;
        }
        if (position.z < airDropZone.rangeZ.x || position.z > airDropZone.rangeZ.y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Drop spot found by FindCanAirDropPoint and whether it is still unused.
    /// </summary>
    bool foundAirDropPoint;
    Vector3 airDropPoint;
    void AirDrop()
    {
        if(isLanding)
        {
            // Only the master drops, and only within 0.1 units of endPosition including height, so
            // drops start after the descent reaches altitude 0.
            if((transform.position - endPosition).sqrMagnitude <= 0.01f && PhotonNetwork.isMasterClient)
            {
                if(foundAirDropPoint)
                {
                    // Random.Range(0, 100) yields 0 to 99: below 30 equipment (30%), 30 to 59
                    // medical (30%), 60 to 94 weapons (35%), 95 to 99 a car (5%).
                    int randomValue = Random.Range(0, 100);
                    if (randomValue < 30)
                    {
                        GameItem i = weaponsAndItemsDepot.GetRandomAirDropEquipmentVirtualItems(airDropPoint + Vector3.up * 0.5f, Quaternion.identity).GetComponent<GameItem>();
                        // The item is registered under the next id before the RPC, so clients
                        // create it with the same id.
                        i.id = createManager.itemsID;
                        createManager.LoginItem(i);
                        i.Initialized(gameCamera);

                        photonView.RPC("InstantiateItem_Clinet", PhotonTargets.Others, i.id, (int)i.gameItemName, i.transform.position);
                    }
                    else if (randomValue < 60)
                    {
                        GameItem i = weaponsAndItemsDepot.GetRandomMedicalVirtualItems(airDropPoint + Vector3.up * 0.5f, Quaternion.identity).GetComponent<GameItem>();
                        i.id = createManager.itemsID;
                        createManager.LoginItem(i);
                        i.Initialized(gameCamera);

                        photonView.RPC("InstantiateItem_Clinet", PhotonTargets.Others, i.id, (int)i.gameItemName, i.transform.position);
                    }
                    else if(randomValue < 95)
                    {
                        GameItem i = weaponsAndItemsDepot.GetRandomWeaponVirtualItems_BattlefieldMode(airDropPoint + Vector3.up * 0.5f, Quaternion.identity).GetComponent<GameItem>();
                        i.id = createManager.itemsID;
                        createManager.LoginItem(i);
                        i.Initialized(gameCamera);

                        photonView.RPC("InstantiateItem_Clinet", PhotonTargets.Others, i.id, (int)i.gameItemName, i.transform.position);
                    }
                    else
                    {
                        GameObject.FindWithTag("CreateManager").GetComponent<CreateManager>().InstantiateRandomCar_CaptureMode(airDropPoint + Vector3.up * 0.1f, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0)));
                    }

                    // Marking the spot used and searching again gives each drop a fresh point;
                    // with AirDrop polled each second, drops come at most once per second.
                    foundAirDropPoint = false;

                    if (!IsInvoking("FindCanAirDropPoint"))
                    {
                        this.InvokeRepeating("FindCanAirDropPoint", 0.1f, 0.1f);
                    }
                }
                else
                {
                    if (!IsInvoking("FindCanAirDropPoint"))
                    {
                        this.InvokeRepeating("FindCanAirDropPoint", 0.1f, 0.1f);
                    }
                }
            }
        }
    }

    void FindCanAirDropPoint()
    {
        // Tries a point 2.5 to 20 units from the end point, per the range passed to MyRandom.
        Vector3 point = endPosition + MyRandom.BetweenTwoSpheresRandomPoint2D(2.5f, 20);

        // A radius 4 sphere swept 10 units down from 10 above the point must hit nothing in the
        // mask; the point is then kept and the search stops.
        if(!Physics.SphereCast(new Ray(point + Vector3.up * 10, Vector3.down), 4f, 10, 8912896))
        {
            foundAirDropPoint = true;
            airDropPoint = point;
            this.CancelInvoke("FindCanAirDropPoint");
        }
    }

    [PunRPC]
    void InstantiateItem_Clinet(int gameItemId, int gameItemName, Vector3 instantiatePosition)
    {
        // Non-master side of a drop: builds the item with the master's id and item name at the
        // sent position.
        GameItem item = createManager.InstantiateItem(gameItemId, (GameItemName)gameItemName, instantiatePosition);
        item.Initialized(gameCamera);
    }
}
