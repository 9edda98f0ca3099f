/*
 * On Start, spawns car carNum at this transform through the assigned CreateManager.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class CreateTutorialCar : MonoBehaviour
{
	public CreateManager createManager;
	public int carNum = 0;

	private void Start()
	{
		Car car = createManager.InstantiateCar(carNum, transform.position, transform.rotation);
	}
}
