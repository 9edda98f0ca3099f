/*
 * Tracks the nearest usable car, pickup item and downed teammate that enter this trigger, and
 * turns the matching on-screen buttons on or off for the local player. The trigger enter and exit
 * callbacks fill and clear the three nearest fields. Update reads those fields every frame to
 * drive the button center, and flags remember which buttons are already shown so show or hide
 * calls happen only on changes. CloseTrigger and OpenTrigger deactivate and reactivate the object,
 * and OpenTrigger's timestamp holds back the get-on button.
 */
using UnityEngine;

public class HumanActionTrigger : MonoBehaviour
{
    public Human human;
    public Car nearestCar;
    bool isShowingGetOnCarButton, isShowingCarWasFullButton;
    public Transform nearestItem;
    bool isShowingPickItemButton;
    public Human nearestTeammate;
    bool isShowingRescueButton;
    /// <summary>
    /// Set by OpenTrigger; Update waits 2 seconds from this time before offering the get-on button,
    /// e.g. reopened at 10.0 s, the button can appear from 12.0 s.
    /// </summary>
    float lastGetOffCarTime;
    HumanPlayerControl humanPlayerControl;
    // Start is called before the first frame update
    void Start()
    {
        // Remote copies switch this component off so only the owning client runs Update; trigger
        // messages still reach a disabled behaviour, which is why the callbacks recheck isMine.
        if (human.isMine == true)
        {
            humanPlayerControl = human.GetComponent<HumanPlayerControl>();
        }
        else
            enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (human.isMine == true)
        {
            switch (other.tag)
            {
                case "CarBody":
                    // Colliders tagged CarBody hang under the car's rigidbody, so the Car is read
                    // through attachedRigidbody; destroyed cars are ignored.
                    Car tempCar = other.attachedRigidbody.GetComponent<Car>();
                    if (tempCar.beDestroy == false)
                    {
                        // Hide the previous car's label first so at most one car description is
                        // shown and the newest car entered wins; the label size scales with camera
                        // size, e.g. size 30 gives 30 × 0.2166 ≈ 6.5.
                        if (nearestCar != null)
                        {
                            nearestCar.GetComponent<ItemDescription>().Hide();
                        }
                        nearestCar = tempCar;
                        ItemDescription temp = nearestCar.GetComponent<ItemDescription>();
                        temp.UpdatePosition();
                        temp.Show(human.gameCamera.size * 0.2166f);
                    }
                    break;
                case "Item":
                    if (nearestItem)
                    {
                        nearestItem.GetComponent<ItemDescription>().Hide();
                    }
                    nearestItem = other.transform;
                    nearestItem.GetComponent<ItemDescription>().Show(human.gameCamera.size * 0.2166f);
                    break;
                case "Human":
                    // Only the first living, fallen teammate is kept; others entering while one is
                    // held are ignored until that one leaves.
                    if (nearestTeammate == null)
                    {
                        Human tempHuman = other.attachedRigidbody.GetComponent<Human>();
                        if (tempHuman.dead == false && tempHuman.isFellDown == true)
                        {
                            nearestTeammate = tempHuman;
                        }
                    }
                    break;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (human.isMine == true)
        {
            switch (other.tag)
            {
                case "CarBody":
                    // Rigidbody transforms are compared so that leaving some other car does not
                    // clear the current one.
                    if (nearestCar != null && other.attachedRigidbody.transform == nearestCar.transform)
                    {
                        nearestCar.GetComponent<ItemDescription>().Hide();
                        nearestCar = null;
                    }
                    break;
                case "Item":
                    if (other.transform == nearestItem)
                    {
                        nearestItem.GetComponent<ItemDescription>().Hide();
                        nearestItem = null;
                    }
                    break;
                case "Human":
                    if (nearestTeammate != null && other.attachedRigidbody.transform == nearestTeammate.transform)
                    {
                        nearestTeammate = null;
                    }
                    break;
            }
        }
    }

    public void Update()
    {
        if (human.isMine)
        {
            // Car buttons: the get-on button is offered when a seat is free and 2 seconds have
            // passed since OpenTrigger, the full-car button replaces it when HasEnptySeat returns
            // -1, and both are hidden once no car is near.
            if (nearestCar != null)
            {
                if (nearestCar.beDestroy == false)
                {
                    if (nearestCar.HasEnptySeat() != -1)
                    {
                        if (isShowingGetOnCarButton == false && Time.time - lastGetOffCarTime >= 2f)
                        {
                            isShowingGetOnCarButton = true;
                            human.humanPlayerControl.gameItemButtonCenter.ShowGetOnCarButton();
                        }
                    }
                    else
                    {
                        if (isShowingCarWasFullButton == false)
                        {
                            isShowingCarWasFullButton = true;
                            isShowingGetOnCarButton = false;
                            human.humanPlayerControl.gameItemButtonCenter.ShowCarWasFullButton();
                        }
                    }
                }
            }
            else
            {
                if (isShowingGetOnCarButton == true)
                {
                    isShowingGetOnCarButton = false;
                    human.humanPlayerControl.gameItemButtonCenter.HideGetOnCarButton();
                }
                if (isShowingCarWasFullButton == true)
                {
                    isShowingCarWasFullButton = false;
                    human.humanPlayerControl.gameItemButtonCenter.HideCarWasFullButton();
                }
            }

            // The item counts only while its object is active, so an item deactivated while in
            // range hides the button without any trigger exit.
            if (nearestItem != null && nearestItem.gameObject.activeSelf == true)
            {
                if (isShowingPickItemButton == false)
                {
                    isShowingPickItemButton = true;
                    human.humanPlayerControl.gameItemButtonCenter.ShowPickItemButton();
                }
            }
            else
            {
                if (isShowingPickItemButton == true)
                {
                    isShowingPickItemButton = false;
                    human.humanPlayerControl.gameItemButtonCenter.HidePickItemButton();
                }
            }

            // The rescue button has no flag, so show or hide is sent every frame; the teammate is
            // rechecked because they may die or stand up while still in range.
            if (nearestTeammate != null && nearestTeammate.dead == false && nearestTeammate.isFellDown == true)
            {
                human.humanPlayerControl.gameItemButtonCenter.ShowRescueButton();
            }
            else
            {
                human.humanPlayerControl.gameItemButtonCenter.HideRescueButton();
            }
        }
    }

    /// <summary>
    /// Deactivating the object stops Update; the nearest fields are cleared so stale targets are
    /// not reused when OpenTrigger runs again.
    /// </summary>
    public void CloseTrigger()
    {
        isShowingGetOnCarButton = false;
        gameObject.SetActive(false);
        nearestCar = null;
        nearestItem = null;
        nearestTeammate = null;
    }

    public void OpenTrigger()
    {
        lastGetOffCarTime = Time.time;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears the targets only, leaving the button flags and the object's active state as they are.
    /// </summary>
    public void Reset()
    {
        nearestCar = null;
        nearestItem = null;
        nearestTeammate = null;
    }
}
