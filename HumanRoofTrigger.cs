using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Works out whether a character is indoors and on which floor, and shows or hides remote
/// characters against the local player's floor.
/// </summary>
public class HumanRoofTrigger : MonoBehaviour
{
	public int nowFloorNum;

	GameCamera gameCamera;
	bool visible;
	bool isIndoor;
	bool inSameBuilding;
	bool isOpenAir;
	bool isMine;
	Human human;

	RaycastHit[] rayHits;

	public void Initialized(bool _isMine) {
		isMine = _isMine;

		gameCamera = GameObject.FindWithTag ("GameCamera").GetComponent<GameCamera> ();

		if (isMine) {
			// A random first delay of 0.01 to 3.01 seconds spreads out the local checks before
			// they repeat every 0.1 seconds.
			InvokeRepeating ("CheckFloor", Random.Range (0.01f, 3.01f), 0.1f);
		} else {
			human = GetComponent<Human> ();

			CheckFloor ();
		}
	}

	void CheckFloor() {
		if (isMine) {	// 캐릭터가 내 것이라면 visible을 true로 하고 렌더러에 가려져도 체크하도록 한다.
			visible = true;
		} else {	// 캐릭터가 원격 캐릭터라면 레이로 스크린 중앙에 나오는지 체크하도록 한다.
			visible = GameCommonlyMethod.CheckVisible (transform);
		}

		if (visible) {
			isIndoor = false;
			isOpenAir = false;

			// #1. 실내 실외 체크
			// 자신의 위치를 쏴서 위에 뭔가 있으면 실내라고 판단하게 만든다.
			// 또한 뚜껑이라고 체크된 물체도 감지하게 만들어 실내 판단시 이용한다.
			rayHits = Physics.RaycastAll (transform.position + Vector3.up * 0.5f, Vector3.down, 50f, 67108864);

			List<GameObject> roofsBelow = new List<GameObject> ();
			int newFloorNum = 1;

			if (rayHits.Length > 0) {	// 아래에 뭔가 있으면 뚜껑(지붕)이 있다는 소리니 이건 실내다.
				for (int i = 0; i < rayHits.Length; i++) {
					if (roofsBelow.Count > 0) {
						bool isAdd = false;

						for (int j = 0; j < roofsBelow.Count; j++) {
							if (rayHits [i].collider.gameObject == roofsBelow [j]) {
								isAdd = true;
								break;
							}
						}

						if (!isAdd) {
							roofsBelow.Add (rayHits [i].collider.gameObject);
							newFloorNum++;
						}
					} else {
						roofsBelow.Add (rayHits [i].collider.gameObject);
						newFloorNum++;
					}
				}
				isIndoor = true;
			}

			// The building match only concerns remote characters, since it compares them to the
			// local player's roof colliders.
			if (!isMine) {	// 이 코드는 원격 캐릭터 일때만 실행된다.
				inSameBuilding = false;

				// #2. 건물 체크
				// 위를 쏴서 이게 뚜껑인지, 아닌지 판단한다.
				rayHits = Physics.RaycastAll (transform.position + Vector3.up * 0.5f, Vector3.up, 50f, 67108864);

				if (rayHits.Length > 0) {	// 위에 뭔가 있으면 뚜껑이다.
					if (PlayerFloorManager.playerIsIndoor) {	// 만약 플레이어가 실내에 있을 경우에만 체크한다. (정확한 체크를 위해 고려하지 않아야 할 게 있으면 걸러준다.)
						for (int i = 0; i < PlayerFloorManager.goCollider.Count; i++) {	// 플레이어의 뚜껑을 찾고
							for (int j = 0; j < rayHits.Length; j++) {	// 자신이 감지된 뚜껑들과 비교해본다.
								if (PlayerFloorManager.goCollider [i] != null && PlayerFloorManager.goCollider [i].gameObject == rayHits [j].collider.gameObject) {
									inSameBuilding = true;
									break;
								}
							}
						}
					}

					isIndoor = true;
				} else if (isIndoor) {	// 위에 뭔가 없는데 isIndoor가 true인 경우는 원격 캐릭터가 밟고있는 뚜껑때문이다.
					isOpenAir = true;
				}

				// If the roofs above do not match, the roofs below are compared too so the floor
				// check still works across separate indoor views.
				if (!inSameBuilding) {
					// 서로 다른 실내에 있는 경우 뚜껑을 비교해도 같은 건물로 판단이 안된다.
					// 따라서 서로의 실내에서 시야를 못가렸을 때에도 위아래 정보가 나오게 하기 위해 서로의 시야가 아닌 층을 뚜껑을 비교해 파악한다.
					for (int i = 0; i < PlayerFloorManager.goCollider.Count; i++) {
						for (int j = 0; j < roofsBelow.Count; j++) {
							if (PlayerFloorManager.goCollider [i] != null && PlayerFloorManager.goCollider [i].gameObject == roofsBelow [j]) {
								inSameBuilding = true;
								break;
							}
						}
					}
				}
			}

			nowFloorNum = newFloorNum;
		}

		if (!isMine) {
			float distance = (gameCamera.transform.position - transform.position).magnitude;	// 카메라와의 거리가 110 유닛 이내인지 확인해야 한다.
			// Beyond 110 units from the camera the body and UI are always hidden.
			if (distance <= 110) {
				// 여기서부터는 화면 범위 내에 캐릭터가 있을 때만 실행되므로 모두 else if이다.
				if (!PlayerFloorManager.playerIsIndoor && !isIndoor) {	// 플레이어가 밖에 있는데 원격 캐릭터도 밖에 있으면 그냥 보이기만 하게 한다.
					human.OpenBodyRenderer ();
					human.OpenUI ();
				} else if (!PlayerFloorManager.playerIsIndoor && isIndoor) {	// 플레이어가 밖에 있는데 원격 캐릭터는 실내에 있으면
					if (isOpenAir) {	// 다른 실내에 있을 경우 서로의 시야에 가려진 물체로 인해 오판했다손 치더라도 다른 층에 있으므로 가려주는 것은 변함이 없다.
						human.OpenUI ();
					} else {
						human.CloseUI ();
					}

					human.OpenBodyRenderer ();
				} else if (PlayerFloorManager.playerIsIndoor && isIndoor) {	// 플레이어가 실내에 있는데 원격 캐릭터도 실내에 있을 경우
					if (inSameBuilding) {	// 같은 건물 안에 있으면
						if (PlayerFloorManager.playerFloorNum == nowFloorNum) {	// 같은 층에 있는지도 판단해 같은 층에 있으면 숨기지 않는다.
							human.OpenBodyRenderer ();
							human.OpenUI ();
						} else {	// 같은 건물이더라도 다른 층에 있다면 보이지 않게 한다.
							human.CloseBodyRenderer ();
							human.CloseUI ();
						}
					} else {	// 다른 건물에 있으면
						human.CloseUI ();
						human.OpenBodyRenderer ();
					}
				} else if (PlayerFloorManager.playerIsIndoor && !isIndoor) {	// 플레이어가 실내에 있는데 원격 캐릭터는 밖에 있을 경우
					human.OpenBodyRenderer ();
					human.OpenUI ();
				}
			} else {	// 110유닛 밖이면 바디와 UI를 끈다.
				human.CloseBodyRenderer ();
				human.CloseUI ();
			}

			// 카메라에서 멀어질 수록 체크 주기를 길게 한다.
			Invoke ("CheckFloor", Mathf.Clamp (Mathf.FloorToInt (distance / 110f), 0.1f, 1f));
		} else {
			// 플레이어가 속한 층의 정보를 갱신한다.
			PlayerFloorManager.playerFloorNum = nowFloorNum;
		}
	}
}
