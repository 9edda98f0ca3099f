/*
 * Moves a character with a CharacterController and turns its body toward a look direction. Move,
 * Look, Jump and AddExplosionForce only store state. UnityFixedUpdate turns that state into speed,
 * gravity, parachute descent and explosion push for the owning client, and rotates the body on
 * every client. CheckIsGroundedAndPlayAnimation samples ground contact on a frame interval and
 * passes it to the animation. ParachutingMode, OpenParrachuting and GroundMode switch between
 * falling and walking, and GetOnCar and GetOffCar hand aiming over to a car turret.
 */
using UnityEngine;

public class HumanControl : MonoBehaviour
{
    Human human;
    Rigidbody myRigidbody;
    Vector3 moveDirection;
    public Vector3 lookDirection;
    float nowMoveSpeed;
    bool isMove;
    bool isOpenFire;
    bool isSearchEnemy;
    bool isGetOnCar;
    bool test;
    [SerializeField]
    Transform body;
    Transform turret;
    PhotonView myPhotonView;
    [SerializeField]
    float moveSpeed = 8f;
    private CharacterController characterController;
    public Vector3 realMoveDirection;
    private bool isParachuting;
    private bool isOpenParachute;
    public bool isSniperRifle, inWater;
    /// <summary>
    /// Set by the first speed report, so gameManager.Cheat is called at most once.
    /// </summary>
    bool ic;
    /// <summary>
    /// Vertical speed in walking mode: positive after Jump, lowered by gravity each fixed step, and
    /// reset on landing.
    /// </summary>
    private float downForce;

    public bool isGrounded;
    /// <summary>
    /// Knock-back velocity from AddExplosionForce, added to movement and decayed each fixed step.
    /// </summary>
    Vector3 explosionForce;

    void Awake()
    {
        human = GetComponent<Human>();
        myRigidbody = gameObject.GetComponent<Rigidbody>();
        characterController = gameObject.GetComponent<CharacterController>();
        myPhotonView = GetComponent<PhotonView>();
    }

    public void Reset()
    {
        realMoveDirection = Vector3.zero;
        downForce = 0f;
        inWater = false;
        isSniperRifle = false;
    }

    public void UnityFixedUpdate()
    {
        // Nothing moves while on the plane or in a car; only the owner computes movement, and
        // remote copies only rotate the body.
        if (human.onPlane == false && human.nowCar == null)
        {
            if (human.isMine)
            {
                if (isMove == true)
                {
                    // Speed is the clamped percentage times moveSpeed, e.g. 100% with a 20%
                    // slowdown gives 80 × 0.01 × 8 = 6.4; falling down halves that to 3.2 and
                    // water halves it again to 1.6 (character 17 keeps 90% in water). A sniper
                    // rifle fixes the base at 3 before those factors.
                    nowMoveSpeed = Mathf.Clamp((int)human.humanProperty.moveSpeedPercent - human.humanStatus.slowDownPercent, 5, 161) * 0.01f * moveSpeed;
                    if (isSniperRifle == true)
                    {
                        nowMoveSpeed = 3f;
                    }
                    if (human.isFellDown == true)
                    {
                        nowMoveSpeed *= 0.5f;
                    }
                    if (inWater == true)
                    {
                        if (human.usingCharacter == 17)
                        {
                            nowMoveSpeed *= 0.9f;
                        }
                        else
                            nowMoveSpeed *= 0.5f;
                    }
                }
                else
                {
                    // With no input the direction is zeroed, so the leftover nowMoveSpeed has no
                    // effect.
                    moveDirection = Vector3.zero;
                }
                if (ic == false && nowMoveSpeed > 161f)
                {
                    ic = true;
                    human.gameManager.Cheat(13);
                    return;
                }
                if (isParachuting == false)
                {
                    realMoveDirection.x = moveDirection.x * nowMoveSpeed + explosionForce.x;
                    realMoveDirection.z = moveDirection.z * nowMoveSpeed + explosionForce.z;
                    // Movement is skipped once the game has ended, but gravity and decay still
                    // run.
                    if (GameManager.gameState != GameState.End)
                        characterController.Move(realMoveDirection * Time.fixedDeltaTime);
                    // The new vertical value is written after Move, so it takes effect on the next
                    // fixed step. Gravity is 40 per second (5 for character 16); landing resets it
                    // only while it is negative, so a fresh jump's positive value survives the
                    // grounded frame.
                    if (characterController.isGrounded && downForce < 0f)
                    {
                        downForce = 0f;
                    }
                    else
                    {
                        if (human.usingCharacter == 16)
                        {
                            downForce -= 5 * Time.fixedDeltaTime;
                        }
                        else
                            downForce -= 40 * Time.fixedDeltaTime;
                    }
                    realMoveDirection.y = downForce + explosionForce.y;
                }
                else
                {
                    // Parachute drift is input × 50 with values above 30 capped, e.g. 0.8 gives
                    // 40, capped to 30.
                    realMoveDirection.x = moveDirection.x * 50f > 30f ? 30f : moveDirection.x * 50f;
                    realMoveDirection.z = moveDirection.z * 50f > 30f ? 30f : moveDirection.z * 50f;
                    // Before the chute opens, the vertical speed keeps dropping by 40 per second
                    // of free fall.
                    if (isOpenParachute == true)
                    {
                        if (human.usingParachute == 2)
                        {
                            // Parachute type 2 sinks faster from higher up, with height clamped to
                            // 0–250, e.g. at 100 the speed is -3.5 - 11.2 = -14.7 and at 250 it is
                            // -31.5.
                            realMoveDirection.y = -3.5f - 0.112f * (transform.position.y < 0f ? 0f : transform.position.y > 250f ? 250f : transform.position.y);
                        }
                        else
                        {
                            // Other parachutes fall at a steady 15 per second and switch to ground
                            // mode on touching down below height 100.
                            if (characterController.isGrounded == true && transform.position.y < 100f)
                            {
                                GroundMode();
                            }
                            else
                                realMoveDirection.y = -15f;
                        }
                    }
                    else
                        realMoveDirection.y -= 40 * Time.fixedDeltaTime;
                    if (GameManager.gameState != GameState.End)
                        characterController.Move(realMoveDirection * Time.fixedDeltaTime);
                }

                // The explosion push fades toward zero twice as fast on the ground, e.g. with a
                // 0.02 s step it loses 4% per step grounded and 2% airborne; it snaps to zero
                // below a squared length of 0.01.
                if (explosionForce.sqrMagnitude != 0)
                {
                    if (isGrounded == true)
                    {
                        explosionForce = Vector3.Lerp(explosionForce, Vector3.zero, Time.fixedDeltaTime * 2f);
                    }
                    else
                        explosionForce = Vector3.LerpUnclamped(explosionForce, Vector3.zero, Time.fixedDeltaTime);
                    if (explosionForce.sqrMagnitude < 0.01f)
                    {
                        explosionForce = Vector3.zero;
                    }
                }
            }
            // The body eases toward lookDirection at 10 × step per update and is kept to yaw only;
            // while firing or searching an enemy this is skipped, so the snap rotation from
            // LookAtOnce holds.
            if (isSearchEnemy == false && isOpenFire == false && human.isShowBody == true)
            {
                body.rotation = Quaternion.Lerp(body.rotation, Quaternion.FromToRotation(Vector3.forward, lookDirection), Time.fixedDeltaTime * 10f);
                body.localEulerAngles = new Vector3(0f, body.localEulerAngles.y, 0f);
            }
        }
    }
    public void CheckIsGroundedAndPlayAnimation()
    {
        if (human.isMine)
        {
            // The owner samples every 2nd frame and remote copies every 8th; the ray starts 0.5
            // above the position and reaches 0.7 down, so ground up to 0.2 below still counts.
            if (Time.frameCount % 2 == 0)
            {
                if (characterController.isGrounded || Physics.Raycast(transform.position + Vector3.up * 0.5f, -Vector3.up, 0.7f))
                {
                    if (human.humanAnimation != null)
                    {
                        human.humanAnimation.OnGround();
                    }
                    isGrounded = true;
                }
                else
                {
                    if (human.humanAnimation != null)
                    {
                        human.humanAnimation.InAir();
                    }
                    isGrounded = false;
                }
            }
        }
        else if (Time.frameCount % 8 == 0)
        {
            if (characterController.isGrounded || Physics.Raycast(transform.position + Vector3.up * 0.5f, -Vector3.up, 0.7f))
            {
                if (human.humanAnimation != null)
                {
                    human.humanAnimation.OnGround();
                }
                isGrounded = true;
            }
            else
            {
                if (human.humanAnimation != null)
                {
                    human.humanAnimation.InAir();
                }
                isGrounded = false;
            }
        }
    }

    public void Move(Vector3 _moveDirection, bool isMove)
    {
        if (isParachuting == false)
        {
            this.isMove = isMove;
            moveDirection = _moveDirection;
        }
        else
        {
            this.isMove = true;
            // While parachuting, input always counts as moving, and the direction eases toward the
            // new input by fixedDeltaTime instead of being replaced.
            moveDirection = Vector3.Lerp(moveDirection, _moveDirection, Time.fixedDeltaTime);
        }
    }

    public void Look(Vector3 lookDirection)
    {
        this.lookDirection = lookDirection;
    }

    public void Jump()
    {
        // Only sets the vertical speed (12, or 4 for character 16); UnityFixedUpdate applies it on
        // the next steps.
        if (characterController.isGrounded || Physics.Raycast(transform.position + Vector3.up * 0.5f, -Vector3.up, 0.7f))
        {
            if (human.usingCharacter == 16)
            {
                downForce = 4f;
            }
            else
                downForce = 12f;
        }
    }

    public void LookAtOnce(Vector3 lookDirection)
    {
        this.lookDirection = lookDirection;
        // On foot the body snaps; in a car the turret passed to GetOnCar snaps instead.
        if (isGetOnCar == false)
        {
            body.rotation = Quaternion.FromToRotation(Vector3.forward, lookDirection);
            body.localEulerAngles = new Vector3(0f, body.localEulerAngles.y, 0f);
        }
        else
        {
            turret.rotation = Quaternion.FromToRotation(Vector3.forward, lookDirection);
            turret.localEulerAngles = new Vector3(0f, turret.localEulerAngles.y, 0f);
        }
    }

    public void OpenFire()
    {
        isOpenFire = true;
        CancelInvoke("StopFire");
        // Each call keeps isOpenFire true for another 0.5 s, which pauses the eased body rotation.
        Invoke("StopFire", 0.5f);
    }

    void StopFire()
    {
        isOpenFire = false;
    }

    public void IsSearchEnemy(bool _isSearchEnemy)
    {
        isSearchEnemy = _isSearchEnemy;
    }

    public void Dead()
    {
    }

    public void GetOnCar(Transform _turret)
    {
        isGetOnCar = true;
        turret = _turret;
        // Vertical speed is cleared and the component disabled while riding; GetOffCar re-enables
        // it.
        realMoveDirection.y = 0f;
        enabled = false;
    }
    public void GetOffCar()
    {
        isGetOnCar = false;
        turret = null;
        enabled = true;
    }

    public void ParachutingMode()
    {
        isParachuting = true;
        isOpenParachute = false;
    }

    public void OpenParrachuting()
    {
        isOpenParachute = true;
    }

    public void GroundMode()
    {
        isParachuting = false;
        human.Ground();
    }
    public void GroundMode_Apollo(Vector3 pos, Vector3 ea)
    {
        isParachuting = false;
        human.Ground_Apollo(pos, ea);
    }

    public void AddExplosionForce(Vector3 explosionPosition, float explosionRadius, float force)
    {
        if (human.isMine == false)
            return;

        float distance = (explosionPosition - transform.position).magnitude;

        isGrounded = false;
        // The push points from a spot 2.2 below the explosion toward the character, which tilts it
        // upward. Its strength is force × (1 − d/7)², e.g. d = 3.5 gives 0.25 × force. isGrounded
        // is cleared so the slower airborne decay applies until the next ground check.
        explosionForce = (transform.position - (explosionPosition + Vector3.down * 2.2f)).normalized * (force * ((1 - distance * 0.14285715f) * (1 - distance * 0.14285715f)));
    }
}
