/*
 * Spawns pickups on the ground near the camera. Active turns the object on, polls each second for
 * the GameCamera-tagged object and schedules InstantiateItem. Each run checks that the game is in
 * the waiting room and the camera has been found; if so, a coroutine searches for a ground point
 * 150 to 200 units away, takes a random item from WeaponsAndItemsDepot and places it there, and
 * then schedules the next run. Otherwise the run only reschedules itself. The point search writes
 * instantiatePoint, and its callers read that field once they have yielded on the search.
 */
using UnityEngine;
using System.Collections;

public class ItemCreater : MonoBehaviour
{

		[SerializeField]
		private Transform player;//摄像机（用于范围生成）
		private RaycastHit rayHit;
		[SerializeField]
		private Vector2 instantiateRangeX = new Vector2(100, 2900);//范围限定，不可出界(空气墙)
		[SerializeField]
		private Vector2 instantiateRangeZ = new Vector2(100, 2900);//范围限定，不可出界(空气墙)
		private Vector3 instantiatePoint;//生成着陆点
		[SerializeField]
		private LayerMask layer;//只查找特定图层的物体
		private WeaponsAndItemsDepot weaponsAndItemsDepot;//物品仓库

		public void Active()
		{
				gameObject.SetActive(true);//否则无enable函数执行
				InvokeRepeating("FindPlayer", 1f, 1f);
				Invoke("InstantiateItem", 1f);
		}

		public void Reset()
		{
				gameObject.SetActive(false);
				// Deactivating the object also stops running coroutines, so a search in progress
				// ends without placing an item and without scheduling the next run.
				CancelInvoke("InstantiateItem");//取消函数调用
		}

		//找客户端玩家
		private void FindPlayer()
		{
				GameObject go = GameObject.FindWithTag("GameCamera");//找到摄像机
				if (go != null)
				{
						player = go.transform;
						CancelInvoke("FindPlayer");
				}
		}

		//生成物品
		private void InstantiateItem()
		{
				if (GameManager.gameState == GameState.WaittingRoom)
				{
						if (player)
						{
								StartCoroutine(InstantiateItem2());
						}
						else
						{
								// The int overload of Range excludes 31, so the retry comes 5 to
								// 30 seconds later.
								Invoke("InstantiateItem", UnityEngine.Random.Range(5, 31));
						}
				}
				else
				{
						Invoke("InstantiateItem", UnityEngine.Random.Range(5, 31));
				}
		}

		//生成物品2
		private IEnumerator InstantiateItem2()
		{
				yield return StartCoroutine(FindInstantiatePoint(player.position, 150, 200));//摄像机附近随机出一个点
				if (!weaponsAndItemsDepot)
				{
						weaponsAndItemsDepot = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>();
				}
				GameObject item = weaponsAndItemsDepot.GetRandomVirtualItems(Vector3.zero, Quaternion.identity);//随机极品装备生成
				Vector3 itemPosition = instantiatePoint;
				itemPosition.y += 1.5f;
				// Clamps the item into the allowed square, so x = 50 becomes 100 and x = 3000
				// becomes 2900 with the default ranges.
				itemPosition.x = itemPosition.x < instantiateRangeX.x ? instantiateRangeX.x : itemPosition.x > instantiateRangeX.y ? instantiateRangeX.y : itemPosition.x;
				itemPosition.z = itemPosition.z < instantiateRangeZ.x ? instantiateRangeZ.x : itemPosition.z > instantiateRangeZ.y ? instantiateRangeZ.y : itemPosition.z;
				item.transform.position = itemPosition;//地点
				Invoke("InstantiateItem", UnityEngine.Random.Range(5, 31));//生成随机时间执行一次
		}

		//生成物品
		public void InstantiateItem(Vector3 instantiatePosition, int maxRange)
		{
				StartCoroutine(InstantiateItem2(instantiatePosition, maxRange));
		}

		//自己丢出道具
		public void InstantiateItem_ThrowDown(GameBackpackItemInfo gameBackpackItemInfo, Vector3 instantiatePosition, Vector3 throwDownPosition)
		{
				if (!weaponsAndItemsDepot)
				{
						weaponsAndItemsDepot = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>();
				}
				GameObject item = weaponsAndItemsDepot.GetVirtualItems(gameBackpackItemInfo.gameItemName, throwDownPosition, Quaternion.identity);
				item.GetComponent<GameItem>().UnloadItemEffect(gameBackpackItemInfo,instantiatePosition, throwDownPosition);//丢道具的时候速度由改变
		}

		//生成物品2
		private IEnumerator InstantiateItem2(Vector3 instantiatePosition, int maxRange)
		{
				// A minRange of 0 lets the point fall anywhere within maxRange of
				// instantiatePosition.
				yield return StartCoroutine(FindInstantiatePoint(instantiatePosition, 0, maxRange));//摄像机附近随机出一个点
				Vector3 itemPosition = instantiatePoint;
				if (!weaponsAndItemsDepot)
				{
						weaponsAndItemsDepot = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>();
				}
				GameObject item = weaponsAndItemsDepot.GetRandomVirtualItems(instantiatePosition, Quaternion.identity);//随机极品装备生成
				itemPosition.y += 1.5f;
				item.transform.position = itemPosition;//地点
	
		}


		//找生成地点的函数
		private IEnumerator FindInstantiatePoint(Vector3 originPosition, int minRange, int maxRange)
		{
				Vector3 randomPosition = Vector3.zero;
				bool finish = false;
				// The search has no attempt limit. It makes one try per frame and keeps going
				// until a point is in range and lands on one of the listed ground tags.
				while (!finish)
				{
						randomPosition = MyRandom.BetweenTwoSpheresRandomPoint2D(minRange, maxRange) + originPosition;//在两个半径之间随机出一个点
				if (!IsOutRange(randomPosition))
				{
						randomPosition.y = 100;
						// The cast starts at y 100 and reaches down to y -10. Only colliders on
						// the chosen layers count, and the hit's tag decides whether the surface
						// is acceptable.
						if (Physics.SphereCast(randomPosition, 1f, -Vector3.up, out rayHit, 110f, layer.value))//查找特定区域（y-100f）
						{
								switch (rayHit.collider.tag)
								{
										case "Lawn":
										case "Desert":
										case "Mountain":
										case "Road":
										case "Sandbeach":
												// The thin ray gives the exact surface point under
												// the candidate; if it misses after the sphere hit,
												// the loop tries a new point.
												if (Physics.Raycast(randomPosition, -Vector3.up, out rayHit, 110f, layer))//查找特定区域（y-100f）
												{
														randomPosition = rayHit.point;
														finish = true;
												}
												break;
										default:
												break;
								}
						}
				}
						yield return null;
				}
				this.instantiatePoint = randomPosition;
		}

		//是否超出界限
		private bool IsOutRange(Vector3 position)
		{
				// The bounds are inclusive, so x = 100 counts as in range.
				if (position.x < instantiateRangeX.x || position.x > instantiateRangeX.y)
				{
						return true;
				}
				if (position.z < instantiateRangeZ.x || position.z > instantiateRangeZ.y)
				{
						return true;
				}
				return false;
		}
}
