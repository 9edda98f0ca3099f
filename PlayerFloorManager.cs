/*
 * Static floor number, indoor flag and collider list shared by other code, with no logic here.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerFloorManager : MonoBehaviour {
	public static int playerFloorNum;
	public static bool playerIsIndoor;

	public static List<Collider> goCollider = new List<Collider> ();
}
