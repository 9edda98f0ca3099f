using UnityEngine;

public class RandomCarsCreatePoint : MonoBehaviour
{
    public bool hasItem;

    private float lastInstantaiteTime;

    private bool wasInitialized;

    public int[] designatedCars;

    /// <summary>
    /// The photonViewID is assigned by the caller so every client gives the spawned car the same
    /// view. The spawn point is destroyed whether or not a car appears.
    /// </summary>
    public void InstantiateItem(int photonViewID, int percent)
    {
        wasInitialized = true;
        int num = Random.Range(0, 100);
        // percent is a 0 to 100 chance. Without designated cars the split is 40% type 2, 30% type
        // 18 and 30% type 24.
        if (num < percent)
        {
            if (designatedCars == null || designatedCars.Length == 0)
            {
                num = Random.Range(0, 100);
                if (num < 40)
                {
                    GameObject gameObject = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(2, base.transform.position, base.transform.rotation);
                    gameObject.GetPhotonView().viewID = photonViewID;
                    gameObject.GetComponent<Car>().Initialized(photonViewID);
                }
                else if (num < 70)
                {
                    GameObject gameObject2 = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(18, base.transform.position, base.transform.rotation);
                    gameObject2.GetPhotonView().viewID = photonViewID;
                    gameObject2.GetComponent<Car>().Initialized(photonViewID);
                }
                else
                {
                    GameObject gameObject3 = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(24, base.transform.position, base.transform.rotation);
                    gameObject3.GetPhotonView().viewID = photonViewID;
                    gameObject3.GetComponent<Car>().Initialized(photonViewID);
                }
            }
            else
            {
                int designationVehicleId = designatedCars[Random.Range(0, designatedCars.Length)];
                GameObject gameObject4 = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(designationVehicleId, base.transform.position, base.transform.rotation);
                gameObject4.GetPhotonView().viewID = photonViewID;
                gameObject4.GetComponent<Car>().Initialized(photonViewID);
            }
        }
        Object.Destroy(base.gameObject);
    }
}
