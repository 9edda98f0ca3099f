/*
 * Turns item names into game objects. It keeps a table of item prefabs whose array positions
 * matter, plus a separate prefab field for each weapon. The name lookups scan the table for the
 * first entry whose gameItemName matches and return either that prefab, its Equipment component or
 * a clone placed at the given pose. The random pickers draw indices from fixed bands of the table
 * (0–2, 3–11 and 12–28), so the inspector order of virtualGameItems must follow those bands, and
 * the table needs at least 29 entries or those pickers go out of range. The networked variant
 * spawns through Photon by name and does not read the table.
 */
using UnityEngine;

public class WeaponsAndItemsDepot : Photon.PunBehaviour
{
    //輸入道具
    public GameItem[] virtualGameItems;

    //輸入武器
    public GameObject pistolWeapon;
    public GameObject shotgunWeapon;
    public GameObject machineGunWeapon;
    public GameObject rpgWeapon;
    public GameObject grenadeWeapon;
    public GameObject ak47Weapon;
    public GameObject sniperRifleWeapon;
    public GameObject sniperRifle2Weapon;
    public GameObject revolverWeapon;
    public GameObject sawnOffShotgunWeapon;

    /// <summary>
    /// 抓物品
    /// /// </summary>
    /// <param name="gameBackpackItem">Game backpack item.</param>
    public GameObject GetWeapon(GameItemName gameBackpackItem, Vector3 position, Quaternion rotation)
    {
        // Compares the name against each supported weapon in turn and clones the matching prefab
        // field; any other name returns null.
        if (gameBackpackItem == GameItemName.Pistol)
        {
            GameObject weapon = Instantiate<GameObject>(pistolWeapon);
            return weapon;
        }
        else if (gameBackpackItem == GameItemName.Shotgun)
        {
            GameObject weapon = Instantiate<GameObject>(shotgunWeapon);
            return weapon;
        }
        else if (gameBackpackItem == GameItemName.GatlingGun)
        {
            GameObject weapon = Instantiate<GameObject>(machineGunWeapon);
            return weapon;
        }
        else if (gameBackpackItem == GameItemName.RPG)
        {
            GameObject weapon = Instantiate<GameObject>(rpgWeapon);
            return weapon;
        }
        else if (gameBackpackItem == GameItemName.Molotov)
        {
            GameObject weapon = Instantiate<GameObject>(grenadeWeapon);
            return weapon;
        }
        else if (gameBackpackItem == GameItemName.AK47)
        {
            GameObject weapon = Instantiate<GameObject>(ak47Weapon);
            return weapon;
        }
        else if (gameBackpackItem == GameItemName.SniperRifle)
        {
            GameObject weapon = Instantiate<GameObject>(sniperRifleWeapon);
            return weapon;
        }
        else if (gameBackpackItem == GameItemName.SniperRifle2)
        {
            GameObject weapon = Instantiate<GameObject>(sniperRifle2Weapon);
            return weapon;
        }
        else if (gameBackpackItem == GameItemName.Revolver)
        {
            GameObject weapon = Instantiate<GameObject>(revolverWeapon);
            return weapon;
        }
        else if (gameBackpackItem == GameItemName.SawnOffShotgun)
        {
            GameObject weapon = Instantiate<GameObject>(sawnOffShotgunWeapon);
            return weapon;
        }
        else
        {
            return null;
        }
    }

    public GameObject GetVirtualItems(GameItemName gameBackpackItem, Vector3 position, Quaternion rotation)
    {
        // Clones the first table entry whose name matches, placed at the given position and
        // rotation, and returns the clone's GameObject; it returns null when nothing matches or
        // the table is empty.
        for (int i = 0; i < virtualGameItems.Length; i++)//判定這個物件的名字，傳物件
        {
            if (virtualGameItems[i].gameItemName == gameBackpackItem)
            {
                GameObject virtualItems = Instantiate<GameItem>(virtualGameItems[i], position, rotation).gameObject;
                return virtualItems;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the stored table reference itself, not a clone, or null when no name matches.
    /// </summary>
    public GameItem FindItem(GameItemName gameBackpackItem)
    {
        for (int i = 0; i < virtualGameItems.Length; i++)//判定這個物件的名字，傳物件
        {
            if (virtualGameItems[i].gameItemName == gameBackpackItem)
            {
                return virtualGameItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Uses the same first-match scan but returns the entry's Equipment component, which is null
    /// when the prefab has none; it is also null when no name matches.
    /// </summary>
    public Equipment FindEquipment(GameItemName gameBackpackItem)
    {
        for (int i = 0; i < virtualGameItems.Length; i++)//判定這個物件的名字，傳物件
        {
            if (virtualGameItems[i].gameItemName == gameBackpackItem)
            {
                return virtualGameItems[i].GetComponent<Equipment>();
            }
        }
        return null;
    }

    /// <summary>
    /// Range's upper bound is exclusive, so the roll is 3 to 11; a roll of 7 or 8 is redrawn by
    /// recursion, which leaves the seven indices 3–6 and 9–11, each with a one-in-seven chance.
    /// </summary>
    public GameItem GetRandomPrimaryWeapon()
    {
        //隨機主武器
        var randomPrimaryWeapon = UnityEngine.Random.Range(3, 12);

        if (randomPrimaryWeapon >= 7 && randomPrimaryWeapon <= 8)
        {
            return GetRandomPrimaryWeapon();
        }

        return virtualGameItems[randomPrimaryWeapon];
    }

    /// <summary>
    /// Range(7, 9) yields only 7 or 8, the two indices the primary picker excludes, each with equal
    /// odds.
    /// </summary>
    public GameItem GetRandomSecondaryWeapon()
    {
        //隨機次武器
        return virtualGameItems[UnityEngine.Random.Range(7, 9)];
    }

    /// <summary>
    /// Rolls 12 to 28 and redraws 18 to 20, which leaves fourteen indices; it returns the entry's
    /// equipment field, not a clone.
    /// </summary>
    public Equipment GetRandomLowEquipment()
    {
        //隨機物資
        var randomLowEquipment = UnityEngine.Random.Range(12, 29);

        if (randomLowEquipment >= 18 && randomLowEquipment <= 20)
        {
            return GetRandomLowEquipment();
        }

        return virtualGameItems[randomLowEquipment].equipment;
    }






    /// <summary>
    /// 使用並網絡生成道具　寶箱專用
    /// </summary>
    /// <returns>The virtual items.</returns>
    /// <param name="gameBackpackItem">Game backpack item.</param>
    /// <param name="position">Position.</param>
    /// <param name="rotation">Rotation.</param>
    public GameObject GetVirtualItems_NetworkInstantiate(GameItemName gameBackpackItem, Vector3 position, Quaternion rotation)
    {
        // Photon loads from Resources a prefab named exactly as the enum value, so AK47 loads
        // "AK47", in group 0; a prefab with that name must therefore exist.
        GameObject virtualItems = PhotonNetwork.Instantiate(gameBackpackItem.ToString(), position, rotation, 0);
        return virtualItems;
    }

    /// <summary>
    /// 隨機拿一個道具　寶箱專用
    /// </summary>
    /// <returns>The random virtual items.</returns>
    /// <param name="position">Position.</param>
    /// <param name="rotation">Rotation.</param>
    public GameObject GetRandomVirtualItems(Vector3 position, Quaternion rotation)
    {
        //隨機物品機率
        int equipmetChance = UnityEngine.Random.Range(0, 100);

        //食物
        if (equipmetChance < 20)
        {
            // Rolls 0–19, 20% of the time, clone one of indices 0–2.
            return Instantiate(virtualGameItems[UnityEngine.Random.Range(0, 3)].gameObject, position, rotation);
        }
        //裝備
        else if (equipmetChance >= 20 && equipmetChance < 80)
        {
            // Rolls 20–79, 60% of the time, draw again: 0–98 clones one of indices 3–10, and only
            // 99 gives index 11, so index 11 comes up 0.6% of the time overall.
            var checkOpenRPG = UnityEngine.Random.Range(0, 100);
            if (checkOpenRPG < 99)
            {
                return Instantiate(virtualGameItems[UnityEngine.Random.Range(3, 11)].gameObject, position, rotation);
            }
            else
            {
                return Instantiate(virtualGameItems[11].gameObject, position, rotation);
            }
        }
        //物資
        else if (equipmetChance >= 80 && equipmetChance < 100)
        {
            //隨機低優先度物資
            return Instantiate(virtualGameItems[UnityEngine.Random.Range(12, 29)].gameObject, position, rotation);
        }
        // Rolls 80–99 clone one of indices 12–28 above, and Range(0, 100) never returns 100, so
        // every roll returns before reaching here.
        return null;
    }

    /// <summary>
    /// 使用生成並拿隨機武器道具
    /// </summary>
    /// <returns>The random weapon virtual items.</returns>
    /// <param name="position">Position.</param>
    /// <param name="rotation">Rotation.</param>
    public GameObject GetRandomWeaponVirtualItems(Vector3 position, Quaternion rotation)
    {
        //隨機物品機率
        int equipmetChance = UnityEngine.Random.Range(0, 100);

        //裝備
        if (equipmetChance < 60)
        {
            // 60% of rolls clone one of indices 3–10; the remaining 40% all get index 11 below.
            return Instantiate(virtualGameItems[UnityEngine.Random.Range(3, 11)].gameObject, position, rotation);
        }

        return Instantiate(virtualGameItems[11].gameObject, position, rotation);
    }

    public GameObject GetRandomWeaponVirtualItems_BattlefieldMode(Vector3 position, Quaternion rotation)
    {
        //隨機物品機率
        int equipmetChance = UnityEngine.Random.Range(0, 100);

        // Clones any of indices 3–11 with equal odds, including 7 and 8, which the primary picker
        // skips.
        return Instantiate(virtualGameItems[UnityEngine.Random.Range(3, 12)].gameObject, position, rotation);
    }


    /// <summary>
    /// Clones one of indices 0–2 with equal odds.
    /// </summary>
    public GameObject GetRandomMedicalVirtualItems(Vector3 position, Quaternion rotation)
    {
        //隨機食物
        return Instantiate(virtualGameItems[UnityEngine.Random.Range(0, 3)].gameObject, position, rotation);
    }

    /// <summary>
    /// Clones one of indices 12–28, including 18–20, which the low-equipment picker redraws.
    /// </summary>
    public GameObject GetRandomEquipmentVirtualItems(Vector3 position, Quaternion rotation)
    {
        //隨機低優先度物資
        return Instantiate(virtualGameItems[UnityEngine.Random.Range(12, 29)].gameObject, position, rotation);
    }

    /// <summary>
    /// Draws only from 18–28, the upper part of the 12–28 band.
    /// </summary>
    public GameObject GetRandomAirDropEquipmentVirtualItems(Vector3 position, Quaternion rotation)
    {
        //隨機低優先度物資
        return Instantiate(virtualGameItems[UnityEngine.Random.Range(18, 29)].gameObject, position, rotation);
    }
}
