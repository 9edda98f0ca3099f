using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's three box slots, saved as one string: three "level|gotTime" records joined by
/// '/'. Level 0 is an empty slot; gotTime is when the box arrived, "yyyy-M-d HH:mm:ss" on the
/// synced clock.
/// </summary>
public static class BoxesSystem
{
    private const int BoxSlotCount = 3;
    private const string EmptyBox = "0|";

    public static string GetBoxesData()
    {
        string[] boxes = ObscuredPrefs.GetString("BoxesData", string.Empty).Split('/');
        string data = string.Empty;
        for (int i = 0; i < BoxSlotCount; i++)
        {
            string box = i < boxes.Length && boxes[i].Contains("|") ? boxes[i] : EmptyBox;
            data += (i == 0 ? string.Empty : "/") + box;
        }
        return data;
    }

    /// <summary>
    /// Restores the slots from the server's copy and marks them for upload, as every change does.
    /// </summary>
    public static void SetBoxedData(string data)
    {
        UploadPlayerDataSystem.needUploadBoxesData = true;
        ObscuredPrefs.SetString("BoxesData", data.Trim());
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Puts a box of this level in the first empty slot. With all slots full the box is lost.
    /// </summary>
    public static void GetNewBox(int level)
    {
        string[] boxes = GetBoxesData().Split('/');
        for (int i = 0; i < boxes.Length; i++)
        {
            if (boxes[i].Split('|')[0] == "0")
            {
                boxes[i] = level + "|" + GameTime.Instance.NowTime().ToString("yyyy-M-d HH:mm:ss");
                SetBoxedData(string.Join("/", boxes));
                return;
            }
        }
    }
}
