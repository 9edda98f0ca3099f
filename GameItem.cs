/*
 * Controls an item lying in the world. Each Initialized overload stores the camera, sets up the
 * description from its data and starts a self-rescheduling CheckVisible loop, and in Battlefield
 * and Capture modes also schedules DestroyObj after 60 seconds. Each check toggles the tween and
 * collider when on-screen state changes, finds the item's floor, and enables renderers only when
 * the player is outdoors or on that floor. The next check is scheduled sooner the closer the
 * camera is, and CloseGameObject stops this loop while OpenGameObject restarts it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameItem : MonoBehaviour
{
    public int id;
    public GameBackpackItemInfo gameBackpackItemInfo; //所属物品类
    public Equipment equipment;
    [HideInInspector]
    public ItemDescription itemDescription;
    public GameItemName gameItemName;
    [SerializeField]
    private FlagType flagType;
    [SerializeField]
    private GameObject beHitEffect;//被击中特效
    [SerializeField]
    private AudioClip beHitSound;//被击中的声音
    [SerializeField]
    private BoxCollider boxCollider;
    [SerializeField]
    private TweenPosition tweenPosition;

    [SerializeField]
    private bool isEquipment;

    bool beDestroy = false;
    public bool bePick = false;

    private Transform gameCamera;
    /// <summary>
    /// Floor number from the last downward raycast, compared with
    /// PlayerFloorManager.playerFloorNum.
    /// </summary>
    private int nowFloorNum;//当前楼层
    private RaycastHit[] rayHits;
    private bool isShow;

    /// <summary>
    /// visible is this check's result and lastVisible is the state last applied to the tween and
    /// collider. first forces that apply on the first check after Initialized.
    /// </summary>
    bool visible = true;//是否可见
    bool lastVisible = true;//是否可见
    bool first = true;

    /// <summary>
    /// Reused list of hit objects, cleared on each floor count. rens caches the child renderers
    /// after their first use.
    /// </summary>
    List<GameObject> gos = new List<GameObject>();
    Renderer[] rens;
    void Awake()
    {
        // ItemDescription must sit on the same GameObject, since every Initialized overload and
        // DestroyObj use it.
        itemDescription = GetComponent<ItemDescription>();
        isShow = true;
    }

    public void Initialized(GameCamera _gameCamera)
    {
        gameCamera = _gameCamera.transform;
        if (isEquipment)
        {
            equipment.Initialized();
            itemDescription.Initialized(gameItemName, equipment);
        }
        else
        {
            itemDescription.Initialized(gameItemName);
        }

        first = true;
        // A random first delay of about 1 to 30 seconds spreads the checks of items created
        // together over many frames.
        Invoke("CheckVisible", Random.Range(1.01f, 30.01f));

        if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
        {
            Invoke("DestroyObj", 60);
        }
    }

    public void Initialized(GameBackpackItemInfo _gameBackpackItemInfo, GameCamera _gameCamera)
    {
        this.gameCamera = _gameCamera.transform;
        gameBackpackItemInfo = _gameBackpackItemInfo;
        itemDescription.Initialized(gameItemName);

        first = true;
        Invoke("CheckVisible", Random.Range(1.01f, 30.01f));

        if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
        {
            Invoke("DestroyObj", 60);
        }
    }

    public void Initialized(int itemCountOrAmmo, GameCamera _gameCamera)
    {
        gameCamera = _gameCamera.transform;
        // Writes into the existing gameBackpackItemInfo, so that must already be assigned.
        gameBackpackItemInfo.itemCountOrAmmo = itemCountOrAmmo;
        itemDescription.Initialized(gameItemName);

        first = true;
        Invoke("CheckVisible", Random.Range(1.01f, 30.01f));

        if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
        {
            Invoke("DestroyObj", 60);
        }
    }

    public void Initialized(Equipment _equipment, GameCamera _gameCamera)
    {
        gameCamera = _gameCamera.transform;
        // Copies every base stat and skill value of the given equipment into this item's own
        // Equipment, then describes the item by the copied name.
        equipment.SetEquipmentProperty((int)_equipment.gameItemName, _equipment.base_hp, _equipment.base_weaponAtkPercent, _equipment.base_weaponAccuracyPercent,
            _equipment.base_weaponReloadSpeedPercent, _equipment.base_crit, _equipment.base_critDamage, _equipment.base_defensePercent,
            _equipment.base_moveSpeedPercent, _equipment.base_viewPercent, _equipment.base_hitRatePercent,
            (int)_equipment.skillProprety.skillType, _equipment.skillProprety.isActiveSkill, _equipment.skillProprety.damage, _equipment.skillProprety.slowDonwPercent);
        itemDescription.Initialized(equipment.gameItemName, equipment);

        first = true;
        Invoke("CheckVisible", Random.Range(1.01f, 30.01f));

        if (GameManager.gameMode == GameMode.BattlefieldMode || GameManager.gameMode == GameMode.CaptureMode)
        {
            Invoke("DestroyObj", 60);
        }
    }

    void CheckVisible()
    {
        visible = GameCommonlyMethod.CheckVisible(transform);

        // The tween and collider are touched only when on-screen state changes, or on the first
        // check.
        if (lastVisible != visible || first)
        {
            first = false;
            lastVisible = visible;
            if (lastVisible)
            {
                tweenPosition.enabled = true;
                boxCollider.enabled = true;
            }
            else
            {
                tweenPosition.enabled = false;
                // Off screen, the collider stays enabled for the master client in Battlefield
                // mode.
                if (!(GameManager.gameMode == GameMode.BattlefieldMode && PhotonNetwork.isMasterClient))
                {
                    boxCollider.enabled = false;
                } 
            }

            if (visible)
            {
                // Casts down from half a unit above the item, up to 50 units, against layer 26
                // only.
                rayHits = Physics.RaycastAll(transform.position + Vector3.up * 0.5f, Vector3.down, 50, 1 << 26);
                gos.Clear();

                // floorNum starts at 1 and rises for the first hit and for each later hit whose
                // GameObject differs from the first hit's. Two hits on different objects give 3,
                // and no hits give 1. It is recomputed only when the item turns visible.
                int floorNum = 1;

                if (rayHits.Length > 0)
                {
                    for (int i = 0; i < rayHits.Length; i++)
                    {
                        if (gos.Count > 0)
                        {
                            bool alreadyListed = false;
                            for (int n = 0; n < gos.Count; n++)
                            {
                                if (rayHits[i].collider.gameObject == gos[n])
                                {
                                    alreadyListed = true;
                                    break;
                                }

                            }
                            if (alreadyListed == false)
                            {
                                floorNum++;
                            }
                        }
                        else
                        {
                            gos.Add(rayHits[i].collider.gameObject);
                            floorNum++;
                        }

                    }
                }

                nowFloorNum = floorNum;
            }
        }

        //道具可见则开启渲染
        if (visible)
        {
            // A visible item stays hidden when the player is indoors on a different floor.
            if (PlayerFloorManager.playerIsIndoor == false)
            {
                //玩家在室外，则开启
                OpenAllRenderer();
            }
            else
            {
                //玩家在室内
                if (PlayerFloorManager.playerFloorNum == nowFloorNum)
                {
                    OpenAllRenderer();
                }
                else
                {
                    CloseAllRenderer();
                }
            }
        }
        else
        {
            CloseAllRenderer();
        }

        // The next check waits whole hundreds of camera distance plus 0.1 seconds: 2.1 s at 250
        // units, and 0.1 s under 100 units.
        Invoke("CheckVisible", Mathf.FloorToInt((gameCamera.position - transform.position).magnitude / 100) + 0.1f);
    }

    /// <summary>
    /// Clears the picked and destroyed flags first, so OpenGameObject will reactivate the item.
    /// </summary>
    public void SetPositionAndActive(Vector3 position)
    {
        bePick = false;
        beDestroy = false;
        transform.position = position;
        OpenGameObject();
    }

    void CloseAllRenderer()
    {
        // isShow makes both renderer switches act only on a change. It starts true in Awake.
        if (isShow)
        {
            isShow = false;
            if (rens == null)
            {
                // Renderers are collected once, so children added later are never switched.
                rens = GetComponentsInChildren<Renderer>();
            }
            for (int i = 0; i < rens.Length; i++)
            {
                rens[i].enabled = false;
            }
        }
    }

    void OpenAllRenderer()
    {
        if (!isShow)
        {
            isShow = true;
            if (rens == null)
            {
                rens = GetComponentsInChildren<Renderer>();
            }
            for (int i = 0; i < rens.Length; i++)
            {
                rens[i].enabled = true;
            }
        }
    }

    /// <summary>
    /// 从某位置卸下道具的动画
    /// </summary>
    /// <param name="_gameBackpackItemInfo">需要卸下的道具信息</param>
    /// <param name="from">被卸载物品的位置</param>
    /// <param name="to">卸载物品位置移动后的目标位置</param>
    public void UnloadItemEffect(GameBackpackItemInfo _gameBackpackItemInfo, Vector3 from, Vector3 to)
    {
        // Only stores the item info and places the item at to.
        gameBackpackItemInfo = _gameBackpackItemInfo;
        transform.position = to;
    }

    void BeHitEffect()
    {
        AudioSource.PlayClipAtPoint(beHitSound, transform.position);
        Instantiate(beHitEffect, transform.position, beHitEffect.transform.rotation);
    }

    public void DestroyObj()
    {
        // Removes a pending 60-second call so it cannot fire again for this item.
        CancelInvoke("DestroyObj");
        beDestroy = true;
        itemDescription.DestroyUI();
        Destroy(gameObject);
    }

    void AutoDestroyObj() //自动销毁
    {
        if (gameObject)
        {
            DestroyObj();
        }
    }

    public void BePick()
    {
        DestroyObj();
    }

    public void CloseGameObject()
    {
        gameObject.SetActive(false);
        itemDescription.Hide();
        // Only the visibility loop is cancelled, so a pending DestroyObj stays scheduled.
        CancelInvoke("CheckVisible");
    }

    public void OpenGameObject()
    {
        // A picked item stays inactive. Otherwise the first check comes after 1 to 2 seconds.
        if (!bePick)
        {
            gameObject.SetActive(true);
            itemDescription.UpdatePosition();
            Invoke("CheckVisible", Random.Range(1.01f, 2.01f));
        }
    }
}
