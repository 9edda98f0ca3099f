// Stand-in for NGUI's inventory example InvDatabase: a list of item definitions; the active databases are searched by id.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static InvDatabase[] list
    {
        get { return FindObjectsOfType<InvDatabase>(); }
    }

    public static InvBaseItem FindByID(int id)
    {
        InvDatabase[] databases = list;
        for (int i = 0; i < databases.Length; i++)
        {
            List<InvBaseItem> dbItems = databases[i].items;
            for (int j = 0; j < dbItems.Count; j++)
            {
                if (dbItems[j] != null && dbItems[j].id16 == id)
                {
                    return dbItems[j];
                }
            }
        }
        return null;
    }
}
