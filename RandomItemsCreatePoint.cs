/*
 * Marks a spot where a random item appears: either overload asks the depot object found by its tag
 * for a random item at this spot's position and rotation, passes it the game camera, and records
 * that an item was placed.
 */
using UnityEngine;

public class RandomItemsCreatePoint : MonoBehaviour {

	public bool hasItem;

	private bool wasInitialized = false;

	public GameItem InstantiateItem(int photonViewID, GameCamera gameCamera) {
		wasInitialized = true;
		if (Random.Range(0, 100) < 100) {
			GameItem gameItem = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>().GetRandomVirtualItems(transform.position, transform.rotation).GetComponent<GameItem>();
			gameItem.Initialized(gameCamera);

			hasItem = true;
			// The marker removes itself after spawning, so each spot yields at most one item;
			// Unity destroys it at the end of the frame, so the item is still returned normally.
			Destroy(gameObject);

			return gameItem;
		}else{
			hasItem = false;
		}
		return null;
	}

	public GameItem InstantiateItem(GameCamera gameCamera) {
		wasInitialized = true;
		if (Random.Range(0, 100) < 100) {
			GameItem gameItem = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>().GetRandomVirtualItems(transform.position, transform.rotation).GetComponent<GameItem>();
			gameItem.Initialized(gameCamera);

			hasItem = true;
			Destroy(gameObject);

			return gameItem;
		}else{
			hasItem = false;
		}
		return null;
	}

}
