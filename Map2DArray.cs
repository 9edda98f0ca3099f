/// <summary>
/// One column of map chunks; MapsManager indexes them as map2DArray[x].maps[y].
/// </summary>
[System.Serializable]
public class Map2DArray
{
    public Map[] maps;
}
