/*
 * Shows or hides the backpack panel and routes each slot call by index: showing and closing go to
 * the matching EquipmentBackpackUI, while unloading is passed on to the item button center with
 * the same index.
 */
using UnityEngine;

public class EquipmentBackpackMenu : MonoBehaviour
{
    [SerializeField]
    private GameItemButtonCenter gameItemButtonCenter;
    [SerializeField]
    private EquipmentBackpackUI[] equipmentBackpackUIs;

    public void OpenMenu()
    {
        gameObject.SetActive(true);
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    public void SetEquipmentBackpackUI(int index, Equipment equipment)
    {
        equipmentBackpackUIs[index].SetEquipmentBackpackUI(equipment);
    }

    public void CloseEquipmentBackpackUI(int index)
    {
        equipmentBackpackUIs[index].Close();
    }

    public void UnloadEquipment(int index)
    {
        gameItemButtonCenter.UnloadEquipment(index);
    }
}
