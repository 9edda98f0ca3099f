/*
 * On Start, creates a gameItemName item at this position through CreateManager, which registers it
 * with an id. It is then initialized with the game camera, plus ammoCount unless it is equipment.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class CreateTutorialItem : MonoBehaviour
{
	public CreateManager createManager;
	public GameItemName gameItemName;
	public int ammoCount = 0;
	public bool isEquipment = false;

	private void Start()
	{
		if(isEquipment)
		{
			createManager.InstantiateItem(gameItemName, transform.position).Initialized(GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>());
		}
		else
		{
			createManager.InstantiateItem(gameItemName, transform.position).Initialized(ammoCount, GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>());
		}
	}
}
