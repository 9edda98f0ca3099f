/*
 * A thrown fire bomb. Active records the thrower, launches the rigidbody with a velocity change
 * and a spin, starts a material flicker and arms a fuse of duration seconds. An extra downward
 * force is added every physics step. Touching a non-friendly car or human, or any
 * untagged-matching collider, makes it explode at a point found by raycasting back over the last
 * two frames of movement. River removes it without an explosion, and Bullet is ignored. Exploding
 * plays a sound, and only the client whose network ID matches the thrower spawns MolotovFire
 * through PhotonNetwork. beDestroy limits each bomb to one explosion.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{
    public string attacker_ID;
    public string attacker_TeamID;
    public int attacker_CarID;

    [SerializeField]
    private GameObject areaDamage;

    int attackEffect;
    bool beDestroy;
    [SerializeField]
    private AudioClip explisionSound;

    //原来贴图
    [SerializeField]
    private MeshRenderer myMeshRenderer;
    Material originMaterial;
    Material self_Illumin_Diffus_Material;
    //贴图
    [SerializeField]
    private Texture2D whiteTexture1;

    int textureNum;

    [SerializeField]
    private Rigidbody myRig;

    [SerializeField]
    private int moveSpeed = 30;

    [SerializeField]
    private int duration = 10;

    /// <summary>
    /// Physics.gravity.y*2 - Physics.gravity.y equals Physics.gravity.y, for example (0, -9.81, 0);
    /// FixedUpdate applies it as a force on top of normal gravity.
    /// </summary>
    Vector3 downForce = new Vector3(0, Physics.gravity.y * 2 - Physics.gravity.y, 0);
    RaycastHit rayHit;
    Vector3 lastPosition;
    Vector3 lastLastPosition;
    //游戏组件
    public void Active(Vector3 force,string id,string teamID,int carID,int _attackEffect)
    {
        attacker_ID = id;
        attacker_TeamID = teamID;
        attacker_CarID = carID;
        attackEffect = _attackEffect;
        lastPosition = transform.position;
        // Both history positions start at the spawn point, so the first back-raycast begins there.
        lastLastPosition = transform.position;
        beDestroy = false;

        originMaterial = myMeshRenderer.material;
        // A new self-illuminated material with the white texture is made on each Active, and
        // Flicker swaps between it and the original material.
        self_Illumin_Diffus_Material = new Material(Shader.Find("Self-Illumin/Diffuse"));
        self_Illumin_Diffus_Material.mainTexture = whiteTexture1;
        myRig.AddForce(force, ForceMode.VelocityChange);
        // angularVelocity is in radians per second, and the Rigidbody caps it at its
        // maxAngularVelocity.
        myRig.angularVelocity = transform.right * 360;

        Flicker();//会改变燃烧瓶的颜色

        CancelInvoke("GrenadeDestroy2");
        // This is the fuse; a contact explosion cancels it in GrenadeDestroy.
        Invoke("GrenadeDestroy2", duration);
    }


    void FixedUpdate()
    {
        //down force exchange -gravity for 2*gravity
        myRig.AddForce(downForce);
    }

    void LateUpdate()
    {
        // After this step, lastLastPosition holds the position from two LateUpdates ago, which is
        // the start of the back-raycast in OnTriggerEnter.
        lastLastPosition = lastPosition;
        lastPosition = transform.position;
    }

    void GrenadeDestroy(Vector3 position)
    {
        if (!beDestroy)
        {
            // The fuse is cancelled so it cannot run after a contact explosion.
            CancelInvoke("GrenadeDestroy2");
            beDestroy = true;

            AudioManager.PlayAudioClip_OneShot(explisionSound, position, 2, 500, 1);
            if (attacker_ID == PlayerInformation.GetPlayerNetworkID())
            {
                // Only the thrower's client reaches this call, so no other client spawns its own
                // copy of the fire.
                PhotonNetwork.Instantiate("MolotovFire", position, Quaternion.identity, 0).GetComponent<MolotovFire>().Initialized(attacker_ID, attackEffect);
            }

            Destroy(gameObject);
        }
    }
    void GrenadeDestroy2()
    {
        if (!beDestroy)
        {
            CancelInvoke("GrenadeDestroy2");
            beDestroy = true;
            AudioManager.PlayAudioClip_OneShot(explisionSound, transform.position, 2, 500, 1);
            if (attacker_ID == PlayerInformation.GetPlayerNetworkID())
            {
                PhotonNetwork.Instantiate("MolotovFire", transform.position, Quaternion.identity, 0).GetComponent<MolotovFire>().Initialized(attacker_ID, attackEffect);
            }
            Destroy(gameObject);
        }
    }
    void Flicker()
    {
        // Example: the white material shows for 0.1 s, then the original for 0.2 s, in a 0.3 s
        // cycle that ends when the object is destroyed.
        if (textureNum == 0)
        {
            textureNum = 1;
            myMeshRenderer.material = self_Illumin_Diffus_Material;
            Invoke("Flicker", 0.1f);
        }
        else
        {
            textureNum = 0;
            myMeshRenderer.material = originMaterial;
            Invoke("Flicker", 0.2f);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!beDestroy)
        {
            switch (other.tag)
            {
                case "CarBody":
                    Car otherCar = other.attachedRigidbody.GetComponent<Car>();
                    // The thrower's own car is skipped by id, while human hits skip humans on the
                    // same team.
                    if (attacker_CarID != otherCar.id)
                    {
                        // The ray runs from two frames back to the current position, so a fast
                        // bomb explodes where it crossed a surface; if nothing is hit on that
                        // span, the current position is used.
                        if (Physics.Raycast(lastLastPosition, transform.position - lastLastPosition, out rayHit, (transform.position - lastLastPosition).magnitude, 2049))
                        {
                            GrenadeDestroy(rayHit.point);
                        }
                        else
                        {
                            GrenadeDestroy(transform.position);
                        }
                    }
                    break;
                case "HumanBody":
                    Human otherHuman = other.attachedRigidbody.GetComponent<Human>();
                    if (attacker_TeamID != otherHuman.teamID)
                    {
                        if (Physics.Raycast(lastLastPosition, transform.position - lastLastPosition, out rayHit, (transform.position - lastLastPosition).magnitude, 2049))
                        {
                            GrenadeDestroy(rayHit.point);
                        }
                        else
                        {
                            GrenadeDestroy(transform.position);
                        }
                    }
                    break;
                case "River":
                    // The bomb is removed with no sound or fire.
                    Destroy(gameObject);
                    break;
                case "Bullet":
                    // Bullet triggers are ignored.
                    break;
                default:
                    if (Physics.Raycast(lastLastPosition, transform.position - lastLastPosition, out rayHit, (transform.position - lastLastPosition).magnitude, 2049))
                    {
                        GrenadeDestroy(rayHit.point);
                    }
                    else
                    {
                        GrenadeDestroy(transform.position);
                    }
                    break;
            }
        }
    }
}
