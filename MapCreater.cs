/*
 * Tracks which square zone of side zoneSize the player stands in, using the player's X and Z. Its
 * result is kept in serialized fields; CreateMapZone has no body.
 */
using UnityEngine;
public class MapCreater : MonoBehaviour
{
    [SerializeField] int zoneSize = 300;

    [SerializeField] Transform player;
    [SerializeField] Vector2 mapSize;

    [SerializeField] Vector2 playerPosition;
    [SerializeField] int playerInZoneNumber;
    [SerializeField] int mapHorizontalLength;
    [SerializeField] int mapVerticalLength;
    [SerializeField] Vector2 playerInZonePosition;
    /// <summary>
    /// Starts far outside any real zone so the first check always sees a zone change.
    /// </summary>
    [SerializeField] Vector2 oldPlayerInZonePosition = new Vector2(99999,99999);
    
    [SerializeField]public MapHorizontalPrefab[] mapHorizontalPrefab;
    [SerializeField] public Map2DArray[] map2DArray;
    void CheckPlayerPosition()
    {
        playerPosition = new Vector2(player.position.x, player.position.z);

        // The cast truncates toward zero. With zoneSize 300, position (650, 299) gives zone (2,
        // 0), and -100 falls into zone 0 just as 100 does.
        playerInZonePosition.x = (int)(playerPosition.x / zoneSize);
        playerInZonePosition.y = (int)(playerPosition.y / zoneSize);
        bool inSameZone = true;
        if (oldPlayerInZonePosition.x != playerInZonePosition.x)//如果跟舊的玩家位置的x座標不同
        {
            inSameZone = false;

        }
        if (oldPlayerInZonePosition.y != playerInZonePosition.y)//如果跟舊的玩家位置的y座標不同
        {
            inSameZone = false;
        }

    }

    void CreateMapZone()
    {
    }
}
