/*
 * Destroys its GameObject in Awake when PlayerInformation.PhoneNumber equals string.Empty.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class DestroyWhenNoPhoneNumber : MonoBehaviour
{
	private void Awake()
	{
		if(PlayerInformation.PhoneNumber == string.Empty)
		{
			Destroy(gameObject);
		}
	}
}
