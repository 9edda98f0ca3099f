/*
 * Keeps a driverless car's Rigidbody kinematic until something hits it hard enough. The car then
 * becomes dynamic, network ownership passes to the hitter's owner, and a once-a-second poll runs
 * until the car stops. At that point it turns kinematic again and syncs its pose to all clients.
 * Awake registers the component with GameManager. For the driver methods, a local driver gets
 * physics and a remote driver's car stays kinematic.
 */
using UnityEngine;

public class CarRigidbodyIsKinematicControl : Photon.PunBehaviour
{
    [SerializeField]
    NetworkCar networkCar;
    [HideInInspector]
    public Rigidbody myRig;
    public Car car;
    [SerializeField]
    float relativeVelocity = 2f;//撞到車子Rig速度差
    private void Awake()
    {
        car = GetComponent<Car>();
        myRig = GetComponent<Rigidbody>();
        GameObject.FindWithTag("GameManager").GetComponent<GameManager>().LoginCar(this);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!car.hasDriver && myRig.isKinematic)
        {
            if (collision.relativeVelocity.magnitude > relativeVelocity)
            {
                PhotonView tempPhotonView = (collision.collider.attachedRigidbody).GetComponent<PhotonView>();
                if (tempPhotonView != null)
                {
                    if (tempPhotonView.owner != photonView.owner)
                    {
                        // Ownership goes to the owner of the hitting body, so the same client owns
                        // both cars.
                        photonView.TransferOwnership(tempPhotonView.owner);
                    }
                }
                myRig.isKinematic = false;
                // The check keeps a second repeating poll from stacking on the first.
                if (!IsInvoking("CheckVelocity"))
                {
                    InvokeRepeating("CheckVelocity", 1, 1);
                }
            }
        }
    }

    public void DriverGetOn()//剛剛取得司機權的時候
    {
        myRig.isKinematic = false;
        CancelInvoke("CheckVelocity");
    }

    public void DriverGetOn_NoMine()//剛剛取得司機權的時候
    {
        myRig.isKinematic = true;
        CancelInvoke("CheckVelocity");
    }

    public void DriverGetOff()//檢查速度看要不要開啟Rig控制
    {
        if (!IsInvoking("CheckVelocity"))
        {
            InvokeRepeating("CheckVelocity", 1, 1);
        }
    }

    public void ReopenCheckVelocity()//當引擎爆掉的
    {
        if (!IsInvoking("CheckVelocity"))
        {
            InvokeRepeating("CheckVelocity", 1, 1);
        }
    }
    void CheckVelocity()
    {
        if (!car.hasDriver && !car.IsMoving())
        {
            CancelInvoke("CheckVelocity");
            myRig.isKinematic = true;
            networkCar.photonView.RPC("Sync", PhotonTargets.All, transform.position, transform.rotation,Vector3.zero);//跟大家同步位置角度
        }
    }
}
