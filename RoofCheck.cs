/*
 * Each frame casts a ray straight up from half a unit above this object, up to 50 units, against
 * layer 26, and turns off the renderers of the colliders it hits. Colliders that are no longer
 * overhead get their renderers turned back on and leave the list. The indoor flag and the list are
 * then published to PlayerFloorManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoofCheck : MonoBehaviour {

	private RaycastHit[] rayHits;

	//上一帧检测到的对象
	private List<Collider> lastHitColliders = new List<Collider>();

	void Update() {

        bool wasAdd = false;

		rayHits = Physics.RaycastAll(transform.position + Vector3.up * 0.5f, Vector3.up, 50.0f, 1 << 26);

		if (rayHits.Length > 0)
        {
			//检测出来的对象 从对象组中移除
			for (int i = lastHitColliders.Count - 1; i >= 0; i--) {

				wasAdd = false;
				for (int j = 0; j < rayHits.Length; j++) {

					if (rayHits[j].collider == lastHitColliders[i]) {
						wasAdd = true;
						break;
					}
				}

				if (!wasAdd) {

					// Turns back on every renderer under a collider that is no longer overhead.
					Renderer[] renderers = lastHitColliders[i].GetComponentsInChildren<Renderer>();
					for (int j = 0; j < renderers.Length; j++)
					{
						renderers[j].enabled = true;
					}

					lastHitColliders.RemoveAt(i);
				}
			}

			//对象组中没存在的检测到的对象 添加进对象组
			for (int i = 0; i < rayHits.Length; i++) {

				wasAdd = false;

				for (int j = 0; j < lastHitColliders.Count; j++) {


					if (rayHits[i].collider == lastHitColliders[j]) {
						wasAdd = true;
						break;
					}
				}

				if (!wasAdd) {
					lastHitColliders.Add(rayHits[i].collider);
				}
			}

			//对象组中的对象关闭渲染器
			for (int i = 0; i < lastHitColliders.Count; i++) {
				lastHitColliders[i].GetComponent<Renderer>().enabled = false;
			}
				
			PlayerFloorManager.playerIsIndoor = true;
			// The list itself is shared rather than copied, so PlayerFloorManager sees the changes
			// made here later.
			PlayerFloorManager.goCollider = lastHitColliders;

		}else{
			for (int i = lastHitColliders.Count - 1; i >= 0; i--) {
				lastHitColliders[i].GetComponent<Renderer>().enabled = true;
				lastHitColliders.RemoveAt(i);
			}
			PlayerFloorManager.playerIsIndoor = false;
		}

	}
}
