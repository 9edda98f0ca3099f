/*
 * Drives a humanoid Animator from gameplay calls for idling, running, jumping, falling down, being
 * airborne, shooting, raising weapons and reloading. Bools such as isIdle, isRun and isGrounded
 * write animator parameters only when their state changes, so repeated calls cost little. A
 * self-rescheduling visibility check gates the idle, run, jump and reload calls so off-screen
 * characters skip them. The weapon calls share lastUsingWeaponName, and timed Invokes (StopShot,
 * Reloaded, JumpStop) return parameters to their resting values.
 */
using UnityEngine;

public class HumanAnimation : MonoBehaviour
{
    [SerializeField]
    Animator animator;
    [SerializeField]
    bool isRun, isIdle, isWeapon, isGrounded;
    GameCamera gameCamera;
    bool visible;

    void Awake()
    {
        // Registers itself with the Human two levels up the hierarchy; visible is still false
        // here, so this Idle call returns at once, and the first visibility check runs 0.5 s
        // later.
        transform.parent.parent.GetComponent<Human>().humanAnimation = this;
        gameCamera = GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>();
        Idle();
        Invoke("CheckVisible", 0.5f);
    }

    void CheckVisible()
    {
        visible = GameCommonlyMethod.CheckVisible(transform);
        // The re-check interval grows with camera distance as floor(distance / 110) clamped to 1–3
        // seconds, e.g. 50 units gives 1 s, 250 gives 2 s and 500 gives 3 s.
        Invoke("CheckVisible", Mathf.Clamp(Mathf.FloorToInt((gameCamera.transform.position - transform.position).magnitude / 110f), 1, 3));
    }

    public void Idle()
    {
        if (visible == false)
            return;
        if (isIdle == false)
        {
            isIdle = true;
            isRun = false;
            animator.SetInteger("Animation_int", 0);
            // While a weapon is raised or a shot is recent, WeaponType_int is left alone;
            // otherwise the light weapons listed rest at 0 and every other weapon at 1.
            if (isTakingUpWeapon == false && isShotting == false)
            {
                switch (lastUsingWeaponName)
                {
                    case GameItemName.None:
                    case GameItemName.Pistol:
                    case GameItemName.Molotov:
                    case GameItemName.Revolver:
                    case GameItemName.SawnOffShotgun:
                        animator.SetInteger("WeaponType_int", 0);
                        break;
                    default:
                        animator.SetInteger("WeaponType_int", 1);
                        break;
                }
            }
            animator.SetFloat("Speed_f", 0f);
        }
    }
    public void SetWeaponType(GameItemName gameItemName)
    {
        lastUsingWeaponName = gameItemName;
    }
    /// <summary>
    /// Type 1 stays until TakeDownWeapon or StopShot picks the resting value again.
    /// </summary>
    public void TakeUpWeapon(GameItemName gameItemName)
    {
        isTakingUpWeapon = true;
        lastUsingWeaponName = gameItemName;
        animator.SetInteger("WeaponType_int", 1);
    }
    public void TakeDownWeapon()
    {
        isTakingUpWeapon = false;
        switch (lastUsingWeaponName)
        {
            case GameItemName.None:
            case GameItemName.Pistol:
            case GameItemName.Molotov:
            case GameItemName.Revolver:
            case GameItemName.SawnOffShotgun:
                animator.SetInteger("WeaponType_int", 0);
                break;
            default:
                animator.SetInteger("WeaponType_int", 1);
                break;
        }
    }
    public void Run()
    {
        if (visible == false)
            return;
        if (isRun == false)
        {
            isRun = true;
            isIdle = false;
            animator.SetFloat("Speed_f", 1f);
        }
    }
    public void Jump()
    {
        if (visible == false)
            return;
        animator.SetBool("Jump_b", true);
        // Jump_b is held true for only 0.1 s, so the animator sees a short pulse rather than a
        // lasting state.
        Invoke("JumpStop", 0.1f);
    }

    void JumpStop()
    {
        animator.SetBool("Jump_b", false);
    }

    public void FellDown()
    {
        animator.SetBool("DaoDi", true);
    }
    public void Stand()
    {
        animator.SetBool("DaoDi", false);
    }

    public void InAir()
    {
        if (isGrounded == true)
        {
            isGrounded = false;
            animator.SetBool("Grounded", false);
        }
    }
    public void OnGround()
    {
        if (isGrounded == false)
        {
            isGrounded = true;
            animator.SetBool("Grounded", true);
        }
    }

    bool isShotting = false, isTakingUpWeapon = false;
    GameItemName lastUsingWeaponName;
    int lastWeaponType_int, nowWeaponType_int;
    public void Shot(GameItemName gameItemName)
    {
        lastUsingWeaponName = gameItemName;
        animator.SetInteger("WeaponType_int", 1);
        isShotting = true;
        // Each shot restarts the 1 second window, so sustained fire keeps WeaponType_int at 1
        // until a second after the last shot.
        if (IsInvoking("StopShot"))
        {
            CancelInvoke("StopShot");
        }
        Invoke("StopShot", 1f);
    }

    void StopShot()
    {
        isShotting = false;
        switch (lastUsingWeaponName)
        {
            case GameItemName.None:
            case GameItemName.Pistol:
            case GameItemName.Molotov:
            case GameItemName.Revolver:
            case GameItemName.SawnOffShotgun:
                animator.SetInteger("WeaponType_int", 0);
                break;
            default:
                animator.SetInteger("WeaponType_int", 1);
                break;
        }
    }

    public void Reloading(GameItemName gameItemName, float reloadingTime)
    {
        if (visible == false)
            return;
        // Only these five weapons set a reload pose and Reload_b; any other weapon just restarts
        // the timer. A new reload cancels the pending Reloaded, so Reload_b clears reloadingTime
        // after the latest call.
        switch (gameItemName)
        {
            case GameItemName.Pistol:
                animator.SetInteger("WeaponType_int", 1);
                animator.SetBool("Reload_b", true);
                break;
            case GameItemName.Shotgun:
                animator.SetInteger("WeaponType_int", 4);
                animator.SetBool("Reload_b", true);
                break;
            case GameItemName.AK47:
                animator.SetInteger("WeaponType_int", 2);
                animator.SetBool("Reload_b", true);
                break;
            case GameItemName.RPG:
                animator.SetInteger("WeaponType_int", 8);
                animator.SetBool("Reload_b", true);
                break;
            case GameItemName.GatlingGun:
                animator.SetInteger("WeaponType_int", 9);
                animator.SetBool("Reload_b", true);
                break;
        }
        if (IsInvoking("Reloaded"))
        {
            CancelInvoke("Reloaded");
        }
        Invoke("Reloaded", reloadingTime);
    }

    public void Reloaded()
    {
        if (visible == false)
            return;
        animator.SetBool("Reload_b", false);
    }
}
