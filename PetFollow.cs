/*
 * Makes a pet trail its owner: FixedUpdate records a short history of owner positions and moves
 * the pet toward the oldest one, so it lags behind by the length of ownerPositions while pitching
 * its body toward the target. A check repeating every 0.5 seconds hides the pet while the owner's
 * body is hidden, parachuting or on the plane, and snaps it back to the owner when shown again.
 * Initialized must run first, since it sets the owner and starts that check.
 */
using UnityEngine;

public class PetFollow : MonoBehaviour
{
    [SerializeField]
    bool isAircraft;

    [SerializeField]
    Transform owner;

    [SerializeField]
    Human human;

    /// <summary>
    /// Index 0 holds the newest recorded position and the last index the oldest; for aircraft pets
    /// every entry is 2.36 units higher.
    /// </summary>
    [SerializeField]
    Vector3[] ownerPositions;

    [SerializeField]
    PetAnimation petAnimation;

    [SerializeField]
    Transform body;

    private Vector3 lookAtPosition;

    private float angle;

    private Vector3 tempV3;

    public void Initialized(Transform _owner, Human _human)
    {
        owner = _owner;
        human = _human;
        for(int i = 0; i < ownerPositions.Length; i++)
        {
            // Seeding the whole trail with the pet's own position keeps it still until the owner
            // moves.
            ownerPositions[i] = transform.position + (isAircraft ? Vector3.up * 2.36f : Vector3.zero);
        }
        
        InvokeRepeating("CheckOwnerRenderer", 0.5f, 0.5f);
    }

    void FixedUpdate()
    {
        // Once the owner is destroyed, the pet removes itself.
        if(owner == null)
        {
            Destroy(gameObject);
            return;
        }
        //位置历史存储
        if(owner.position.x != ownerPositions[0].x || owner.position.y != ownerPositions[0].y || owner.position.z != ownerPositions[0].z)
        {
            // Shift every entry one slot older, dropping the oldest, then store the owner's
            // current position at index 0; this runs whenever the owner's raw position differs
            // from the newest entry.
            for(int i = ownerPositions.Length - 1; i >= 1; i--)
            {
                ownerPositions[i] = ownerPositions[i - 1];
            }
            ownerPositions[0] = owner.position + (isAircraft ? Vector3.up * 2.36f : Vector3.zero);
        }

        // Farther than 1 unit from the oldest point (squared distance above 1), the pet runs
        // toward it, closing 5 * fixedDeltaTime of the gap each step.
        if((ownerPositions[ownerPositions.Length - 1] - transform.position).sqrMagnitude > 1)
        {
            transform.position = Vector3.Lerp(transform.position, ownerPositions[ownerPositions.Length - 1], Time.fixedDeltaTime * 5);

            lookAtPosition = ownerPositions[ownerPositions.Length - 1];
            lookAtPosition.y = transform.position.y;

            transform.LookAt(lookAtPosition);
            // Pitch is the angle between the flat and the true direction to the target, negative
            // when the target is above, clamped to ±30 degrees: a target 1 up and 1 ahead gives
            // 45, so -45, held at -30.
            angle = Vector3.Angle(lookAtPosition - transform.position, ownerPositions[ownerPositions.Length - 1] - transform.position) * (ownerPositions[ownerPositions.Length - 1].y - transform.position.y > 0 ? -1 : 1);
            body.localEulerAngles = new Vector3(angle > 30 ? 30 : (angle < -30 ? -30 : angle), 0, 0);

            petAnimation.Run();
        }else if(Mathf.Abs(transform.position.y - ownerPositions[0].y) > 0.1f)
        {
            // Close to the trail end but more than 0.1 off the newest height, it closes the gap
            // toward the newest point, faster at 8 * fixedDeltaTime.
            transform.position = Vector3.Lerp(transform.position, ownerPositions[0], Time.fixedDeltaTime * 8);

            lookAtPosition = ownerPositions[0];
            lookAtPosition.y = transform.position.y;

            transform.LookAt(lookAtPosition);
            angle = Vector3.Angle(lookAtPosition - transform.position, ownerPositions[0] - transform.position) * (ownerPositions[0].y - transform.position.y > 0 ? -1 : 1);
            body.localEulerAngles = new Vector3(angle > 30 ? 30 : (angle < -30 ? -30 : angle), 0, 0);

            petAnimation.Run();
        }else
        {
            body.localEulerAngles = Vector3.zero;
            petAnimation.Standby();
        }
    }

    /// <summary>
    /// On reappearing, the trail is reset to the owner's position so the pet does not replay a
    /// stale path.
    /// </summary>
    void CheckOwnerRenderer()
    {
        if(human.isShowBody && human.bodys.activeSelf && !human.isParachuting && !human.onPlane)
        {
            if(!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                transform.position = owner.transform.position;
                for(int i = 0; i < ownerPositions.Length; i++)
                {
                    ownerPositions[i] = transform.position + (isAircraft ? Vector3.up * 2.36f : Vector3.zero);
                }
            }
        }
        else
        {
            if(gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
