/*
 * Keeps a registry of live cars and spawns cars by car number. Cars register through CarLogin and
 * receive sequential ids, and instantiation is either local or through Photon by prefab name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class CarsManager : MonoBehaviour
{
    int idNum;
    Car myCar;
    public CarInfo[] carInfo;
    List<Car> cars = new List<Car>();
    public int CarLogin(Car car, bool isMine)
    {
        cars.Add(car);
        if (isMine)
        {
            // The last car registered as mine becomes myCar.
            myCar = car;
        }
        // Post-increment, so the first car gets 0; ids are not reused after CarLogout.
        return  idNum++;
    }

    public void CarLogout(Car car)
    {
        cars.Remove(car);
    }

    public Car GetMyCar()
    {
        return myCar;
    }

    public GameObject InstantiateCar(int carNum,Vector3 position, Quaternion rotation)
    {
        GameObject car;
        car = Instantiate(SelectCar(carNum).gameObject, position, rotation);
        return car;
    }
    public GameObject InstantiateCar_CaptureMode(int carNum, Vector3 position, Quaternion rotation)
    {
        GameObject car;
        // Photon instantiates by prefab name, so the CarInfo object's name must match a prefab it
        // can load; an unknown carNum gives an empty name.
        car = PhotonNetwork.Instantiate(SelectCar_CaptureMode(carNum),position, rotation, 0);
        return car;
    }
    public GameObject InstantiateRandomCar_CaptureMode( Vector3 position, Quaternion rotation)
    {
        GameObject car;
        // The integer Random.Range excludes its maximum, so any index from 0 to Length - 1 can be
        // chosen.
        car = PhotonNetwork.Instantiate(carInfo[UnityEngine.Random.Range(0, carInfo.Length)].gameObject.name, position, rotation, 0);
        return car;
    }
    CarInfo SelectCar(int carNum)
    {
        for(int i=0;i < carInfo.Length; i++)
        {
            if(carInfo[i].carNum == carNum)
            {
                return carInfo[i];
            }
        }
        // Callers get null for an unknown car number.
        return null;
    }
    string SelectCar_CaptureMode(int carNum)
    {
        for (int i = 0; i < carInfo.Length; i++)
        {
            if (carInfo[i].carNum == carNum)
            {
                return carInfo[i].gameObject.name;
            }
        }
        return string.Empty;
    }
}
