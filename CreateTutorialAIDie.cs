/*
 * Polls its Human every 0.1 s and, once fellDownNowHp is exactly 0, recycles the HP bar and
 * destroys its own GameObject.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class CreateTutorialAIDie : MonoBehaviour
{
	public Human human;

	public void Initialized(Human _human)
	{
		human = _human;
		InvokeRepeating("CheckHumanHp", 0.1f, 0.1f);
	}

	private void CheckHumanHp()
	{
		if(human.humanProperty.fellDownNowHp == 0)
		{
			human.humanUIs.RecycleHpUI();
			Destroy(gameObject);
		}
	}
}
