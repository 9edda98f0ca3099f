/// <summary>
/// Serializable class with no fields, so an instance holds no data.
/// </summary>
[System.Serializable]
public class MapHorizontalPrefab
{
}
