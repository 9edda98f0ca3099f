/*
 * Spreads a burst of fire around where this networked object sits, copies the same fire onto other
 * clients, then removes itself. Spread first finds a start point up to 6 units above. It then
 * casts 25 downward rays through Ray, which sorts each hit into one of two stacks. Spread sends
 * the fire points to the other clients by RPC and then spawns them locally from the pool. The
 * rayHit field is shared, and every cast overwrites it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MolotovFire : Photon.PunBehaviour
{
    /// <summary>
    /// Scratch hit result reused by every raycast in Spread and Ray; read it only straight after
    /// the cast that filled it.
    /// </summary>
    private RaycastHit rayHit;
    private Stack<Vector3> fireInstantiatePoints1 = new Stack<Vector3>();
    private Stack<Vector3> fireExtinctionInstantiatePoints = new Stack<Vector3>();

    /// <summary>
    /// The attacker id and effect value are passed unchanged to every Fire spawned here and on
    /// other clients.
    /// </summary>
    public void Initialized(string _attackerID, int _attackEffect)
    {
        StartCoroutine(Spread(_attackerID, _attackEffect));
    }

    IEnumerator Spread(string _attackerID, int _attackEffect)
    {
        Vector3 startPosition = transform.position;

        // Looks up to 6 units on layers 0 and 22; on a hit, the start point sits 0.01 below that
        // surface rather than on it.
        if (Physics.Raycast(transform.position, Vector3.up*6, out rayHit, 6, (1 << 0) | (1 << 22)))
        {
            startPosition = rayHit.point - Vector3.up*0.01f;
        }else
        {
            startPosition = transform.position + Vector3.up*6f;
        }

        // Casts 25 rays of 16 units: one straight down, then eight compass directions at each of
        // three slopes (-0.75, -1 and -2 down per unit sideways), so on flat ground the steeper
        // rings land nearer the centre.
        Ray(startPosition, new Vector3(0, -1, 0), 16);
        Ray(startPosition, new Vector3(0, -0.75f, 1), 16);
        Ray(startPosition, new Vector3(1, -0.75f, 0), 16);
        Ray(startPosition, new Vector3(0, -0.75f, -1), 16);
        Ray(startPosition, new Vector3(-1, -0.75f, 0), 16);
        Ray(startPosition, new Vector3(1, -0.75f, 1), 16);
        Ray(startPosition, new Vector3(1, -0.75f, -1), 16);
        Ray(startPosition, new Vector3(-1, -0.75f, -1), 16);
        Ray(startPosition, new Vector3(-1, -0.75f, 1), 16);
        Ray(startPosition, new Vector3(0, -1, 1), 16);
        Ray(startPosition, new Vector3(1, -1, 0), 16);
        Ray(startPosition, new Vector3(0, -1, -1), 16);
        Ray(startPosition, new Vector3(-1, -1, 0), 16);
        Ray(startPosition, new Vector3(1, -1, 1), 16);
        Ray(startPosition, new Vector3(1, -1, -1), 16);
        Ray(startPosition, new Vector3(-1, -1, -1), 16);
        Ray(startPosition, new Vector3(-1, -1, 1), 16);
        Ray(startPosition, new Vector3(0, -2, 1), 16);
        Ray(startPosition, new Vector3(1, -2, 0), 16);
        Ray(startPosition, new Vector3(0, -2, -1), 16);
        Ray(startPosition, new Vector3(-1, -2, 0), 16);
        Ray(startPosition, new Vector3(1, -2, 1), 16);
        Ray(startPosition, new Vector3(1, -2, -1), 16);
        Ray(startPosition, new Vector3(-1, -2, -1), 16);
        Ray(startPosition, new Vector3(-1, -2, 1), 16);
        // The RPC must go out before the loop, because popping empties the stack that ToArray
        // reads.
        photonView.RPC("RPCSpread", PhotonTargets.Others, _attackerID, _attackEffect, fireInstantiatePoints1.ToArray());
        while (fireInstantiatePoints1.Count > 0) {
            GamePool.firePool.Spawn(fireInstantiatePoints1.Pop(), Quaternion.identity).GetComponent<Fire>().Active(_attackerID, _attackEffect);
        }

        // The fires exist from the start; this object lingers 9 seconds before the network
        // destroy.
        yield return new WaitForSeconds(9);

        PhotonNetwork.Destroy(gameObject);
    }

    /// <summary>
    /// Casts one ray on layers 0 and 22; hits on layer 22 go to the second stack and all other hits
    /// become fire points, while a miss adds nothing.
    /// </summary>
    void Ray(Vector3 startPosition, Vector3 direction, float rayDistance)
    {
        if (Physics.Raycast(startPosition, direction, out rayHit, rayDistance, (1 << 0) | (1 << 22)))
        {
            if (rayHit.collider.gameObject.layer != 22)
            {
                this.fireInstantiatePoints1.Push(rayHit.point);
            }
            else
            {
                this.fireExtinctionInstantiatePoints.Push(rayHit.point);
            }
        }
    }

    /// <summary>
    /// Runs on other clients with the sender's points, so they place fire at the same spots without
    /// repeating the raycasts.
    /// </summary>
    [PunRPC]
    void RPCSpread(string _attackerID, int _attackEffect, Vector3[] fireV1s)
    {
        for (int i = 0; i < fireV1s.Length; i++)
        {
            GamePool.firePool.Spawn(fireV1s[i], Quaternion.identity).GetComponent<Fire>().Active(_attackerID, _attackEffect);
        }
    }
}
