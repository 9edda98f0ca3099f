/*
 * Drives one wheel's visual and audio effects from a per-frame call to UpdateWheelEffect. That
 * call runs, in order: skid detection; a downward raycast that sets isGrounded and a surface code
 * from the hit collider's tag; wheel-model placement; the skid mark and its looping sound; and the
 * surface trail. Skid detection runs before the raycast, so it reads the ground state from the
 * previous call. The surface code OnWhat is compared with OnWhat_Old, so surface trails are
 * swapped only when the surface changes. When a Motorbike is assigned, only wheels marked left
 * move the model or spawn trails, and they do so at the bike's anchor points.
 */
using UnityEngine;

/// <summary>
/// The attribute only guarantees that the component exists. The wheelCollider field must still
/// reference a collider before Awake runs, because Awake reads its center directly.
/// </summary>
[RequireComponent(typeof(WheelCollider))]
public class Wheel : MonoBehaviour {
    public WheelCollider wheelCollider;
    public Transform wheelModel;

    public AudioClip brakeSound;
    /// <summary>
    /// Looping skid sound returned by AudioManager. It is set only between PlayBreakSound and the
    /// destruction of its GameObject.
    /// </summary>
    private AudioSource brake_AudioSource;

    [SerializeField]
    private GameObject wheelTrail_Prefab;
    /// <summary>
    /// Skid mark currently parented to this wheel. It is cleared when the mark is detached, so the
    /// next skid creates a new one.
    /// </summary>
    private GameObject wheelTrail;

    /// <summary>
    /// Written by WheelSkid and read by WheelEffect in the same update.
    /// </summary>
    private bool isSkid = false;
    private Transform myTransform;
    private Camera mainCam;
    private SimpleCarController simpleCarController;
    private Rigidbody myRigidbody;

    /// <summary>
    /// Comes from the raycast in SuspensionDistance, not from WheelCollider.isGrounded.
    /// </summary>
    public bool isGrounded;

    [SerializeField]
    private GameObject lawn1Trail_Prefab;
    [SerializeField]
    private GameObject lawn2Trail_Prefab;
    [SerializeField]
    private GameObject lawn3Trail_Prefab;
    [SerializeField]
    private GameObject lawn4Trail_Prefab;
    [SerializeField]
    private GameObject snow1Trail_Prefab;
    [SerializeField]
    private GameObject desert1Trail_Prefab;
    [SerializeField]
    private GameObject desert2Trail_Prefab;
    [SerializeField]
    private GameObject desert3Trail_Prefab;
    [SerializeField]
    private GameObject desert4Trail_Prefab;
    [SerializeField]
    private GameObject desert5Trail_Prefab;

    /// <summary>
    /// Surface trail that currently follows this wheel. It is replaced whenever the surface code
    /// changes.
    /// </summary>
    [SerializeField]
    private GameObject nowTrail;

    /// <summary>
    /// Surface codes stored in OnWhat. OnSky means the downward raycast hit nothing.
    /// </summary>
    private const int OnSky = -1;
    private const int OnRoad = 0;

    private const int OnLawn1 = 1;
    private const int OnLawn2 = 2;
    private const int OnLawn3 = 3;
    private const int OnLawn4 = 4;
    private const int OnSnow1 = 5;
    private const int OnDesert1 = 6;
    private const int OnDesert2 = 7;
    private const int OnDesert3 = 8;
    private const int OnDesert4 = 9;
    private const int OnDesert5 = 10;
    /// <summary>
    /// Trail has no case for OnWater, so water leaves no surface trail, the same as road and sky.
    /// </summary>
    private const int OnWater = 11;

    private bool visible = true;
    /// <summary>
    /// Both fields start at OnSky, so no trail spawns until the first raycast reports a different
    /// surface.
    /// </summary>
    private int OnWhat = OnSky;
    private int OnWhat_Old = OnSky;
    private bool isBrake;

    void Awake() {
        myTransform = transform;
        // The controller is looked up on the hierarchy root, so the wheel must sit under an object
        // carrying SimpleCarController. The Rigidbody is taken from that same object.
        simpleCarController = myTransform.root.GetComponent<SimpleCarController>();
        myRigidbody = simpleCarController.GetComponent<Rigidbody>();

        // The collider's resting center height. Hovercraft wheels restore it whenever they are not
        // over River.
        originCenterY = wheelCollider.center.y;
    }
    public void UpdateWheelEffect(bool isBrake, float currentVelocity, float currentSteerAngle) {
        // Runs before SuspensionDistance, so the isGrounded check inside WheelSkid uses the value
        // from the previous call.
        WheelSkid(currentVelocity, currentSteerAngle);

        this.isBrake = isBrake;

        // Refreshes isGrounded, suspensionDistance and OnWhat. Model placement and Trail below
        // depend on these values.
        SuspensionDistance();

        // Hovercraft wheels get no model placement and no skid mark or skid sound, but Trail still
        // spawns surface trails for them.
        if (!isHovercraft) {
            if (wheelModel != null) {
                UpdateWheelModel();
            }
            WheelEffect(isBrake);
        }

        Trail();
    }
    private void UpdateWheelModel() {
        // The model sits below the wheel origin by the ray hit distance minus the radius. For
        // example, a hit at 0.5 with radius 0.4 puts the model 0.1 below the origin.
        if (isGrounded) {
            if (motorbike == null) {
                wheelModel.position = myTransform.position - new Vector3(0f, suspensionDistance - wheelCollider.radius, 0f);
            }
            else if (isLeftWheel && isFrontWheel) {
                wheelModel.position = motorbike.frontWheelPoint.position - new Vector3(0f, suspensionDistance - wheelCollider.radius, 0f);
            }
            else if (isLeftWheel && !isFrontWheel) {
                wheelModel.position = motorbike.backWheelPoint.position - new Vector3(0f, suspensionDistance - wheelCollider.radius, 0f);
            }
        }
        else {
            if (motorbike == null) {
                // The airborne target is offset by radius minus suspension distance minus center
                // y. For example, 0.4 - 0.3 - 0.1 gives 0, which is the wheel origin. Lerp clamps
                // t to 0..1, so once Time.time passes 0.2 the model is placed directly at the
                // target.
                wheelModel.position = Vector3.Lerp(wheelModel.position, myTransform.position - new Vector3(0, wheelCollider.radius - wheelCollider.suspensionDistance - wheelCollider.center.y, 0), Time.time * 5);
            }
            else if (isLeftWheel && isFrontWheel) {
                // On a motorbike the interpolation starts from the bike's anchor point rather than
                // from the model's current position.
                wheelModel.position = Vector3.Lerp(motorbike.frontWheelPoint.position, motorbike.frontWheelPoint.position - new Vector3(0, wheelCollider.radius - wheelCollider.suspensionDistance - wheelCollider.center.y, 0), Time.time * 5);
            }
            else if (isLeftWheel && !isFrontWheel) {
                wheelModel.position = Vector3.Lerp(motorbike.backWheelPoint.position, motorbike.backWheelPoint.position - new Vector3(0, wheelCollider.radius - wheelCollider.suspensionDistance - wheelCollider.center.y, 0), Time.time * 5);
            }
        }
    }

    /// <summary>
    /// Recomputed on every raycast, because suspension distance and center can change at runtime.
    /// </summary>
    private float rayLength;
    private float originCenterY;
    public bool isLeftWheel;
    public bool isFrontWheel;
    [SerializeField]
    private bool isHovercraft;
    [SerializeField]
    private float inWaterCenterY;
    [SerializeField]
    private Motorbike motorbike;

    /// <summary>
    /// Reused by every raycast. Only hit.distance and hit.collider are read.
    /// </summary>
    private RaycastHit hit;
    /// <summary>
    /// Measured distance from the wheel origin to the ground hit. This is not the collider's
    /// suspensionDistance setting.
    /// </summary>
    private float suspensionDistance;
    /// <summary>
    /// Only y is ever written, so assigning it to the collider also sets the center's x and z to
    /// zero.
    /// </summary>
    Vector3 center = Vector3.zero;
    private void SuspensionDistance() {
        // The ray reaches from the wheel origin to just past the bottom of the fully extended
        // wheel. For example, radius 0.4 + suspension 0.3 - center 0.1 gives 0.6.
        rayLength = wheelCollider.radius + wheelCollider.suspensionDistance - wheelCollider.center.y;

        // Cast along the wheel's local down, so a tilted car probes along its own axis rather than
        // straight down in world space.
        if (Physics.Raycast(myTransform.position, -myTransform.up, out hit, rayLength)) {
            isGrounded = true;
            suspensionDistance = hit.distance;

            // Tags are checked in order. A hit on a collider with none of these tags sets
            // isGrounded but leaves OnWhat at its previous value.
            if (hit.collider.CompareTag("Road")) {
                OnWhat = OnRoad;
                if (isHovercraft) {
                    center.y = originCenterY;
                    wheelCollider.center = center;
                }
            }
            else if (hit.collider.CompareTag("Lawn1") || hit.collider.CompareTag("Mountain")) {
                // Mountain shares the Lawn1 code and therefore the lawn1 trail.
                OnWhat = OnLawn1;
                if (isHovercraft) {
                    center.y = originCenterY;
                    wheelCollider.center = center;
                }
            }
            else if (hit.collider.CompareTag("Lawn2")) {
                OnWhat = OnLawn2;
                if (isHovercraft) {
                    center.y = originCenterY;
                    wheelCollider.center = center;
                }
            }
            else if (hit.collider.CompareTag("Snow1")) {
                OnWhat = OnSnow1;
                if (isHovercraft) {
                    center.y = originCenterY;
                    wheelCollider.center = center;
                }
            }
            else if (hit.collider.CompareTag("Desert1") || hit.collider.CompareTag("Sandbeach")) {
                // Sandbeach shares the Desert1 code and therefore the desert1 trail.
                OnWhat = OnDesert1;
                if (isHovercraft) {
                    center.y = originCenterY;
                    wheelCollider.center = center;
                }
            }
            else if (hit.collider.CompareTag("Desert2")) {
                OnWhat = OnDesert2;
                if (isHovercraft) {
                    center.y = originCenterY;
                    wheelCollider.center = center;
                }
            }
            else if (hit.collider.CompareTag("Desert3")) {
                OnWhat = OnDesert3;
                if (isHovercraft) {
                    center.y = originCenterY;
                    wheelCollider.center = center;
                }
            }
            else if (hit.collider.CompareTag("Desert4")) {
                OnWhat = OnDesert4;
                if (isHovercraft) {
                    center.y = originCenterY;
                    wheelCollider.center = center;
                }
            }
            else if (hit.collider.CompareTag("Desert5")) {
                OnWhat = OnDesert5;
                if (isHovercraft) {
                    center.y = originCenterY;
                    wheelCollider.center = center;
                }
            }
            else if (hit.collider.CompareTag("River")) {
                OnWhat = OnWater;
                if (isHovercraft) {
                    // Over River a hovercraft wheel moves its collider center to inWaterCenterY.
                    // Every other surface, and the airborne case, put it back at originCenterY.
                    center.y = inWaterCenterY;
                    wheelCollider.center = center;
                }
            }
        }
        else {
            // No hit within rayLength counts as airborne. The OnSky code makes Trail drop any
            // current surface trail.
            isGrounded = false;
            OnWhat = OnSky;

            if (isHovercraft) {
                center.y = originCenterY;
                wheelCollider.center = center;
            }
        }
    }

    private void Trail() {
        if (visible) {
            // Acts only on a change of surface, so a trail is spawned once per surface rather than
            // once per frame.
            if (OnWhat_Old != OnWhat) {
                OnWhat_Old = OnWhat;

                // The old trail is detached so it stays where it was instead of following the
                // wheel, then destroyed one second later.
                if (nowTrail) {
                    nowTrail.transform.parent = null;
                    Destroy(nowTrail, 1f);
                }

                switch (OnWhat) {
                    // Road, water and sky spawn nothing. Only the old trail is released.
                    case OnRoad:
                        break;
                    case OnLawn1:
                        if (lawn1Trail_Prefab) {
                            if (motorbike == null) {
                                // Spawned with the prefab's own rotation in world space, then
                                // parented so it follows the wheel.
                                nowTrail = Instantiate(lawn1Trail_Prefab, myTransform.position, Quaternion.Euler(lawn1Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && isFrontWheel) {
                                // Motorbike trails spawn at the bike's smoke points. Only left
                                // wheels spawn them, so each bike wheel gets a single trail.
                                nowTrail = Instantiate(lawn1Trail_Prefab, motorbike.frontWheelSmokePoint.position, Quaternion.Euler(lawn1Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && !isFrontWheel) {
                                nowTrail = Instantiate(lawn1Trail_Prefab, motorbike.backWheelSmokePoint.position, Quaternion.Euler(lawn1Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                        }
                        break;
                    case OnLawn2:
                        if (lawn2Trail_Prefab) {
                            if (motorbike == null) {
                                nowTrail = Instantiate(lawn2Trail_Prefab, myTransform.position, Quaternion.Euler(lawn2Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && isFrontWheel) {
                                nowTrail = Instantiate(lawn2Trail_Prefab, motorbike.frontWheelSmokePoint.position, Quaternion.Euler(lawn2Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && !isFrontWheel) {
                                nowTrail = Instantiate(lawn2Trail_Prefab, motorbike.backWheelSmokePoint.position, Quaternion.Euler(lawn2Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                        }
                        break;
                    case OnLawn3:
                        if (lawn3Trail_Prefab) {
                            if (motorbike == null) {
                                nowTrail = Instantiate(lawn3Trail_Prefab, myTransform.position, Quaternion.Euler(lawn3Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && isFrontWheel) {
                                nowTrail = Instantiate(lawn3Trail_Prefab, motorbike.frontWheelSmokePoint.position, Quaternion.Euler(lawn3Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && !isFrontWheel) {
                                nowTrail = Instantiate(lawn3Trail_Prefab, motorbike.backWheelSmokePoint.position, Quaternion.Euler(lawn3Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                        }
                        break;
                    case OnLawn4:
                        if (lawn4Trail_Prefab) {
                            if (motorbike == null) {
                                nowTrail = Instantiate(lawn4Trail_Prefab, myTransform.position, Quaternion.Euler(lawn4Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && isFrontWheel) {
                                nowTrail = Instantiate(lawn4Trail_Prefab, motorbike.frontWheelSmokePoint.position, Quaternion.Euler(lawn4Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && !isFrontWheel) {
                                nowTrail = Instantiate(lawn4Trail_Prefab, motorbike.backWheelSmokePoint.position, Quaternion.Euler(lawn4Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                        }
                        break;
                    case OnSnow1:
                        if (snow1Trail_Prefab) {
                            if (motorbike == null) {
                                nowTrail = Instantiate(snow1Trail_Prefab, myTransform.position, Quaternion.Euler(snow1Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && isFrontWheel) {
                                nowTrail = Instantiate(snow1Trail_Prefab, motorbike.frontWheelSmokePoint.position, Quaternion.Euler(snow1Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && !isFrontWheel) {
                                nowTrail = Instantiate(snow1Trail_Prefab, motorbike.backWheelSmokePoint.position, Quaternion.Euler(snow1Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                        }
                        break;
                    case OnDesert1:
                        if (desert1Trail_Prefab) {
                            if (motorbike == null) {
                                nowTrail = Instantiate(desert1Trail_Prefab, myTransform.position, Quaternion.Euler(desert1Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && isFrontWheel) {
                                nowTrail = Instantiate(desert1Trail_Prefab, motorbike.frontWheelSmokePoint.position, Quaternion.Euler(desert1Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && !isFrontWheel) {
                                nowTrail = Instantiate(desert1Trail_Prefab, motorbike.backWheelSmokePoint.position, Quaternion.Euler(desert1Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                        }
                        break;
                    case OnDesert2:
                        if (desert2Trail_Prefab) {
                            if (motorbike == null) {
                                nowTrail = Instantiate(desert2Trail_Prefab, myTransform.position, Quaternion.Euler(desert2Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && isFrontWheel) {
                                nowTrail = Instantiate(desert2Trail_Prefab, motorbike.frontWheelSmokePoint.position, Quaternion.Euler(desert2Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && !isFrontWheel) {
                                nowTrail = Instantiate(desert2Trail_Prefab, motorbike.backWheelSmokePoint.position, Quaternion.Euler(desert2Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                        }
                        break;
                    case OnDesert3:
                        if (desert3Trail_Prefab) {
                            if (motorbike == null) {
                                nowTrail = Instantiate(desert3Trail_Prefab, myTransform.position, Quaternion.Euler(desert3Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && isFrontWheel) {
                                nowTrail = Instantiate(desert3Trail_Prefab, motorbike.frontWheelSmokePoint.position, Quaternion.Euler(desert3Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && !isFrontWheel) {
                                nowTrail = Instantiate(desert3Trail_Prefab, motorbike.backWheelSmokePoint.position, Quaternion.Euler(desert3Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                        }
                        break;
                    case OnDesert4:
                        if (desert4Trail_Prefab) {
                            if (motorbike == null) {
                                nowTrail = Instantiate(desert4Trail_Prefab, myTransform.position, Quaternion.Euler(desert4Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && isFrontWheel) {
                                nowTrail = Instantiate(desert4Trail_Prefab, motorbike.frontWheelSmokePoint.position, Quaternion.Euler(desert4Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && !isFrontWheel) {
                                nowTrail = Instantiate(desert4Trail_Prefab, motorbike.backWheelSmokePoint.position, Quaternion.Euler(desert4Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                        }
                        break;
                    case OnDesert5:
                        if (desert5Trail_Prefab) {
                            if (motorbike == null) {
                                nowTrail = Instantiate(desert5Trail_Prefab, myTransform.position, Quaternion.Euler(desert5Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && isFrontWheel) {
                                nowTrail = Instantiate(desert5Trail_Prefab, motorbike.frontWheelSmokePoint.position, Quaternion.Euler(desert5Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                            else if (isLeftWheel && !isFrontWheel) {
                                nowTrail = Instantiate(desert5Trail_Prefab, motorbike.backWheelSmokePoint.position, Quaternion.Euler(desert5Trail_Prefab.transform.eulerAngles));
                                nowTrail.transform.parent = myTransform;
                            }
                        }
                        break;
                }
            }

        }
        else if (nowTrail) {
            // When not visible, any current trail is released the same way as on a surface change.
            nowTrail.transform.parent = null;
            Destroy(nowTrail, 1f);
        }
    }

    private void IsGrounded() {

        if (wheelCollider.isGrounded) {
            isGrounded = true;
        }
        else {
            isGrounded = false;
        }
    }

    /// <summary>
    /// Last time the wheel was fast and going straight. A skid cannot start until more than 0.25
    /// seconds after that moment.
    /// </summary>
    private float skidActiveTime = 0;
    WheelHit wHit;
    private void WheelSkid(float currentVelocity, float currentSteerAngle) {
        // Any non-zero steer angle counts as turning, however small.
        bool isMove = currentSteerAngle != 0 ? true : false;
        // The skid starts above a speed magnitude of 25 but only ends below 20. For example,
        // slowing to 22 keeps an existing skid, while 19 ends it.
        bool isFast = Mathf.Abs(currentVelocity) > 25 ? true : false;

        if (isFast) {
            if (isMove) {
                // Starting a skid needs all of these: fast, turning, grounded, and more than 0.25
                // seconds since going straight. For example, going straight at 5.0 and turning at
                // 5.3 starts a skid.
                if (isGrounded && !isSkid && Time.time - skidActiveTime > 0.25f) {
                    isSkid = true;
                }
            }
            else {
                // Going fast and straight resets the timer, so a brief swerve at speed shorter
                // than 0.25 seconds never starts a skid.
                skidActiveTime = Time.time;
                isSkid = false;
            }
        }

        if (isSkid) {
            if (Mathf.Abs(currentVelocity) < 20) {
                isSkid = false;
            }
            // Straightening the steering ends a skid at any speed.
            if (!isMove) {
                isSkid = false;
            }
        }
        // Leaving the ground ends a skid regardless of speed or steering.
        if (!isGrounded) {
            isSkid = false;
        }
    }

    private void WheelEffect(bool isBrake) {
        // Effects run only while skidding on the ground. Otherwise they are released every frame,
        // which does nothing when nothing is active.
        if (isSkid && isGrounded) {
            ShowWheelTrail();
            PlayBreakSound();
        }
        else {
            BreakWheelTrail();
            StopBreakSound();
        }
    }

    private void ShowWheelTrail() {
        // Creates a skid mark only when none exists, so a continuous skid keeps a single mark.
        if (wheelTrail_Prefab != null && wheelTrail == null) {
            if (motorbike == null) {
                // On a car the mark uses the wheel's own position and rotation. On a motorbike it
                // uses the bike's trail points, and only on left wheels.
                wheelTrail = Instantiate(wheelTrail_Prefab, transform.position, transform.rotation);
                wheelTrail.transform.parent = transform;
            }
            else if (isLeftWheel && isFrontWheel) {
                wheelTrail = Instantiate(wheelTrail_Prefab, motorbike.frontWheelTrailPoint.position, motorbike.frontWheelTrailPoint.rotation);
                wheelTrail.transform.parent = transform;
            }
            else if (isLeftWheel && !isFrontWheel) {
                wheelTrail = Instantiate(wheelTrail_Prefab, motorbike.backWheelTrailPoint.position, motorbike.backWheelTrailPoint.rotation);
                wheelTrail.transform.parent = transform;
            }
        }
    }

    private void BreakWheelTrail() {
        if (wheelTrail != null) {
            // The mark is detached so it stays on the ground and disappears 10 seconds later.
            wheelTrail.transform.parent = null;
            Destroy(wheelTrail, 10);
            // Clearing the reference lets the next skid create a new mark immediately, without
            // waiting for the delayed destroy.
            wheelTrail = null;
        }
    }

    private void PlayBreakSound() {
        // One loop at a time. The reference turns false after StopBreakSound destroys its object,
        // which allows a new loop on the next skid.
        if (brakeSound && !brake_AudioSource) {
            brake_AudioSource = AudioManager.PlayAudioClip_LoopAsChild(brakeSound, transform, 1, 100, 0.025f, 1);
        }
    }
    private void StopBreakSound() {
        if (brake_AudioSource) {
            // Destroys the object that holds the source, not just the component.
            Destroy(brake_AudioSource.gameObject);
        }
    }

    /// <summary>
    /// Releases the skid mark and the skid sound. The surface trail is left as it is.
    /// </summary>
    public void BeDestroy() {
        BreakWheelTrail();
        StopBreakSound();
    }
}
