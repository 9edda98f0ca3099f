/*
 * Routes the HUD's touch input and button clicks to the local player's HumanPlayerControl, and
 * keeps the context buttons and control layouts consistent with each other. Each frame,
 * ButtonTouch polls touches. A touch that begins on a Button collider is tracked by its finger id
 * and pressed through PressButton, and it steers the button's optional joystick while it moves.
 * When the touch ends, a drop onto trash or reload is recorded and handed to ReleaseButton.
 * buttonLock lets only one item button be held at a time. Initialized must run before any button
 * or touch handling, since nearly every path goes through humanPlayerControl.
 */
using UnityEngine;

public class GameItemButtonCenter : MonoBehaviour {

    public EquipmentBackpackMenu equipmentBackpackMenu;
    public SuppliesShopMenu suppliesShopMenu;
    private HumanPlayerControl humanPlayerControl;
    public GameItemButton[] gameItemButtons;
    public NGUIGameObject getOnCarButton;
    public NGUIGameObject getOffCarButton;
    public NGUIGameObject carWasFullButton;
    public NGUIGameObject pickItemButton;
    public NGUIGameObject rescueButton;
    [SerializeField]
    private NGUIGameObject parachuteButton;
    [SerializeField]
    private NGUIGameObject trash_Button;
    /// <summary>
    /// Set in the Ended phase when the finger lifts over the trash button; ReleaseButton consumes
    /// it and clears it.
    /// </summary>
    private bool isDragOverOnTrash = false;
    [SerializeField]
    private NGUIGameObject reload_Button;
    /// <summary>
    /// Set in the Ended phase when the finger lifts over the reload button; ReleaseButton consumes
    /// it and clears it.
    /// </summary>
    private bool isDragOverOnReload = false;
    public NGUIGameObject carTurbo;
    public NGUIGameObject carJump;
    private bool isThrowDown;
    [SerializeField]
    private GameObject humanJoystickController;
    [SerializeField]
    private GameObject humanItemButtons;
    [SerializeField]
    private GameObject carController;
    [SerializeField]
    private GameObject carWeaponButton;
    [SerializeField]
    private PlayerCreater playerCreater;
    [SerializeField]
    private Airplane airplane;
    [SerializeField]
    private GameCamera gameCamera;
    public bool isTouching = false;
    /// <summary>
    /// True while one item button is held. buttonLockKey stores that button's index, and only a
    /// release with the same index clears the lock.
    /// </summary>
    private bool buttonLock = false;
    private int buttonLockKey = -1;
    /// <summary>
    /// fingerId of the touch that pressed a button, or -1 when there is none. Other fingers are
    /// ignored, so a second finger can't hijack the held button.
    /// </summary>
    private int touchingButtonID = -1;
    /// <summary>
    /// Index of the held button. 0 to 3 are the weapon colliders and 4 to 6 are the heal colliders.
    /// ClearTouchingButton sets it to -1.
    /// </summary>
    private int nowTouchButtonIndex;
    [SerializeField]
    private Camera nguiCamera;
    /// <summary>
    /// Last direction reported by the held button's joystick; Reset zeroes it on every mode change.
    /// </summary>
    public Vector3 moveDirection;
    private Joystick joystick;
    private RaycastHit rayHit;
    /// <summary>
    /// Starts true on each press and turns false once a non-grenade drag gets past the dead zone,
    /// so a plain tap auto-aims while a drag aims by hand.
    /// </summary>
    private bool autoAimNearest = false;
    /// <summary>
    /// Knob position right after the press; it is the origin for the canNotMove dead-zone test.
    /// </summary>
    private Vector3 beganTouchPosition;
    private bool canNotMove = false;
    private float lastSendTime;

    void Update() {
        ButtonTouch();
    }

    public void Initialized(HumanPlayerControl humanPlayerControl) {
        this.humanPlayerControl = humanPlayerControl;
    }

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset.
    /// </summary>
    private void Reset() {
        moveDirection = Vector3.zero;
    }

    /// <summary>
    /// buttonIndex indexes gameItemButtons directly, so it must fall within the array assigned in
    /// the inspector.
    /// </summary>
    public void UpdateItemButtonSprite(int buttonIndex, GameItemName gameBackpackItem) {
        gameItemButtons[buttonIndex].UpdateSprite(gameBackpackItem);
    }

    public void UpdateItemButtonCount(int buttonIndex, int count) {
        gameItemButtons[buttonIndex].UpdateCount(count);
    }

    public void UpdateItemButtonCount(int buttonIndex, int ownAmmunitionQuantity, int bandolierAmmunitionQuantity) {
        gameItemButtons[buttonIndex].UpdateCount(ownAmmunitionQuantity, bandolierAmmunitionQuantity);
    }

    public void UpdateItemButtonReloading(int buttonIndex, float loadTime) {
        gameItemButtons[buttonIndex].Reloading(loadTime);
    }

#region Button.
    /// <summary>
    /// Pick and get-on are exclusive: showing pick hides get-on, and ShowGetOnCarButton does the
    /// reverse.
    /// </summary>
    public void ShowPickItemButton() {
        pickItemButton.Show();
        HideGetOnCarButton();
    }

    public void HidePickItemButton() {
        pickItemButton.Hide();
    }

    public void ShowRescueButton() {
        // Skipped while the backpack is already rescuing. The isShow check avoids replaying the
        // show.
        if (!rescueButton.isShow && !humanPlayerControl.backpack.isRescuing) {
            rescueButton.Show();
        }
    }

    public void HideRescueButton() {
        if (rescueButton.isShow) {
            rescueButton.Hide();
        }
    }

    /// <summary>
    /// Get-on, get-off and car-full are exclusive, and each of their Show methods hides the other
    /// two.
    /// </summary>
    public void ShowGetOnCarButton() {
        getOnCarButton.Show();
        getOffCarButton.Hide();
        carWasFullButton.Hide();
        HidePickItemButton();
    }

    public void HideGetOnCarButton() {
        getOnCarButton.Hide();
    }

    /// <summary>
    /// Also the target of the delayed Invoke from GetOffCar. If human.nowCar is null by then, it
    /// only cancels pending calls to itself instead of showing anything.
    /// </summary>
    public void ShowGetOffCarButton() {
        if (humanPlayerControl.human.nowCar == null) {
            CancelInvoke("ShowGetOffCarButton");
        }
        else {
            getOnCarButton.Hide();
            getOffCarButton.Show();
            carWasFullButton.Hide();
        }
    }

    public void HideGetOffCarButton() {
        getOffCarButton.Hide();
    }

    public void ShowCarWasFullButton() {
        getOnCarButton.Hide();
        getOffCarButton.Hide();
        carWasFullButton.Show();
    }

    public void HideCarWasFullButton() {
        carWasFullButton.Hide();
    }

    /// <summary>
    /// Ignored while an item button is held.
    /// </summary>
    public void GetOnCar() {
        if (!buttonLock) {
            HideGetOnCarButton();
            humanPlayerControl.GetOnCar();
        }
    }

    /// <summary>
    /// The button is hidden now and offered again 10 seconds later through ShowGetOffCarButton.
    /// </summary>
    public void GetOffCar() {
        HideGetOffCarButton();
        humanPlayerControl.GetOffCar();
        Invoke("ShowGetOffCarButton", 10f);
    }

    /// <summary>
    /// A negative cooldown is clamped to 0, so -2 starts a zero-length reload and the button is
    /// usable almost at once.
    /// </summary>
    public void ShwoCarTurboButton(float time) {
        carTurbo.GetComponent<GameItemButton>().Reloading(time < 0 ? 0 : time);
        carTurbo.Show();
    }

    public void HideCarTurboButton() {
        carTurbo.Hide();
    }

    public void UseCarTurbo() {
        humanPlayerControl.UseCarTurbo();
    }

    public void ShwoCarJumpButton(float time) {
        carJump.GetComponent<GameItemButton>().Reloading(time < 0 ? 0 : time);
        carJump.Show();
    }

    public void HideCarJumpButton() {
        carJump.Hide();
    }

    public void UseCarJump() {
        humanPlayerControl.UseCarJump();
    }

    /// <summary>
    /// Ignored while an item button is held.
    /// </summary>
    public void PickItem() {
        if (!buttonLock) {
            HidePickItemButton();
            humanPlayerControl.PickItem();
        }
    }

    public void Rescue() {
        HideRescueButton();
        humanPlayerControl.backpack.Rescue();
    }

    /// <summary>
    /// BattleRoyaleMode jumps from the airplane. BattlefieldMode jumps from the Helicopter_RespawnPoint
    /// the human is parented under, so the human must sit under one in that mode. In both cases the
    /// camera then switches and the human starts parachuting.
    /// </summary>
    public void Parachuting() {
        if (GameManager.gameMode == GameMode.BattleRoyaleMode) {
            airplane.Jump();
        }
        else if (GameManager.gameMode == GameMode.BattlefieldMode) {
            humanPlayerControl.human.GetComponentInParent<Helicopter_RespawnPoint>().Jump();
        }

        gameCamera.ParachutingMode();
        humanPlayerControl.human.Parachuting();
    }

    public void Jump() {
        humanPlayerControl.Jump();
    }
#endregion

#region Button press control.
    /// <summary>
    /// Records which button owns the lock. ButtonUnlock ignores any other key, so a release from a
    /// different index can't free it.
    /// </summary>
    private void ButtonLock(int key) {
        buttonLock = true;
        buttonLockKey = key;
    }

    public void ButtonUnlock(int key) {
        if (key == buttonLockKey) {
            buttonLock = false;
            buttonLockKey = -1;
        }
    }

    /// <summary>
    /// Does nothing while another button holds the lock. Slot 0 shows trash only when
    /// IsOtherHandGun allows it, slots 1 to 3 show trash and reload, and 4 and up show only trash.
    /// For example, pressing 5 shows trash, hides reload and closes the sniper view.
    /// </summary>
    public void PressButton(int buttonIndex) {
        if (!buttonLock) {
            ButtonLock(buttonIndex);
            isTouching = true;
            if (buttonIndex == 0) {
                if (humanPlayerControl.backpack.IsOtherHandGun(buttonIndex)) {
                    trash_Button.Show();
                }
                else {
                    trash_Button.Hide();
                }

                reload_Button.Show();
            }
            else if (buttonIndex > 0 && buttonIndex < 4) {
                trash_Button.Show();
                reload_Button.Show();
            }
            else if (buttonIndex >= 4) {
                trash_Button.Show();
                reload_Button.Hide();
            }

            // A weapon slot is equipped the moment it is pressed. The pending delayed close is
            // cancelled before opening a sniper zoom; otherwise a close queued by the previous
            // release would shut the zoom that was just opened.
            if (buttonIndex >= 0 && buttonIndex < 4) {
                humanPlayerControl.human.humanFireControlSystem.ChangeWeapon(humanPlayerControl.backpack.gameBackpackItemInfos_Weapon[buttonIndex].weapon);
                if (humanPlayerControl.backpack.IsSniperRifle(buttonIndex)) {
                    CancelInvoke("DelayCloseSniperRifleMode");
                    gameCamera.SniperRifleMode_Open();
                    humanPlayerControl.humanControl.isSniperRifle = true;
                }
                else if (humanPlayerControl.backpack.IsSniperRifle2(buttonIndex)) {
                    CancelInvoke("DelayCloseSniperRifleMode");
                    gameCamera.SniperRifle2Mode_Open();
                    humanPlayerControl.humanControl.isSniperRifle = true;
                }
                else {
                    CancelInvoke("DelayCloseSniperRifleMode");
                    gameCamera.SniperRifleMode_Close();
                    humanPlayerControl.humanControl.isSniperRifle = false;
                }
            }
            else {
                CancelInvoke("DelayCloseSniperRifleMode");
                gameCamera.SniperRifleMode_Close();
                humanPlayerControl.humanControl.isSniperRifle = false;
            }

            // The joystick is kept so ButtonTouch can drive it until release. Buttons without one
            // leave it null and release with a center distance of 0.
            if (gameItemButtons[buttonIndex].joystick != null) {
                joystick = gameItemButtons[buttonIndex].joystick;
                joystick.Show();
            }
        }
    }

    /// <summary>
    /// Only the owning index unlocks; a release by any other index changes nothing.
    /// </summary>
    public void ReleaseButton(int buttonIndex, bool autoAimNearest, float joystickCenterDistance) {
        // 避免遊戲結束後被上一局遊戲的連續開火驅動。
        ButtonUnlock(buttonIndex);

        if (!buttonLock) {
            isTouching = false;
            trash_Button.GetComponent<NGUIGameObject>().Hide();
            reload_Button.GetComponent<NGUIGameObject>().Hide();
            humanPlayerControl.humanControl.isSniperRifle = false;
            gameCamera.SniperRifleMode_PauseAddSize();

            // Dropping on trash unloads the item. Indices below 4 are weapon slots and the rest
            // are heal slots shifted by 4, so 6 unloads heal slot 2.
            if (isDragOverOnTrash) {
                CancelInvoke("DelayCloseSniperRifleMode");
                isDragOverOnTrash = false;
                gameCamera.SniperRifleMode_Close();
                if (buttonIndex < 4) {
                    humanPlayerControl.backpack.UnloadWeapon(buttonIndex, false, 0, false);
                }
                else {
                    humanPlayerControl.backpack.UnloadHeal(buttonIndex - 4, false, 0, false);
                }
            }
            else if (isDragOverOnReload) {
                isDragOverOnReload = false;
                CancelInvoke("DelayCloseSniperRifleMode");
                gameCamera.SniperRifleMode_Close();
                humanPlayerControl.backpack.ReloadWeapon(buttonIndex);
            }
            else {
                // A normal release uses the item. Weapon slots keep the sniper view open a little
                // longer before DelayCloseSniperRifleMode shuts it: 1.5 s for SniperRifle2 and 0.8
                // s for the others.
                CancelInvoke("DelayCloseSniperRifleMode");
                if (buttonIndex < 4) {
                    if (humanPlayerControl.backpack.IsSniperRifle2(buttonIndex)) {
                        Invoke("DelayCloseSniperRifleMode", 1.5f);
                    }
                    else {
                        Invoke("DelayCloseSniperRifleMode", 0.8f);
                    }
                }
                humanPlayerControl.backpack.UseItem(buttonIndex, autoAimNearest, joystickCenterDistance);
            }
        }
    }
#endregion

    private void DelayCloseSniperRifleMode() {
        gameCamera.SniperRifleMode_Close();
    }

#region Weapon aim.
    private void SearchEnemy(Vector3 direction) {
        humanPlayerControl.SearchEnemy(direction);
    }

    private void StopSearchEnemy() {
        humanPlayerControl.StopSearchEnemy();
    }

    private void ShowParabola(Vector3 direction, float distance) {
        humanPlayerControl.ShowParabola(direction, distance);
    }

    private void HideParabola() {
        humanPlayerControl.HideParabola();
    }
#endregion

    /// <summary>
    /// While the backpack or shop menu is open, every held button is dropped without use and no
    /// touch reaches the HUD. suppliesShopMenu may be null here.
    /// </summary>
    private void ButtonTouch() {
        if (equipmentBackpackMenu.gameObject.activeSelf || (suppliesShopMenu != null && suppliesShopMenu.gameObject.activeSelf)) {
            ClearTouchingButton();
            return;
        }

        // Every touch is read by phase. After Began, only the finger stored in touchingButtonID is
        // followed, and a new Began is ignored while a finger is being tracked.
        for (int i = 0; i < Input.touchCount; i++) {
            switch (Input.GetTouch(i).phase) {
                case TouchPhase.Began:
                    if (touchingButtonID == -1) {
                        // Casts up to 50 units from the NGUI camera against the NGUI layer, and
                        // only colliders tagged Button count. The slot is then chosen by collider
                        // name, so renaming a button object breaks the mapping; a name that isn't
                        // listed leaves nowTouchButtonIndex as it was.
                        if (Physics.Raycast(nguiCamera.ScreenPointToRay(Input.GetTouch(i).position), out rayHit, 50, 1 << LayerMask.NameToLayer("NGUI")) && rayHit.collider.CompareTag("Button")) {
                            touchingButtonID = Input.GetTouch(i).fingerId;
                            isTouching = true;
                            autoAimNearest = true;

                            if (rayHit.collider.name == "GameItemButton0_Weapon") {
                                nowTouchButtonIndex = 0;
                            }
                            else if (rayHit.collider.name == "GameItemButton1_Weapon") {
                                nowTouchButtonIndex = 1;
                            }
                            else if (rayHit.collider.name == "GameItemButton2_Weapon") {
                                nowTouchButtonIndex = 2;
                            }
                            else if (rayHit.collider.name == "GameItemButton3_Weapon") {
                                nowTouchButtonIndex = 3;
                            }
                            else if (rayHit.collider.name == "GameItemButton4_Heal") {
                                nowTouchButtonIndex = 4;
                            }
                            else if (rayHit.collider.name == "GameItemButton5_Heal") {
                                nowTouchButtonIndex = 5;
                            }
                            else if (rayHit.collider.name == "GameItemButton6_Heal") {
                                nowTouchButtonIndex = 6;
                            }

                            PressButton(nowTouchButtonIndex);

                            if (joystick != null) {
                                if (!joystick.isInitialized) {
                                    joystick.Initialized();
                                }

                                // 避免按下扳機那一瞬間移動到武器把手開槍方向。
                                canNotMove = true;
                                // Feeding the touch point right away puts the knob under the
                                // finger, and that spot becomes the dead-zone origin.
                                moveDirection = joystick.UpdateJoystick_Moved(nguiCamera.ScreenToWorldPoint(Input.GetTouch(i).position));

                                beganTouchPosition = joystick.joystick_Texture2.position;
                            }
                        }
                    }
                    break;
                case TouchPhase.Moved:
                    if (Input.GetTouch(i).fingerId == touchingButtonID) {
                        if (joystick != null) {
                            moveDirection = joystick.UpdateJoystick_Moved(nguiCamera.ScreenToWorldPoint(Input.GetTouch(i).position));

                            if (canNotMove) {
                                // 移動量大於1已上時不可移動。
                                if ((beganTouchPosition - joystick.joystick_Texture2.position).sqrMagnitude >= 0.0025f) {
                                    // 0.0025 is a squared distance, so the knob must travel 0.05
                                    // units from its start before dragging counts.
                                    canNotMove = false;
                                }
                            }
                            else if (humanPlayerControl.backpack.IsGrenade(nowTouchButtonIndex)) {
                                // Grenades preview a throw arc instead of searching for targets.
                                // The joystick supplies the direction, and the knob's distance
                                // from the center supplies the range.
                                ShowParabola(moveDirection, joystick.GetCenterDistance());
                            }
                            else {
                                // Target search starts once the knob is 0.1 units from the base
                                // (0.1² = 0.01). Auto-aim is turned off even below that distance.
                                if ((joystick.joystick_Texture1.position - joystick.joystick_Texture2.position).sqrMagnitude >= 0.01f) {
                                    SearchEnemy(moveDirection);
                                }

                                autoAimNearest = false;
                            }
                        }
                    }
                    break;
                case TouchPhase.Ended:
                    // Order matters here. Tracking is cleared and the aim preview stops first. A
                    // lift over trash or reload then sets the flag that ReleaseButton reads.
                    // Finally, the joystick distance is sampled before the knob is reset.
                    if (Input.GetTouch(i).fingerId == touchingButtonID) {
                        isTouching = false;
                        touchingButtonID = -1;

                        if (nowTouchButtonIndex < 4) {
                            if (humanPlayerControl.backpack.IsGrenade(nowTouchButtonIndex)) {
                                HideParabola();
                            }
                            else {
                                StopSearchEnemy();
                            }
                        }

                        if (Physics.Raycast(nguiCamera.ScreenPointToRay(Input.GetTouch(i).position), out rayHit, 50, 1 << LayerMask.NameToLayer("NGUI")) && rayHit.collider.CompareTag("Button")) {
                            if (rayHit.collider.name == "GameItemButton_Trash") {
                                isDragOverOnTrash = true;
                            }
                            else if (rayHit.collider.name == "GameItemButton_Reload") {
                                isDragOverOnReload = true;
                            }
                        }

                        if (joystick != null) {
                            ReleaseButton(nowTouchButtonIndex, autoAimNearest, joystick.GetCenterDistance());

                            joystick.ResetPosition();
                            joystick.Hide();
                            joystick = null;
                        }
                        else {
                            ReleaseButton(nowTouchButtonIndex, autoAimNearest, 0);
                        }
                    }
                    break;
                case TouchPhase.Canceled:
                    // A cancelled touch stops the aim preview and drops all hold state without
                    // calling ReleaseButton, so no item is used.
                    if (Input.GetTouch(i).fingerId == touchingButtonID) {
                        if (nowTouchButtonIndex >= 0 && nowTouchButtonIndex < 4) {
                            if (humanPlayerControl.backpack.IsGrenade(nowTouchButtonIndex)) {
                                HideParabola();
                            }
                            else {
                                StopSearchEnemy();
                            }
                        }

                        ClearTouchingButton();
                    }
                    break;
            }
        }
    }

#region Mode change.
    /// <summary>
    /// Every mode zeroes moveDirection and turns carWeaponButton off. The driver gets only the car
    /// controller.
    /// </summary>
    public void DriverMode() {
        Reset();

        humanJoystickController.SetActive(false);
        humanItemButtons.SetActive(false);
        carController.SetActive(true);
        carWeaponButton.SetActive(false);
    }

    /// <summary>
    /// Passengers keep the item buttons but lose the movement joystick.
    /// </summary>
    public void PassengerMode() {
        Reset();

        humanJoystickController.SetActive(false);
        humanItemButtons.SetActive(true);
        carController.SetActive(false);
        carWeaponButton.SetActive(false);
    }

    public void HumanMode() {
        Reset();

        humanJoystickController.SetActive(true);
        humanItemButtons.SetActive(true);
        carController.SetActive(false);
        carWeaponButton.SetActive(false);
    }

    /// <summary>
    /// The movement joystick stays so the player can steer while falling; item buttons are off.
    /// </summary>
    public void ParachuteMode() {
        Reset();

        humanJoystickController.SetActive(true);
        humanItemButtons.SetActive(false);
        carController.SetActive(false);
        carWeaponButton.SetActive(false);
    }

    /// <summary>
    /// Every control group is off, and the parachute button is the only control shown.
    /// </summary>
    public void AirplaneMode() {
        Reset();

        humanJoystickController.SetActive(false);
        humanItemButtons.SetActive(false);
        carController.SetActive(false);
        carWeaponButton.SetActive(false);

        parachuteButton.Show();
    }
#endregion

    public void UnloadEquipment(int equipmentBackpackIndex) {
        humanPlayerControl.backpack.UnloadEquipment(equipmentBackpackIndex, 0, false);
    }

    /// <summary>
    /// Ends any hold without using an item. It unlocks regardless of key, detaches and hides the
    /// joystick, closes the sniper view and hides trash and reload. It runs every frame while a
    /// menu is open.
    /// </summary>
    public void ClearTouchingButton() {
        isTouching = false;
        touchingButtonID = -1;
        buttonLock = false;
        buttonLockKey = -1;

        if (joystick != null) {
            joystick.ResetPosition();
            joystick.Hide();
            joystick = null;
        }

        gameCamera.SniperRifleMode_Close();
        humanPlayerControl.humanControl.isSniperRifle = false;

        nowTouchButtonIndex = -1;
        trash_Button.Hide();
        reload_Button.Hide();
    }

    public void CloseEquipmentBackpackMenuAndSuppliesShopMenu() {
        equipmentBackpackMenu.CloseMenu();
        // Unity's bool conversion also treats a destroyed menu as absent.
        if (suppliesShopMenu) {
            suppliesShopMenu.CloseMenu();
        }
    }

    public void Attack() {
        SendChat(Localization.Get("Discover enemy!"));
    }

    public void Defend() {
        SendChat(Localization.Get("I need help!"));
    }

    public void Retreat() {
        SendChat(Localization.Get("Let's go!"));
    }

    /// <summary>
    /// Spaces are stripped before the blocked-word check, so spaced-out words are still caught. A
    /// hit replaces the whole message with a fixed text chosen by Localization.language.
    /// </summary>
    public void SendChat(string message) {
        if (SenesitiveWord.HasBlockWords(SenesitiveWord.RemoveChar(message, " "))) {
            if (Localization.language == "English") {
                message = "HAHA";
            }
            else {
                message = "喵喵喵?";
            }
        }
        
        // 不可超過一秒傳送頻道一次。
        if (Time.time - lastSendTime > 1 && message != string.Empty) {
            // The timestamp moves only when a message actually goes out. A message inside the
            // one-second window is dropped, not queued.
            lastSendTime = Time.time;
            // Fields are joined with |: name, network id, team id, army group id, and the message
            // text last.
            ChatHandler.Instance.Client.PublishMessage(PlayerInformation.MyRoomChannel, "#Message|" + PlayerInformation.MyName + "|" + PlayerInformation.GetPlayerNetworkID() + "|" + PlayerInformation.MyTeamID + "|" + PlayerInformation.MyArmyGroupID + "|" + message);
        }
    }
}
