/*
 * Turns the local player's touch input into character actions. Update reads the joystick each
 * frame, turns its direction 45 degrees in the ground plane, and passes it to HumanControl for
 * moving and facing. SearchEnemy or ShowParabola start aim mode, and StopSearchEnemy or
 * HideParabola end it. While aim mode is on, facing stays locked on the aim direction. The button
 * handlers pass car, item and jump requests on to Human and HumanControl.
 */
using UnityEngine;

public class HumanPlayerControl : MonoBehaviour {
	private Transform myTransform;			// 물체의 Transform 컴포넌트
	public Human human;
	[HideInInspector] public HumanControl humanControl;
	public MobileController mobileController;
	public GameItemButtonCenter gameItemButtonCenter;
	public Backpack backpack;
	/// <summary>
	/// Set by the aim methods; while true, Update keeps facing on lookDirection instead of the move
	/// direction.
	/// </summary>
	private bool isSearchingEnemy;
	private Vector3 moveDirection;	// 이동해야할 방향
	private Vector3 lookDirection;	// 바라보고 있는 방향
	public bool canMove = true;
	/// <summary>
	/// Only set in Initialized; Update does nothing while it is false, so remote copies ignore the
	/// joystick.
	/// </summary>
	private bool isMine;

	void Awake() {
		myTransform = transform;

		human = GetComponent<Human> ();
		humanControl = GetComponent<HumanControl> ();
		backpack = GetComponent<Backpack> ();
	}

	/// <summary>
	/// Must run with true before Update can use the joystick, since mobileController is only looked
	/// up here by tag.
	/// </summary>
	public void Initialized(bool _isMine) {
		isMine = _isMine;

		if (isMine) {
			mobileController = GameObject.FindWithTag ("MobileController").GetComponent<MobileController> ();

			gameItemButtonCenter = GameObject.FindWithTag ("GameButtonCenter").GetComponent<GameItemButtonCenter> ();
			gameItemButtonCenter.Initialized (this);
		}
	}

	void forceSpeaker() {
	}

	void Update () {
		if (isMine) {
			// 조이스틱을 건드리고 있다면 이동, 바라보는 방향을 잡아준다.
			if (mobileController.isTouchingJoystick) {
				// A joystick pushed straight up, (0,0,1), comes out as about (0.707,0,0.707) after
				// the -45 degree turn.
				moveDirection = DirectionRotate (mobileController.moveDirection, -45);

				if (canMove) {
					humanControl.Move (moveDirection, true);
				} else {
					humanControl.Move (Vector3.zero, false);
				}
				// In aim mode the character can walk one way while still facing the aim direction
				// set by SearchEnemy or ShowParabola.
				if (!isSearchingEnemy) {
					lookDirection = moveDirection;
					humanControl.Look (lookDirection);
				} else {
					humanControl.LookAtOnce (lookDirection);
				}
			} else {
				humanControl.Move (Vector3.zero, false);
				if (isSearchingEnemy) {
					humanControl.LookAtOnce (lookDirection);	// 바닥을 보고 있는다.
				}
			}
		}
	}

	// 적을 찾고있는 상태로 전환한다.
	public void SearchEnemy(Vector3 direction) {
		isSearchingEnemy = true;

		lookDirection = DirectionRotate (direction, -45);
		human.humanFireControlSystem.SearchEnemy (lookDirection);

		humanControl.IsSearchEnemy (true);
		human.humanFireControlSystem.weaponAimRay.gameObject.SetActive (true);
		human.humanFireControlSystem.UnityUpdate ();	// 무기의 레이를 적응시키기 위해서 한번 갱신을 반드시 해준다.
		human.humanAnimation.TakeUpWeapon(human.humanFireControlSystem.weapon.gameItemName);
	}

	// 적을 찾고있는 상태를 종료한다.
	public void StopSearchEnemy() {
		isSearchingEnemy = false;

		human.humanFireControlSystem.StopSearchEnemy ();

		humanControl.IsSearchEnemy (false);
		human.humanFireControlSystem.weaponAimRay.gameObject.SetActive (false);
		human.humanAnimation.TakeDownWeapon ();
	}

	public void ShowParabola(Vector3 direction, float distance) {
		// Uses the same aim lock as SearchEnemy, but shows the throw arc instead of the aim ray
		// and raises no weapon.
		isSearchingEnemy = true;
		lookDirection = DirectionRotate (direction, -45);
		human.humanFireControlSystem.ShowParabola(lookDirection, distance);
		humanControl.IsSearchEnemy (true);
		human.humanFireControlSystem.parabola.gameObject.SetActive (true);
	}

	public void HideParabola() {
		isSearchingEnemy = false;
		human.humanFireControlSystem.HideParabola();
		humanControl.IsSearchEnemy (false);
		human.humanFireControlSystem.parabola.gameObject.SetActive (false);
	}

	/// <summary>
	/// Rotates the direction in the XZ plane by rotateAngle degrees (the constant is pi/180) and
	/// drops y, so the result always lies flat.
	/// </summary>
	Vector3 DirectionRotate(Vector3 inputDirection, float rotateAngle) {
		Vector3 resultDirection = Vector3.zero;

		float angle = 0.0174532924f * rotateAngle;
		resultDirection.x = inputDirection.x * Mathf.Cos (angle) - inputDirection.z * Mathf.Sin (angle);
		resultDirection.z = inputDirection.x * Mathf.Sin (angle) + inputDirection.z * Mathf.Cos (angle);

		return resultDirection;
	}

	/// <summary>
	/// Same rotation, but in the YZ plane; x is dropped.
	/// </summary>
	Vector3 DirectionRotateY(Vector3 inputDirection, float rotateAngle) {
		Vector3 resultDirection = Vector3.zero;

		float angle = 0.0174532924f * rotateAngle;
		resultDirection.y = inputDirection.y * Mathf.Cos (angle) - inputDirection.z * Mathf.Sin (angle);
		resultDirection.z = inputDirection.y * Mathf.Sin (angle) + inputDirection.z * Mathf.Cos (angle);

		return resultDirection;
	}

	public void GetOnCar() {
		human.GetOnCar_Request ();
	}

	public void GetOffCar() {
		human.GetOffCar_Request ();
	}

	public void PickItem() {
		human.PickItem_Request ();
	}

	public void UseCarTurbo() {
		// The car's turbo component decides whether the turbo may fire; only when it returns true
		// does the button start its 3 second reload and the car's UseTurbo run.
		if (human.nowCar != null && human.nowCar.carTurbo != null && human.nowCar.carTurbo.UseTurbo ()) {
			gameItemButtonCenter.carTurbo.GetComponent<GameItemButton> ().Reloading (3f);
			human.nowCar.UseTurbo ();
		}
	}

	public void UseCarJump() {
		// Same gating as the turbo: the jump button reloads for 3 seconds only when carJump.Jump
		// returns true.
		if (human.nowCar != null && human.nowCar.carJump != null && human.nowCar.carJump.Jump ()) {
			gameItemButtonCenter.carJump.GetComponent<GameItemButton> ().Reloading (3f);
			human.nowCar.Jump ();
		}
	}

	public void Jump() {
		humanControl.Jump ();
	}
}
