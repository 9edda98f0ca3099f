/*
 * Gathers player reports that a networked object is behaving abnormally and acts on them on the
 * master client. Any client calls ReportAbnormalToMasterClient, which sends an RPC to the master.
 * The master keeps one record per PhotonView ID with the distinct IDs of the players who reported
 * it. Once more than two distinct players have reported a live object, the record is marked
 * disposed and the object is handled by its type; later reports on it are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct AnomalyInfo
{
    public int pvID;
    public List<int> anomalyInformerIDs;
    public int type;
    public bool beDisposed;

    /// <summary>
    /// Starts a record with its first reporter; AddAnomalyInfo ignores any ID already listed.
    /// </summary>
    public AnomalyInfo(int _pvID, int _anomalyInformerID, int _type)
    {
        beDisposed = false;

        pvID = _pvID;
        type = _type;
        anomalyInformerIDs = new List<int>();
        anomalyInformerIDs.Add(_anomalyInformerID);
    }

    public void AddAnomalyInfo(int anomalyInformerID)
    {
        for (int i = 0; i < anomalyInformerIDs.Count; ++i)
        {
            if (anomalyInformerIDs[i] == anomalyInformerID)
            {
                return;
            }
        }
        anomalyInformerIDs.Add(anomalyInformerID);
    }

    public void BeDisposed()
    {
        beDisposed = true;
    }
}

public class GameAnomalyStatisticsSystem : Photon.PunBehaviour
{
    private List<AnomalyInfo> anomalyInfoList = new List<AnomalyInfo>();

    public void ReportAbnormalToMasterClient(int pvID, int type)
    {
        photonView.RPC("ReportAbnormal", PhotonTargets.MasterClient, pvID, type);
    }

    [PunRPC]
    private void ReportAbnormal(int pvID, int type, PhotonMessageInfo info)
    {
        bool anomalyInfoExisted = false;

        for (int i = 0; i < anomalyInfoList.Count; ++i)
        {
            if (anomalyInfoList[i].pvID == pvID)
            {
                anomalyInfoExisted = true;

                if (!anomalyInfoList[i].beDisposed)
                {
                    // The indexer returns a copy of the struct, but the copy shares the same
                    // informer List, so the added ID persists. The disposed flag, a plain field,
                    // has to be set on a copy and written back.
                    anomalyInfoList[i].AddAnomalyInfo(info.sender.ID);

                    // Needs three distinct reporters: reports from players 4, 7, 4 and 9 give
                    // counts 1, 2, 2 and 3, so only the fourth report acts.
                    if (anomalyInfoList[i].anomalyInformerIDs.Count > 2)
                    {
                        PhotonView _pv = PhotonView.Find(anomalyInfoList[i].pvID);
                        AnomalyInfo _info = anomalyInfoList[i];
                        switch (anomalyInfoList[i].type)
                        {
                            case 0://Human
                                Human _human = _pv != null ? _pv.GetComponent<Human>() : null;
                                if (_human != null && !_human.dead)
                                {
                                    _info.BeDisposed();
                                    anomalyInfoList[i] = _info;
                                    _human.gameManager.photonView.RPC("Cheat", _human.photonView.owner, 18);
                                    StartCoroutine(CloseConnection(_human.photonView.owner));
                                    return;
                                }
                                // If the object is gone, dead or already destroyed, the record
                                // stays undisposed and a later report checks it again.
                                break;
                            case 1://Car
                                Car _car = _pv != null ? _pv.GetComponent<Car>() : null;
                                if (_car != null && !_car.beDestroy)
                                {
                                    _info.BeDisposed();
                                    anomalyInfoList[i] = _info;
                                    _car.DestroyCar("-1");
                                    return;
                                }
                                break;
                        }

                    }
                }
            }
        }
        if (!anomalyInfoExisted)
        {
            anomalyInfoList.Add(new AnomalyInfo(pvID, info.sender.ID, type));
        }
    }

    System.Collections.IEnumerator CloseConnection(PhotonPlayer pp)
    {
        yield return new WaitForSeconds(3.0f);
        PhotonNetwork.CloseConnection(pp);
    }
}
