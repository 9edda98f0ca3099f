/*
 * Drives humanControl forward every physics step for three seconds, calling its UnityFixedUpdate
 * directly after each Move. It then calls AutoDisconnect.Instance.Initialized() if the controlled
 * transform's z position is above 36, and records the result text in str.
 */
using UnityEngine;

public class SimulateMove : MonoBehaviour 
{
	public HumanControl humanControl;
	
	private bool play;	
	string str;
	
	void Start() 
	{
	    play = true;
		Invoke("Stop", 3);
	}
	
	void FixedUpdate() 
	{
		if(play)
		{
	    	humanControl.Move(Vector3.forward, true);
			humanControl.UnityFixedUpdate();
		}
	}
	
	void Stop()
	{
	    play = false;
		if(humanControl.transform.position.z > 36)
		{
			AutoDisconnect.Instance.Initialized();
			str = "移速异常，已移动：" + humanControl.transform.position.z;		
		}
		else
		{
			str = "移速正常，已移动：" + humanControl.transform.position.z;
		}
	}
}
