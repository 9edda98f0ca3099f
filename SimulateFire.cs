/*
 * Calls weapon.Fire(0) every frame for six seconds, then calls
 * AutoDisconnect.Instance.Initialized() if the weapon's remaining ammunition, cast to int, is
 * anything other than 98.
 */
using UnityEngine;

public class SimulateFire : MonoBehaviour 
{
	public Weapon weapon;
	
	private bool play;	
	string str;
	
	void Start() 
	{
	    play = true;
		Invoke("Stop", 6);
	}
	
	void Update() 
	{
		if(play)
	    	weapon.Fire(0);
	}
	
	void Stop()
	{
	    play = false;
		
		if((int)weapon.ownAmmunitionQuantity != 98)
		{
			AutoDisconnect.Instance.Initialized();
			str = "射速异常，剩余：" + weapon.ownAmmunitionQuantity;	
		}
		else
		{
			str = "射速正常";
		}
	}
}
