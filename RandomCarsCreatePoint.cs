/*
 * Rolls once whether to spawn a car at this point, gives it the supplied PhotonView id and
 * destroys the point whether or not a car was made.
 */
using UnityEngine;

public class RandomCarsCreatePoint : MonoBehaviour
{
    public bool hasItem;

    private float lastInstantaiteTime;

    private bool wasInitialized;

    public int[] designatedCars;

    public void InstantiateItem(int photonViewID, int percent)
    {
        wasInitialized = true;
        // Random.Range(0, 100) returns 0 to 99, so a percent of 30 gives a 30% spawn chance.
        int roll = Random.Range(0, 100);
        if (roll < percent)
        {
            // With no designated cars, a second roll picks car 2 for 0–39 (40%), car 18 for 40–69
            // (30%) and car 24 otherwise (30%).
            if (designatedCars == null || designatedCars.Length == 0)
            {
                roll = Random.Range(0, 100);
                if (roll < 40)
                {
                    GameObject car = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(2, base.transform.position, base.transform.rotation);
                    // The view id is set on the PhotonView and passed to Car.Initialized.
                    car.GetPhotonView().viewID = photonViewID;
                    car.GetComponent<Car>().Initialized(photonViewID);
                }
                else if (roll < 70)
                {
                    GameObject car = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(18, base.transform.position, base.transform.rotation);
                    car.GetPhotonView().viewID = photonViewID;
                    car.GetComponent<Car>().Initialized(photonViewID);
                }
                else
                {
                    GameObject car = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(24, base.transform.position, base.transform.rotation);
                    car.GetPhotonView().viewID = photonViewID;
                    car.GetComponent<Car>().Initialized(photonViewID);
                }
            }
            else
            {
                // Otherwise an id is drawn uniformly from designatedCars.
                int designationVehicleId = designatedCars[Random.Range(0, designatedCars.Length)];
                GameObject car = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(designationVehicleId, base.transform.position, base.transform.rotation);
                car.GetPhotonView().viewID = photonViewID;
                car.GetComponent<Car>().Initialized(photonViewID);
            }
        }
        Object.Destroy(base.gameObject);
    }
}
