/*
 * Spawns one networked tutorial Human when the local player comes within showTriggerDistance. The
 * Human is set up either as an enemy that fires and can die, or as a teammate to rescue.
 * CheckHuman runs every second, finds the Player-tagged object lazily and compares squared
 * distances.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class CreateTutorialAIHuman : MonoBehaviour
{
	public Transform myHuman;
	public float showTriggerDistance;
	public GameObject tempHuman;
	public bool hasHuman = false;
	public bool isEnemy = false;

	private void Start()
	{
		InvokeRepeating("CheckHuman", 1f, 1f);
	}

	private void CheckHuman()
	{
		// Retried on each tick, so a player that appears later is still found.
		if(myHuman == null)
		{
			GameObject player = GameObject.FindWithTag("Player");
			if(player != null)
			{
				myHuman = player.transform;
			}
		}
		if(myHuman == null)
		{
			return;
		}
		if((myHuman.position - transform.position).sqrMagnitude <= showTriggerDistance * showTriggerDistance)
		{
			InstantiateHuman();
		}
	}

	private void InstantiateHuman()
	{
		// Set before spawning; the repeating check keeps running but never makes a second Human.
		if(!hasHuman)
		{
			hasHuman = true;
			Human human = PhotonNetwork.Instantiate("Human", transform.position, transform.rotation, 0).GetComponent<Human>();
			human.Initialized(true, true);
			if(isEnemy)
			{
				tempHuman = human.gameObject;
				human.humanUIs.hpUI.RedColor();
				human.gameObject.AddComponent<HumanTutorialAutoFire>().Initialized(human);
				human.gameObject.AddComponent<CreateTutorialAIDie>().Initialized(human);
				// Random.Range(0, 10000) gives 0 to 9999, used as the enemy's id and both name
				// fields.
				int randomName = Random.Range(0, 10000);
				if(Localization.language == "English")
				{
					human.SetIDAndName(randomName.ToString(), randomName.ToString(), randomName.ToString(), "Red HP is Enemy", 0, 0);
				}
				else
				{
					human.SetIDAndName(randomName.ToString(), randomName.ToString(), randomName.ToString(), "红色血条是敌人", 0, 0);
				}
			}
			else
			{
				human.gameObject.AddComponent<HumanTutorialFellDown>().Initialized(human);
				human.gameObject.AddComponent<TestPassCheck>().Initialized(human);
				if(Localization.language == "English")
				{
					human.SetIDAndName(Random.Range(0, 10000).ToString(), PlayerInformation.MyTeamID, PlayerInformation.MyTeamID, "Orange HP can rescue", 0, 0);
				}
				else
				{
					human.SetIDAndName(Random.Range(0, 10000).ToString(), PlayerInformation.MyTeamID, PlayerInformation.MyTeamID, "救援橙色血条的人", 0, 0);
				}
			}
		}
	}
}
