/*
 * Drives the off-screen indicator for one world object. Initialize must run first; until then
 * active is false and Update does nothing. Each frame Update optionally checks distance, checks
 * on-screen visibility, then lets CheckState choose show or hide. Only while the object is off
 * screen and shown does it rotate the indicator toward the object and slide it to the matching
 * screen edge. RecycleFlagUI ends this by returning the FlagUI and clearing active.
 */
using UnityEngine;

public class Flag : MonoBehaviour {


	//旗帜类别
	[SerializeField]
	FlagType flagType;
	//目标点（摄影机）
	[SerializeField]
	Transform target;
	//flagUI组件
	FlagUI flagUI;
	Transform flagUITransform;
	//本身Transform
	Transform myTransform;
	//目前角度
	float nowAngle;
	//ngui camera
	Camera nguiCamera;
	Camera mainCam;
	//需要固定图片角度
	bool needFixTextureAngle;
	//可视
	bool visible;
	//激活
	bool active;
	//外部
	bool outRange;
	//上一个帧外部
	bool oldOutRange;
	//是否被发现过
	bool discovered;
	//当前状态
	int state;
	//上一个状态
	int oldState;
	//隐藏
	const int hide = 0;
	//显示
	const int show = 1;

	bool checkOutRange;

	Camera gameCamera;


	/// <summary>
	/// With checkOutRange off, outRange stays false, but oldOutRange still starts true, so
	/// ShowEffect can fire only if the very first CheckState chooses show.
	/// </summary>
	public void Initialize(FlagType _flagType , bool _needFixTextureAngle , bool _isHideRealFlag ,  bool _checkOutRange){
		flagType = _flagType;
		needFixTextureAngle = _needFixTextureAngle;
		active = true;
		nguiCamera = GameObject.FindWithTag ("NGUICamera").GetComponent<Camera>();
		flagUI = GameObject.FindWithTag ("FlagUIManager").GetComponent<FlagUIManager> ().InstantiateFlagUI (_flagType,_isHideRealFlag);
		flagUITransform = flagUI.transform;
		mainCam = Camera.main;
		target = GameObject.FindWithTag ("GameCamera").transform;
		myTransform = transform;
		flagUITransform.gameObject.SetActive (false);

		checkOutRange = _checkOutRange;
		if (checkOutRange) {
			outRange = true;
			oldOutRange = true;
		} else {
			outRange = false;
			oldOutRange = true;
		}
		state = hide;
		oldState = state;
		discovered = false;
		visible = false;

		gameCamera = Camera.main;
	}

	void Update () {
		if (active) {
			if (checkOutRange)
				CheckDistance ();
			CheckVisible ();
			CheckState ();

			if (!visible && state == show) {
				LookAtTarget ();
				MoveAlongBorder (nowAngle);
				if (needFixTextureAngle)
					FixTextureAngle ();
			}
		}
	}

	void CheckVisible(){
		if (GameCommonlyMethod.CheckVisible (transform)) {
			visible = true;
			if (!discovered){
				discovered = true;
				flagUI.ShowRealFlag ();
			}
		} else
			visible = false;
	}

	void CheckDistance(){
		if (target) {
			// 90000 is 300 squared, so beyond 300 units from the camera the flag counts as out of
			// range. If target is null, outRange keeps its last value.
			if ((target.position - myTransform.position).sqrMagnitude > 90000f)
				outRange = true;
			else
				outRange = false;
		}

	}

	void CheckState(){
		// Show and Hide reach the FlagUI only when the state changes; at game end the indicator is
		// forced hidden.
		if (GameManager.gameState != GameState.End) {
			if (outRange)
				state = hide;
			else if (visible)
				state = hide;
			else {
				state = show;
				// ShowEffect plays on a frame that shows the flag directly after a frame spent out
				// of range.
				if (oldOutRange)
					flagUI.ShowEffect ();
			}
			oldOutRange = outRange;
			if (oldState != state) {
				oldState = state;
				if (oldState == show) {
					flagUI.Show ();
				} else {
					flagUI.Hide ();
				}
			}
		}
		else {
			state = hide;
			if (oldState != state) {
				oldState = state;
				flagUI.Hide ();
			}
		}


	}

	void FixTextureAngle(){
		flagUI.FixTextureAngle ();
	}

	/// <summary>
	/// Finds the angle from the fixed point (0,1000,0) to the flag's UI position, measured from up
	/// around +z. The indicator is rotated to this angle, and MoveAlongBorder reuses it.
	/// </summary>
	void LookAtTarget(){
		//把物件（EX：Flag）世界座標轉換成UI座標
		Vector3 p = WorldToUI(myTransform.position );
		//以UI座標概念計算旗幟與摄影机角度，(要在p.y後面加上負值)
		Vector3 d = p - new Vector3(0,1000,0);
		//指北的向量（up = y軸正方向）
		Vector3 a = Vector3.up;
		//目前的角度
		nowAngle = SignedAngleBetween (a,d,Vector3.forward );
		flagUITransform.eulerAngles = new Vector3 (0,0,nowAngle);
	}

	/// <summary>
	/// Maps nowAngle to a point on the screen border: 90 is the left edge, 180 the bottom, 270 the
	/// right, and angles near 0 or 360 are the top. The corner split angles depend on aspect ratio;
	/// at 1920x1080, centerToTopAngle is about 60.6 and centerToBottomAngle about 29.4.
	/// </summary>
	void MoveAlongBorder(float nowAngle){
		//夾角
		float topAngle = Vector2.Angle (new Vector2 (Screen.width, Screen.height), new Vector2 (-Screen.width, Screen.height));
		float bottomAngle = Vector2.Angle (new Vector2 (Screen.width, Screen.height), new Vector2 (Screen.width, -Screen.height));
		//從中心點至各個角落的夾角
		float centerToTopAngle =  topAngle* 0.5f;
		float centerToBottomAngle = bottomAngle * 0.5f;;
		float temp = 0;
		Vector3 t = Vector3.zero;

		if (nowAngle >= 0 && nowAngle < centerToTopAngle) {
			// Example at 1920x1080 with nowAngle 30: temp = 540*tan30 ≈ 312, giving (648, 1080) on
			// the top edge, left of center.
			temp = Screen.height * 0.5f * Mathf.Tan (Mathf.Deg2Rad * nowAngle);
			t = new Vector3(Screen.width * 0.5f - temp , Screen.height, 0);
		} else if (nowAngle > centerToTopAngle && nowAngle <  90) {
			temp =  Screen.width * 0.5f *  Mathf.Tan (Mathf.Deg2Rad * (  90 -  nowAngle));
			t = new Vector3 (0, Screen.height * 0.5f +  temp, 0 );
		} else if (nowAngle > 90 && nowAngle <  90 + centerToBottomAngle){
			temp = Screen.height * 0.5f - Screen.width * 0.5f * Mathf.Tan (Mathf.Deg2Rad * ( nowAngle - 90));
			t = new Vector3 (0, Screen.height * 0.5f - (Screen.height * .5f - temp) , 0 );
		}else if (nowAngle > 90 + centerToBottomAngle && nowAngle < 180) {
			temp = Screen.height * 0.5f* Mathf.Tan (Mathf.Deg2Rad * (180 -  nowAngle));
			t = new Vector3 (Screen.width * 0.5f - temp , 0, 0);
		}else if (nowAngle > 180 && nowAngle < 180 + centerToTopAngle) {
			temp = Screen.height * 0.5f * Mathf.Tan (Mathf.Deg2Rad * (nowAngle - 180));
			t = new Vector3 (Screen.width * 0.5f + temp, 0 , 0);
		}
		else if (nowAngle > 180 + centerToTopAngle  && nowAngle < 270) {
			temp = Screen.width * .5f * Mathf.Tan (Mathf.Deg2Rad * Mathf.Abs (nowAngle - 270));
			t = new Vector3 (Screen.width, Screen.height * 0.5f - temp , 0);
		} else if (nowAngle > 270 && nowAngle < 270 + centerToBottomAngle) {
			temp = Screen.width * 0.5f * Mathf.Tan (Mathf.Deg2Rad * Mathf.Abs (nowAngle - 270 ));
			t = new Vector3 (Screen.width, Screen.height * 0.5f + temp, 0);
		} else if (nowAngle > 270 + centerToBottomAngle && nowAngle < 360) {
			temp = Screen.height * 0.5f * Mathf.Tan (Mathf.Deg2Rad * (360 - nowAngle));
			t = new Vector3 (Screen.width * 0.5f + temp, Screen.height, 0);
		}

		// t is in screen pixels; the NGUI camera converts it to the UI world position.
		flagUITransform.position = nguiCamera.ScreenToWorldPoint (t);

	}

	/// <summary>
	/// The active guard turns repeated calls into no-ops and stops Update from using the returned
	/// FlagUI.
	/// </summary>
	public void RecycleFlagUI(){
		if (active) {
			active = false;
			flagUITransform.GetComponent<FlagUI> ().Recycle ();
		}
	}

	public Vector3 WorldToUI(Vector3 point){
		Vector3 vec = gameCamera.WorldToScreenPoint (point);
		vec = nguiCamera.ScreenToWorldPoint (vec);
		vec.z = 0;
		return vec;
	}

	/// <summary>
	/// Returns degrees in (0, 360], counterclockwise positive around n, with negative results
	/// wrapped by adding 360. With a = up and n = forward, left gives 90, right gives 270, and
	/// straight up gives 360 because the zero result wraps.
	/// </summary>
	public float SignedAngleBetween(Vector3 a, Vector3 b, Vector3 n){
		float angle = Vector3.Angle(a,b);
		float sign = Mathf.Sign(Vector3.Dot(n, Vector3.Cross(a,b)));
		float signed_angle = angle * sign;
		return (signed_angle <= 0) ? 360 + signed_angle : signed_angle;
	}

}
