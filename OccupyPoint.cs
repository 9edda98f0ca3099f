/*
 * A networked capture point. Every 0.1 s, starting 5 s after Start, each client checks whether its
 * own player is alive and inside the radius, and if so reports the player's army group to the
 * master client at most once per 0.5 s. The master gathers reports over a 0.6 s window. One group
 * makes that group's value climb, and several groups pause the point. If no report arrives for 0.7
 * s, values decay, or refill toward the current owner. Update moves the blue and red values
 * between 0 and 10 on every client, and the master broadcasts owner and values whenever a pause
 * begins. Non-master clients poll the master every 2 s until they get a snapshot, then follow its
 * RPCs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class OccupyPoint : Photon.PunBehaviour
{

    /// <summary>
    /// Local player, found lazily through the GameCamera in CheckDistance; it stays null until that
    /// player exists, so no report is sent before then.
    /// </summary>
    Human myHuman;


    /// <summary>
    /// Capture radius, compared squared against sqrMagnitude, so no square root is taken.
    /// </summary>
    [SerializeField]
    private float radius;

    //占领该点的军团ID
    private string occupyingArmyGroupID;
    //蓝军占领值
    private float blueOccupyValue;

    //红军占领值
    private float redOccupyValue;

    /// <summary>
    /// Decides what Update does to the values each frame; the master sets it from reports, other
    /// clients from RPCs.
    /// </summary>
    private OccupyState occupyState = OccupyState.Pause;


    /// <summary>
    /// Owner codes travel over RPCs as ints, and the switches in NoPeopleOccupy and RPCPause match
    /// these constants.
    /// </summary>
    private const int owner_None = 0;
    private const int owner_Blue = 1;
    private const int owner_Red = 2;

    //被谁占领的owner
    public int owner = owner_None;


    /// <summary>
    /// Time of the last accepted entry, used to throttle reports in CheckDistance.
    /// </summary>
    private float lastEnterTime = 0;
    private float lastEnterTime2 = 0;

    /// <summary>
    /// Master-side buffer of distinct army group IDs reported in the current GoUp window; GoUp
    /// clears it.
    /// </summary>
    List<string> tempOccupyingArmyGroupIDList = new List<string>();


    /// <summary>
    /// Spawn transforms handed out by GetBornPoint according to the local player's group.
    /// </summary>
    [SerializeField]
    private Transform armyGroup_Blue_BornPoint;
    [SerializeField]
    private Transform armyGroup_Red_BornPoint;




    /// <summary>
    /// Debug readout that Update rewrites every frame.
    /// </summary>
    [SerializeField]
    private UILabel test_UILabel;



    void Start()
    {

        // The master holds the authoritative values, so only the other clients need to fetch them.
        if (!PhotonNetwork.isMasterClient)
        {
            // Repeats from time 0 every 2 s until GetOccupyPointDataFinished cancels it.
            InvokeRepeating("GetOccupyPointData", 0, 2);
        }

        // Detection starts 5 s after Start and then runs every 0.1 s.
        InvokeRepeating("CheckDistance", 5, 0.1f);

    }

    void GetOccupyPointData()
    {
        this.photonView.RPC("GetOccupyPointDataFromMaster", PhotonTargets.MasterClient);
    }

    [PunRPC]
    void GetOccupyPointDataFromMaster(PhotonMessageInfo info)
    {
        // Replies only to the requesting client, with owner and both values.
        photonView.RPC("GetOccupyPointDataFinished", info.sender, owner, blueOccupyValue, redOccupyValue);
    }

    [PunRPC]
    void GetOccupyPointDataFinished(int _owner, float _blueOccupyValue, float _redOccupyValue)
    {
        owner = _owner;
        blueOccupyValue = _blueOccupyValue;
        redOccupyValue = _redOccupyValue;

        // The first reply ends the polling; after that, state arrives through RPCGoUp, RPCGoDown
        // and RPCPause.
        CancelInvoke("GetOccupyPointData");

    }

    void CheckDistance()
    {

        if (myHuman == null)
        {
            // Looks the player up again on every tick until it is found, returning early while
            // there is none.
            Transform player = GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>().player;

            if (player != null)
            {
                myHuman = player.GetComponent<Human>();
            }
            else
            {
                return;
            }

        }

        if (myHuman.dead) return;


        // Throttle on top of the 0.1 s tick. An entry accepted at 3.0 s blocks ticks at 3.1
        // through 3.4, so the next report can go out at about 3.5 s.
        if (Time.time - lastEnterTime < 0.5f) return;

        //detect distance
        if ((transform.position - myHuman.transform.position).sqrMagnitude <= radius * radius)
        {
            // The timestamp changes only on entry, so ticks outside the radius do not reset the
            // throttle.
            lastEnterTime = Time.time;

            Occupying();
        }

    }


    void Occupying()
    {


        // The master handles its own report directly instead of sending an RPC to itself.
        if (PhotonNetwork.isMasterClient)
        {
            OccupyingToMasterClient(myHuman.armyGroupID);
        }
        else
        {
            photonView.RPC("OccupyingToMasterClient", PhotonTargets.MasterClient, myHuman.armyGroupID);
        }

        //for myself
        if (PlayerInformation.MyArmyGroupID == "Blue" && blueOccupyValue != 10)
        {
            PlayerInformation.Honor += 1;

        }
        else if (PlayerInformation.MyArmyGroupID == "Red" && redOccupyValue != 10)
        {
            PlayerInformation.Honor += 1;
        }
    }

    [PunRPC]
    void OccupyingToMasterClient(string armyGroupID)
    {


        Debug.Log("OccupyingToMasterClient");

        bool isExist = false;
        // Keeps each group in the list once, so Count means "one group present" or "contested".
        for (int i = 0; i < tempOccupyingArmyGroupIDList.Count; i++)
        {
            if (armyGroupID == tempOccupyingArmyGroupIDList[i])
            {
                isExist = true;
                break;
            }
        }


        if (!isExist)
        {
            tempOccupyingArmyGroupIDList.Add(armyGroupID);
        }

        // A fresh report cancels the pending no-one-here action, so the value does not decay while
        // someone is inside.
        CancelInvoke("NoPeopleOccupy");

        // The first report opens a 0.6 s window, longer than the 0.5 s report interval. Later
        // reports join the list without restarting the timer.
        if (!IsInvoking("GoUp"))
        {
            Invoke("GoUp", 0.6f);
        }
    }

    /// <summary>
    /// 
    /// 防止在一个inteval内收集到两种不同军团的OccupyingToMasterClient
    /// 
    /// </summary>
    void GoUp()
    {

        // Only the master evaluates a window.
        if (PhotonNetwork.isMasterClient)
        {

            Debug.Log("GoUp");

            // A single group makes its value rise. The guard skips a group that is already
            // climbing or already full, so repeated windows do not resend the same RPC.
            if (tempOccupyingArmyGroupIDList.Count == 1)
            {

                switch (tempOccupyingArmyGroupIDList[0])
                {
                    case "Blue":

                        if (occupyState != OccupyState.BlueGoUp && blueOccupyValue != 10)
                        {
                            occupyState = OccupyState.BlueGoUp;
                            // Sends the current snapshot with the state change, so clients resync
                            // their values before they animate.
                            photonView.RPC("RPCGoUp", PhotonTargets.Others, "Blue", owner, blueOccupyValue, redOccupyValue);
                        }
                        break;
                    case "Red":

                        if (occupyState != OccupyState.RedGoUp && redOccupyValue != 10)
                        {
                            occupyState = OccupyState.RedGoUp;
                            photonView.RPC("RPCGoUp", PhotonTargets.Others, "Red", owner, blueOccupyValue, redOccupyValue);
                        }
                        break;

                }

            }
            else if (tempOccupyingArmyGroupIDList.Count > 1)
            {


                // Several groups in one window freeze both values where they are.
                occupyState = OccupyState.Pause;
                photonView.RPC("RPCPause", PhotonTargets.Others, owner, blueOccupyValue, redOccupyValue);

            }

            // Empties the buffer so the next window starts fresh.
            tempOccupyingArmyGroupIDList.Clear();


            //如果在occupying cooltime之前有人走进这个点，这个invoke取消-----------
            CancelInvoke("NoPeopleOccupy");


            //预置OccupyCooltime内无人占领发生时执行的动作
            Invoke("NoPeopleOccupy", 0.7f);
            //---------------------------------------------------------------

        }
    }

    [PunRPC]
    void RPCGoUp(string _armyGroupID, int _owner, float _blueOccupyValue, float _redOccupyValue)
    {

        Debug.Log("RPCGoUp");

        // An unknown ID leaves the state unchanged, but the values are still copied below.
        switch (_armyGroupID)
        {
            case "Blue":
                occupyState = OccupyState.BlueGoUp;
                break;

            case "Red":
                occupyState = OccupyState.RedGoUp;
                break;

        }

        // Overwrites local values with the master's, correcting drift from each client's own frame
        // times.
        owner = _owner;
        blueOccupyValue = _blueOccupyValue;
        redOccupyValue = _redOccupyValue;


    }

    [PunRPC]
    void RPCGoDown(string _armyGroupID, int _owner, float _blueOccupyValue, float _redOccupyValue)
    {
        Debug.Log("RPCGoDown");

        switch (_armyGroupID)
        {
            case "Blue":
                occupyState = OccupyState.BlueGoDown;
                break;

            case "Red":
                occupyState = OccupyState.RedGoDown;
                break;

        }

        owner = _owner;
        blueOccupyValue = _blueOccupyValue;
        redOccupyValue = _redOccupyValue;

    }

    /// <summary>
    /// Runs when 0.7 s pass after a GoUp with no new report. An unowned point loses partial
    /// progress, blue before red. An owned point refills its owner's value: if Blue owns the point
    /// at 6, it climbs back to 10.
    /// </summary>
    void NoPeopleOccupy()
    {

        if (PhotonNetwork.isMasterClient)
        {
            Debug.Log("NoPeopleOccupy");

            switch (owner)
            {
                case owner_None:
                    if (blueOccupyValue > 0)
                    {
                        occupyState = OccupyState.BlueGoDown;
                        photonView.RPC("RPCGoDown", PhotonTargets.Others, "Blue", owner, blueOccupyValue, redOccupyValue);
                    }
                    else if (redOccupyValue > 0)
                    {
                        occupyState = OccupyState.RedGoDown;
                        photonView.RPC("RPCGoDown", PhotonTargets.Others, "Red", owner, blueOccupyValue, redOccupyValue);
                    }
                    break;
                case owner_Red:
                    if (redOccupyValue < 10)
                    {
                        occupyState = OccupyState.RedGoUp;
                        photonView.RPC("RPCGoUp", PhotonTargets.Others, "Red", owner, blueOccupyValue, redOccupyValue);
                    }

                    break;
                case owner_Blue:
                    if (blueOccupyValue < 10)
                    {
                        occupyState = OccupyState.BlueGoUp;
                        photonView.RPC("RPCGoUp", PhotonTargets.Others, "Blue", owner, blueOccupyValue, redOccupyValue);
                    }

                    break;
            }
        }
    }

    [PunRPC]
    void RPCPause(int _owner, float _blueOccupyValue, float _redOccupyValue)
    {
        Debug.Log("RPCPause");

        occupyState = OccupyState.Pause;


        // Fifty honor goes only when the owner changes from what this client last knew, to the
        // local player's group, while the player stands inside the radius. The master never
        // receives this RPC (it is sent to Others), so it awards itself in Update.
        if (owner != _owner && myHuman != null)
        {
            switch (_owner)
            {
                case owner_Blue:

                    if (PlayerInformation.MyArmyGroupID == "Blue")
                    {
                        if ((transform.position - myHuman.transform.position).sqrMagnitude <= radius * radius)
                        {
                            PlayerInformation.Honor += 50;

                        }
                    }

                    break;
                case owner_Red:

                    if (PlayerInformation.MyArmyGroupID == "Red")
                    {
                        if ((transform.position - myHuman.transform.position).sqrMagnitude <= radius * radius)
                        {
                            PlayerInformation.Honor += 50;
                        }
                    }

                    break;
            }
        }

        owner = _owner;
        blueOccupyValue = _blueOccupyValue;
        redOccupyValue = _redOccupyValue;
    }

    void Update()
    {
        // Runs on every client with the shared state. The values advance by frame time, but only
        // the master sets the owner when a climb completes.
        switch (occupyState)
        {
            #region BlueGoUp
            case OccupyState.BlueGoUp:

                // A climb first drains the rival's value. When that reaches 0, the owner clears
                // and the state stays the same, so filling starts on the next frame.
                if (redOccupyValue > 0)
                {
                    redOccupyValue -= Time.deltaTime;
                    if (redOccupyValue <= 0)
                    {
                        redOccupyValue = 0;

                        owner = owner_None;
                    }
                }
                else
                {

                    blueOccupyValue += Time.deltaTime;
                    if (blueOccupyValue >= 10)
                    {
                        blueOccupyValue = 10;

                        // Every client stops at 10. Only the master assigns the owner and
                        // broadcasts it; the others learn the owner from RPCPause.
                        occupyState = OccupyState.Pause;

                        if (PhotonNetwork.isMasterClient)
                        {
                            owner = owner_Blue;
                            photonView.RPC("RPCPause", PhotonTargets.Others, owner, blueOccupyValue, redOccupyValue);

                            //for myself
                            if (PlayerInformation.MyArmyGroupID == "Blue")
                            {
                                // The master rewards its own player here, because its RPCPause
                                // goes only to others.
                                if ((transform.position - myHuman.transform.position).sqrMagnitude <= radius * radius)
                                {
                                    PlayerInformation.Honor += 50;

                                }
                            }
                        }

                    }
                }
                break;
            #endregion

            #region BlueGoDown
            case OccupyState.BlueGoDown:

                // Decaying to zero removes ownership and ends the decay with a broadcast pause.
                blueOccupyValue -= Time.deltaTime;
                if (blueOccupyValue <= 0)
                {
                    blueOccupyValue = 0;

                    owner = owner_None;
                    occupyState = OccupyState.Pause;
                    if (PhotonNetwork.isMasterClient)
                    {
                        photonView.RPC("RPCPause", PhotonTargets.Others, owner, blueOccupyValue, redOccupyValue);
                    }
                }

                break;
            #endregion

            #region RedGoUp
            case OccupyState.RedGoUp:

                // Mirror of BlueGoUp with the colours swapped.
                if (blueOccupyValue > 0)
                {
                    blueOccupyValue -= Time.deltaTime;
                    if (blueOccupyValue <= 0)
                    {
                        blueOccupyValue = 0;
                        owner = owner_None;
                    }
                }
                else
                {

                    redOccupyValue += Time.deltaTime;
                    if (redOccupyValue >= 10)
                    {
                        redOccupyValue = 10;

                        occupyState = OccupyState.Pause;

                        if (PhotonNetwork.isMasterClient)
                        {
                            owner = owner_Red;
                            photonView.RPC("RPCPause", PhotonTargets.Others, owner, blueOccupyValue, redOccupyValue);


                            //for myself
                            if (PlayerInformation.MyArmyGroupID == "Red")
                            {
                                if ((transform.position - myHuman.transform.position).sqrMagnitude <= radius * radius)
                                {
                                    PlayerInformation.Honor += 50;

                                }
                            }
                        }
                    }
                }
                break;
            #endregion

            #region RedGoDown
            case OccupyState.RedGoDown:

                // Mirror of BlueGoDown for red.
                redOccupyValue -= Time.deltaTime;
                if (redOccupyValue <= 0)
                {
                    redOccupyValue = 0;

                    owner = owner_None;
                    occupyState = OccupyState.Pause;

                    if (PhotonNetwork.isMasterClient)
                    {
                        photonView.RPC("RPCPause", PhotonTargets.Others, owner, blueOccupyValue, redOccupyValue);
                    }
                }

                break;
                #endregion


        }

        // Shows both values, the state and the owner code on the debug label.
        test_UILabel.text = "蓝色占领值：" + blueOccupyValue
            + "\n" + "红色占领值：" + redOccupyValue
            + "\n" + "占领点状态：" + occupyState
            + "\n" + "拥有军团：" + owner;

    }



    /// <summary>
    /// Spawn point for the local player's group; any group ID other than "Blue" or "Red" gets null.
    /// </summary>
    public Transform GetBornPoint()
    {

        if (PlayerInformation.MyArmyGroupID == "Blue")
        {
            return armyGroup_Blue_BornPoint;

        }
        else if (PlayerInformation.MyArmyGroupID == "Red")
        {
            return armyGroup_Red_BornPoint;
        }

        return null;
    }


}
