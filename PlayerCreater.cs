/*
 * Finds a random spawn point on open ground near a center position and reports it through a
 * callback. A coroutine spreads the work over frames. Each attempt picks x and z within ±range of
 * the center, then casts a ray down from height 100 for 110 units against the layer mask. A point
 * is accepted only if the hit collider has one of the listed ground tags, and it is then snapped
 * to the hit point. The loop has no attempt limit and runs until a point is found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PlayerCreater : MonoBehaviour {
	public Vector3 instantiatePoint;
	RaycastHit rayHit;
	[SerializeField]
	LayerMask layer;

	[SerializeField]
	Vector2 instantiateRangeX = new Vector2 (100, 2900);
	[SerializeField]
	Vector2 instantiateRangeZ = new Vector2 (100, 2900);

	public void FindInstantiatePoint (Vector3 centerPosition, float range, System.Action<Vector3> callBack) {
        StartCoroutine(FindInstantiatePoint2(centerPosition, range, callBack));
    }

    IEnumerator FindInstantiatePoint2(Vector3 centerPosition, float range, System.Action<Vector3> callBack)
    {
        Vector3 randomPosition = centerPosition;
        bool finish = false;
        while (!finish) {
			randomPosition.x = centerPosition.x + Random.Range (-range, range);
			randomPosition.y = 100;
			randomPosition.z = centerPosition.z + Random.Range (-range, range);
			if (Physics.Raycast (randomPosition, Vector3.down, out rayHit, 110, layer)) {
				switch (rayHit.collider.tag) {
					case "Lawn1":
					case "Lawn2":
					case "Snow1":
					case "Desert1":
					case "Desert2":
					case "Desert3":
					case "Desert4":
					case "Desert5":
					case "Road":
						if (Physics.Raycast (randomPosition, Vector3.down, out rayHit, 110, layer)) {
							randomPosition = rayHit.point;
							finish = true;
						}
                        break;
					default:
						break;
				}
			}

            // Yields after every attempt, so each frame makes one try and a long search does not
            // stall the game.
            yield return null;
        }

        callBack(randomPosition);
	}
}
