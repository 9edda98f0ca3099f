/*
 * Spawns a match's random items and cars from placed spawn points and keeps a registry of live
 * items keyed by integer id. Initialized starts a coroutine that seeds UnityEngine.Random from the
 * room name, then creates items and then cars. Spawn points are picked by the starting player
 * count and, when poisonGas is set, by the gas circle of a later step. Every item created or
 * registered here takes its id from itemsID, and cars made by the non-capture methods take view
 * ids from carsViewID.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class CreateManager : MonoBehaviour
{
	/// <summary>
	/// Item sets: set 1 serves games of 20 or more players and the no-gas case, set 2 games of 10
	/// to 19, and set 3 smaller games, with the last two filtered by the gas circle.
	/// </summary>
	public RandomItemsCreatePoint[] randomItemsCreatePoints_1;
	public RandomItemsCreatePoint[] randomItemsCreatePoints_2;
	public RandomItemsCreatePoint[] randomItemsCreatePoints_3;

	public RandomCarsCreatePoint[] randomCarsCreatePoints_1;
	public RandomCarsCreatePoint[] randomCarsCreatePoints_2;
	public RandomCarsCreatePoint[] randomCarsCreatePoints_3;

	[SerializeField]
	private PoisonGas poisonGas;

	/// <summary>
	/// Next item id; each registration uses it and adds one, so ids run 0, 1, 2 until the id-taking
	/// InstantiateItem overload resets it.
	/// </summary>
	public int itemsID = 0;
	private GameCamera gameCamera;

	[SerializeField]
	private GameObject test;
	/// <summary>
	/// Next car view id, starting at 10000 and rising by one for each car given an id here.
	/// </summary>
	private int carsViewID = 10000;

	private List<GameItem> gameItemList = new List<GameItem>();

	public void Initialized()
	{
		gameCamera = GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>();
		StartCoroutine(WaitForRandomSeedInitialized());
	}

	private IEnumerator WaitForRandomSeedInitialized()
	{
		GameManager.wasInitializedRandomSeed = true;
		// The seed is the second '/'-separated part of the room name, so a room named "abc/12345"
		// gives 12345; a name with no '/' or with non-numeric text there throws. Clients in the
		// same room start their Random draws from the same state.
		GameManager.gameRandomSeed = int.Parse(PhotonNetwork.room.Name.Split('/')[1]);
		Random.InitState(GameManager.gameRandomSeed);
		InstantiateAllItems();
		InstantiateAllCars();
		yield return null;
	}

	private void InstantiateAllItems()
	{
		// Without a poison gas object every set 1 point spawns, as in the 20+ branches.
		if(poisonGas)
		{
			if(PlayerInformation.StartGamePlayersCount >= 40)
			{
				for(int i = 0; i < randomItemsCreatePoints_1.Length; i ++)
				{
					gameItemList.Add(randomItemsCreatePoints_1[i].InstantiateItem(gameCamera));
					gameItemList[gameItemList.Count - 1].id = itemsID ++;
				}
			}
			else if(PlayerInformation.StartGamePlayersCount >= 20)
			{
				for(int i = 0; i < randomItemsCreatePoints_1.Length; i ++)
				{
					gameItemList.Add(randomItemsCreatePoints_1[i].InstantiateItem(gameCamera));
					gameItemList[gameItemList.Count - 1].id = itemsID ++;
				}
			}
			else if(PlayerInformation.StartGamePlayersCount >= 10)
			{
				Vector3 position = poisonGas.targetPositionOfStep[1];
				// The point's height is dropped before measuring to the step 1 gas target, and it
				// spawns only if that distance is under 100 times the step's size. Example:
				// sizeOfStep[1] = 2 gives sqrRadius 40000; a point 150 away (22500) spawns, one
				// 250 away (62500) does not.
				float sqrRadius = 100 * poisonGas.sizeOfStep[1] * 100 * poisonGas.sizeOfStep[1];
				for(int i = 0; i < randomItemsCreatePoints_2.Length; i ++)
				{
					if((new Vector3(randomItemsCreatePoints_2[i].transform.position.x, 0, randomItemsCreatePoints_2[i].transform.position.z) - position).sqrMagnitude < sqrRadius)
					{
						gameItemList.Add(randomItemsCreatePoints_2[i].InstantiateItem(gameCamera));
						gameItemList[gameItemList.Count - 1].id = itemsID ++;
					}
				}
			}
			else
			{
				Vector3 position = poisonGas.targetPositionOfStep[2];
				float sqrRadius = 100 * poisonGas.sizeOfStep[2] * 100 * poisonGas.sizeOfStep[2];
				for(int i = 0; i < randomItemsCreatePoints_3.Length; i ++)
				{
					if((new Vector3(randomItemsCreatePoints_3[i].transform.position.x, 0, randomItemsCreatePoints_3[i].transform.position.z) - position).sqrMagnitude < sqrRadius)
					{
						gameItemList.Add(randomItemsCreatePoints_3[i].InstantiateItem(gameCamera));
						gameItemList[gameItemList.Count - 1].id = itemsID ++;
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < randomItemsCreatePoints_1.Length; i ++)
			{
				gameItemList.Add(randomItemsCreatePoints_1[i].InstantiateItem(gameCamera));
				gameItemList[gameItemList.Count - 1].id = itemsID ++;
			}
		}
	}

	private void InstantiateAllCars()
	{
		// Same player-count ladder as items, but every branch reads car set 1. The second argument
		// is 70 for 20+ players or no gas, 80 for 10 to 19 and 90 below 10, and carsViewID
		// advances only for cars actually created.
		if(poisonGas)
		{
			if(PlayerInformation.StartGamePlayersCount >= 40)
			{
				for(int i = 0; i < randomCarsCreatePoints_1.Length; i ++)
				{
					randomCarsCreatePoints_1[i].InstantiateItem(carsViewID ++, 70);
				}
			}
			else if(PlayerInformation.StartGamePlayersCount >= 20)
			{
				for(int i = 0; i < randomCarsCreatePoints_1.Length; i ++)
				{
					randomCarsCreatePoints_1[i].InstantiateItem(carsViewID ++, 70);
				}
			}
			else if(PlayerInformation.StartGamePlayersCount >= 10)
			{
				Vector3 position = poisonGas.targetPositionOfStep[1];
				float sqrRadius = 100 * poisonGas.sizeOfStep[1] * 100 * poisonGas.sizeOfStep[1];
				for(int i = 0; i < randomCarsCreatePoints_1.Length; i ++)
				{
					if((new Vector3(randomCarsCreatePoints_1[i].transform.position.x, 0, randomCarsCreatePoints_1[i].transform.position.z) - position).sqrMagnitude < sqrRadius)
					{
						randomCarsCreatePoints_1[i].InstantiateItem(carsViewID ++, 80);
					}
				}
			}
			else
			{
				Vector3 position = poisonGas.targetPositionOfStep[2];
				float sqrRadius = 100 * poisonGas.sizeOfStep[2] * 100 * poisonGas.sizeOfStep[2];
				for(int i = 0; i < randomCarsCreatePoints_1.Length; i ++)
				{
					if((new Vector3(randomCarsCreatePoints_1[i].transform.position.x, 0, randomCarsCreatePoints_1[i].transform.position.z) - position).sqrMagnitude < sqrRadius)
					{
						randomCarsCreatePoints_1[i].InstantiateItem(carsViewID ++, 90);
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < randomCarsCreatePoints_1.Length; i ++)
			{
				randomCarsCreatePoints_1[i].InstantiateItem(carsViewID ++, 70);
			}
		}
	}

	public GameItem InstantiateItem(GameItemName gameItemName, Vector3 position)
	{
		gameItemList.Add(GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>().GetVirtualItems(gameItemName, position, Quaternion.identity).GetComponent<GameItem>());
		gameItemList[gameItemList.Count - 1].id = itemsID ++;
		return gameItemList[gameItemList.Count - 1];
	}

	public GameItem InstantiateItem(int gameItemId, GameItemName gameItemName, Vector3 position)
	{
		// Adopts an id given by the caller and moves itemsID just past it, so the next auto id
		// from the other overload follows it.
		itemsID = gameItemId;
		gameItemList.Add(GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>().GetVirtualItems(gameItemName, position, Quaternion.identity).GetComponent<GameItem>());
		gameItemList[gameItemList.Count - 1].id = itemsID ++;
		return gameItemList[gameItemList.Count - 1];
	}

	public Car InstantiateAirDropRandomCar(Vector3 position)
	{
		// Random.Range(0, 100) yields 0 to 99: car 2 at 15%, car 26 at 15%, car 25 at 40% and car
		// 18 at 30%. Example: rand 42 passes the first two tests and is under 70, so car 25 is
		// made.
		int rand = Random.Range(0, 100);
		if(rand < 15)
		{
			// The int overload gives a whole-degree yaw of 0 to 359; the PhotonView gets the view
			// id before Initialized receives the same number, and then the counter advances.
			Car car = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(2, position, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0))).GetComponent<Car>();
			car.photonView.viewID = carsViewID;
			car.Initialized(carsViewID ++);
			return car;
		}
		else if(rand < 30)
		{
			Car car = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(26, position, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0))).GetComponent<Car>();
			car.photonView.viewID = carsViewID;
			car.Initialized(carsViewID ++);
			return car;
		}
		else if(rand < 70)
		{
			Car car = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(25, position, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0))).GetComponent<Car>();
			car.photonView.viewID = carsViewID;
			car.Initialized(carsViewID ++);
			return car;
		}
		else
		{
			Car car = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(18, position, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0))).GetComponent<Car>();
			car.photonView.viewID = carsViewID;
			car.Initialized(carsViewID ++);
			return car;
		}
	}

	public Car InstantiateCar(int carNum, Vector3 position, Quaternion rotation)
	{
		Car car = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar(carNum, position, rotation).GetComponent<Car>();
		car.photonView.viewID = carsViewID;
		car.Initialized(carsViewID ++);
		return car;
	}

	public Car InstantiateRandomCar_CaptureMode(Vector3 position, Quaternion rotation)
	{
		// Capture-mode cars take no id from carsViewID here.
		Car car = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateRandomCar_CaptureMode(position, rotation).GetComponent<Car>();
		return car;
	}

	public Car InstantiateCar_CaptureMode(int carNum, Vector3 position, Quaternion rotation)
	{
		Car car = GameObject.FindWithTag("CarsManager").GetComponent<CarsManager>().InstantiateCar_CaptureMode(carNum, position, rotation).GetComponent<Car>();
		return car;
	}

	public GameItem FindGameItem(int id)
	{
		for(int i = 0; i < gameItemList.Count; i ++)
		{
			if(gameItemList[i].id == id)
			{
				return gameItemList[i];
			}
		}
		return null;
	}

	public void RemoveGameItem(int id)
	{
		for(int i = 0; i < gameItemList.Count; i ++)
		{
			// Only the list entry goes; the item's GameObject is left as is.
			if(gameItemList[i].id == id)
			{
				gameItemList.RemoveAt(i);
			}
		}
	}

	public void LoginItem(GameItem gameItem)
	{
		// Any id the item already had is replaced by the next auto id.
		gameItemList.Add(gameItem);
		gameItemList[gameItemList.Count - 1].id = itemsID ++;
	}
}
