/*
 * Moves the game camera after a player in airplane, parachuting or ground mode. FixedUpdate calls
 * FollowPlayer once SetTarget has given a player, and the mode methods choose which camera node is
 * active. In ground mode the rig follows the player, leads ahead while in a car, and sets the
 * orthographic size from view percent, height, sniper zoom and car speed. In parachuting mode a
 * high camera scales with altitude and shows or hides clouds and the minimap cover. The ground
 * branch reads humanProperty, which SetTarget caches only when it is called in ground or
 * parachuting mode.
 */
using System.Collections;
using UnityEngine;

public class GameCamera : MonoBehaviour {
	public Transform player;

	HumanProperty humanProperty;
	/// <summary>
	/// The last sampled player position; CalculateSpeed turns the distance from it into a per-step
	/// speed.
	/// </summary>
	Vector3 oldPosition;
	public Camera myCamera;
	int kmh;
	/// <summary>
	/// The base size, clamped to the range minSize to maxSize before use.
	/// </summary>
	public float size = 18;
	[SerializeField]
	int minSize = 18;
	[SerializeField]
	int maxSize = 36;
	[SerializeField]
	float followSpeed = 1.0f;

	Vector3 targetPosition;
	bool blurStart;
	public bool oldEffect;
	public bool getOnCar;

	public int CameraMode = GameCamera.groundMode;

	#region 攝影機高度模式
	public const int airplaneMode = 1;
	public const int parachutingMode = 2;
	public const int groundMode = 3;

	//地面攝影機節點
	[SerializeField]
	Transform groundCameraNode;
	//跳機攝影機節點
	[SerializeField]
	Transform parachutingCameraNode;

	//跳機攝影機
	[SerializeField]
	public Camera parachutingCamera;
	[SerializeField]
	float minFarValue = 230;
	[SerializeField]
	float orthographicSizeAddedValue = 1f;
	[SerializeField]
	float heightRangeAddedValue = 2f;

	//遊戲開始時顯示一個minimap貼圖遮住背景
	[SerializeField]
	GameObject miniMapTexture_Aireplane;

	//雲
	[SerializeField]
	Cloud cloud;
	[SerializeField]
	CloudSystem cloudSystem;
	[SerializeField]
	PoisonGas poisonGas;

	//直升機出生點
	[SerializeField]
	GameObject helicopter_RespawnPoint_Blue;
	[SerializeField]
	GameObject helicopter_RespawnPoint_Red;
	[SerializeField]
	MiniMap_Sign airship_MiniMapSign;

	/// <summary>
	/// Makes ShowCloud and HideCloud act once per transition even though they are called every
	/// physics step.
	/// </summary>
	bool isShowingCloud = false;
	#endregion

	#region 狙擊鏡頭
	//狙擊鏡頭
	public bool isSnipeMode;
	public bool addSnipeSize = false;
	/// <summary>
	/// Extra zoom added in snipe mode; it grows by 6 per second up to a cap of 20.
	/// </summary>
	float snipeSize = 0;
	#endregion

	//攝影機震動
	[SerializeField]
	Transform shakePoint;

	/// <summary>
	/// Uses the literal 18, which matches the default minSize but does not read it.
	/// </summary>
	public void Reset() {
		myCamera.orthographicSize = 18;
	}

	public void SetTarget(Transform target) {
		player = target;
		// GetComponent<Human> needs the target to carry a Human component in these two modes.
		if(CameraMode == GameCamera.groundMode || CameraMode == GameCamera.parachutingMode) {
			humanProperty = player.GetComponent<Human>().humanProperty;
			oldPosition = player.position;
		}
	}

	private void FollowPlayer() {
		switch(CameraMode) {
			case GameCamera.groundMode:
				//攝影機移動
				{
					if(!oldEffect) {
						// kmh is only updated in CalculateSpeed, so the lead only applies while
						// in a car. At 50 km/h the target sits 15.5 units ahead.
						targetPosition = player.position + player.forward * (getOnCar ? kmh : 0) * 0.31f;
						transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * followSpeed); //應該是看比較漂亮(鏡頭較慢跟上)
					} else {
						targetPosition = player.position;
						transform.position = targetPosition;
					}

					// On foot the speed sample follows the player, so the first one in a car spans one step.
					if(!getOnCar) {
						oldPosition = player.position;
					}

					if(!isSnipeMode) {
						//建築物追加,暫時只有影響攝影機z軸
						//將距離0以下的數字設置為0
						if(getOnCar) {
							CalculateSpeed();
						} else {
							// With minSize 18, viewPercent 100 and height 10 this gives 18 + 2 =
							// 20, clamped to the range 18 to 36.
							float calCount = (minSize * humanProperty.viewPercent * 0.01f) + (transform.position.y < 0 ? 0 : transform.position.y * 0.2f);
							size = calCount < minSize ? minSize : calCount > maxSize ? maxSize : calCount;

							myCamera.orthographicSize = size;
						}
					}
					//狙擊模式
					else {
						if(getOnCar) {
							CalculateSpeed();
						} else {
							// The zoom adds up to 20: 18 + 20 + 2 = 40, which clamps to 36.
							float calCount = (minSize * humanProperty.viewPercent * 0.01f) + snipeSize + (transform.position.y < 0 ? 0 : transform.position.y * 0.2f);
							size = calCount < minSize ? minSize : calCount > maxSize ? maxSize : calCount;

							myCamera.orthographicSize = size;
						}
					}

					//配合高度調整覽距
					CalculateCameraFarValue();
				}
				break;

			case GameCamera.airplaneMode:
				//地面攝影機移動
				{
					targetPosition = player.position;
					// Keeps the ground rig at height 0, under the player.
					targetPosition.y = 0;
					transform.position = targetPosition;
				}
				break;

			case GameCamera.parachutingMode:
				//地面攝影機移動
				{
					targetPosition = player.position;
					targetPosition.y = 0;
					transform.position = targetPosition;
				}

				//跳機攝影機移動
				{
					targetPosition = player.position;
					// Only the height follows the player, because x and z are copied back from the
					// node itself.
					targetPosition.y += 200;
					targetPosition.x = parachutingCameraNode.position.x;
					targetPosition.z = parachutingCameraNode.position.z;
					parachutingCameraNode.position = targetPosition;

					// At height 0 the size is 43, and at height 200 it is 0.8566667 * 200 + 43 ≈
					// 214.3.
					parachutingCamera.orthographicSize = (0.8566667f * (player.position.y < 0 ? 0 : player.position.y)) + 43;

					// Clouds are shown only for heights above 200 and up to 220; above 220 neither
					// call runs and the cloud state stays as it is.
					if(player.position.y > 200) {
						if(player.position.y <= 220) {
							ShowCloud();
						}
					}

					if(player.position.y <= 200) {
						HideCloud();
					}

					//隱藏minimap貼圖
					if(player.position.y <= 200 && miniMapTexture_Aireplane.gameObject.activeSelf) {
						HideMiniMapTexture_Aireplane();

						if(helicopter_RespawnPoint_Blue) {
							helicopter_RespawnPoint_Blue.SetActive(false);
						}
						if(helicopter_RespawnPoint_Red) {
							helicopter_RespawnPoint_Red.SetActive(false);
						}
					}
				}
				break;
		}
	}

	#region 雲處理
	private void ShowCloud() {
		if(isShowingCloud == false) {
			isShowingCloud = true;

			//制定雲初始位置
			cloud.transform.position = new Vector3(player.position.x, 255, player.position.z);

			//改變雲狀態
			cloud.FadeIn(1.5f);
			cloud.FillOut(100, 350, 6);
		}
	}

	private void HideCloud() {
		if(isShowingCloud == true) {
			isShowingCloud = false;
			cloudSystem.DestroyAllCloud();

			//改變雲狀態
			cloud.FadeOut(1.5f);
		}
	}
	#endregion

	#region 遊戲開始小地圖初始化貼圖
	private void HideMiniMapTexture_Aireplane() {
		miniMapTexture_Aireplane.gameObject.SetActive(false);
	}

	private void SetPoisonGasTextureLayerTo28() {
		//設置毒文字貼圖層
		poisonGas.poisonGasTextures_Poison.SetLayer(28);
	}
	#endregion

	private void CalculateSpeed() {
		//攝影機調整
		//建築物追加,暫時只有影響攝影機z軸
		//將距離0以下的數字設置為0
		float calCount = (minSize * humanProperty.viewPercent * 0.01f) + (transform.position.y < 0 ? 0 : transform.position.y * 0.2f);
		size = calCount < minSize ? minSize : calCount > maxSize ? maxSize : calCount;

		// This gives the steps per second; it matches the rate because the method runs from
		// FixedUpdate. With fixedDeltaTime 0.02 that is 50, so moving 0.28 units per step is 14
		// units/s, and 14 * 3.6 = 50.4 truncates to 50 km/h.
		float alertTime = 1 / Time.fixedDeltaTime; ;
		float Speed = (oldPosition - player.position).magnitude * alertTime;
		kmh = (int)(Speed * 3.6f);
		oldPosition = player.position;

		// The size grows by 0.1 per km/h, capped at 12 (reached at 120 km/h); at 50 km/h it adds
		// 5. The sum is then clamped to minSize and maxSize.
		float add = 0.1f * kmh;
		add = add > 12 ? 12 : add;
		calCount = size + add > maxSize ? maxSize : size + add < minSize ? minSize : size + add;

		//鏡頭跟速度做漸變
		myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize, calCount, Time.fixedDeltaTime);
	}

	public void CalculateSnipeSize() {
		if(addSnipeSize) {
			// Reaches the cap of 20 after about 3.3 seconds of frames.
			snipeSize += Time.deltaTime * 6;
			//鏡頭縮放自己要多修可以在這裡修改
			snipeSize = snipeSize >= 20 ? 20 : snipeSize;
		}
	}

	public void OpenBlur() {
	}

	public void CloseBlur() {
	}

	public void SetPosition(Vector3 position) {
		transform.position = position;
	}

	public void AirplaneMode() {
		CameraMode = GameCamera.airplaneMode;
		groundCameraNode.gameObject.SetActive(false);
		parachutingCameraNode.gameObject.SetActive(true);
		miniMapTexture_Aireplane.SetActive(true);

		parachutingCameraNode.localPosition = new Vector3(0, 500, 0);
		parachutingCamera.orthographicSize = 300;

		if(helicopter_RespawnPoint_Blue) {
			helicopter_RespawnPoint_Blue.SetActive(true);
		}
		if(helicopter_RespawnPoint_Red) {
			helicopter_RespawnPoint_Red.SetActive(true);
		}
	}

	public void ParachutingMode() {
		CameraMode = GameCamera.parachutingMode;
	}

	public void GroundMode() {
		CameraMode = GameCamera.groundMode;

		groundCameraNode.gameObject.SetActive(true);
		parachutingCameraNode.gameObject.SetActive(false);
	}

	#region 狙擊鏡頭
	public void SniperRifleMode_Open() {
		isSnipeMode = true;
		addSnipeSize = true;
		snipeSize = 0;
	}

	/// <summary>
	/// Unlike SniperRifleMode_Open, this keeps the current snipeSize, so the zoom resumes from
	/// where it stopped.
	/// </summary>
	public void SniperRifle2Mode_Open() {
		isSnipeMode = true;
		addSnipeSize = true;
	}

	/// <summary>
	/// Freezes snipeSize at its current value while snipe mode stays on.
	/// </summary>
	public void SniperRifleMode_PauseAddSize() {
		addSnipeSize = false;
	}

	public void SniperRifleMode_Close() {
		isSnipeMode = false;
		addSnipeSize = false;
		snipeSize = 0;
	}
	#endregion

	private void CalculateCameraFarValue() {
		//調整清晰範圍
		myCamera.farClipPlane = (minFarValue + ((myCamera.orthographicSize - minSize) * orthographicSizeAddedValue)) + ((transform.position.y < 0 ? 0 : transform.position.y) * heightRangeAddedValue);
	}

	public void ShakeCamera() {
		// The Vector2 converts to a Vector3 with z 0, which gives a random offset within a radius
		// of 0.1.
		shakePoint.localPosition = Random.insideUnitCircle * 0.1f;
		StartCoroutine(StopShakeCamera());
	}

	IEnumerator StopShakeCamera() {
		// Waits one frame, so each shake lasts a single frame.
		yield return null;
		shakePoint.localPosition = Vector3.zero;
	}

	void FixedUpdate() {
		if(player != null) {
			FollowPlayer();
		}
	}

	void LateUpdate() {
		if(blurStart) {
		}

		// Setting this flag fires one shake and then clears it.
		if(test) {
			test = false;
			ShakeCamera();
		}

		CalculateSnipeSize();
	}

	#region 測試
	public bool test = false;
	#endregion
}
