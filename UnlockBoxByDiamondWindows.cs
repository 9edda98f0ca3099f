/*
 * Shows a box's diamond price, then on Use deducts it from the player's diamonds and tells the
 * boxes menu to open box 1, 2 or 3; OpenMenu sets the price and box first.
 */
using UnityEngine;

public class UnlockBoxByDiamondWindows : MonoBehaviour
{
    public UILabel needDiamond_UILabel;
    public GameBoxesMenu gameBoxesMenu;

    int needDiamond,
        boxNum;

    public UnlockBoxByDiamondWindows()
    {
    }
    public void OpenMenu(int _needDiamond, int _boxNum)
    {
        needDiamond = _needDiamond;
        boxNum = _boxNum;
        needDiamond_UILabel.text = needDiamond.ToString();
        gameObject.SetActive(true);
    }
    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }
    public void Use()
    {
        // With too few diamonds, nothing is deducted and the window stays open.
        if (PlayerInformation.Diamond >= needDiamond)
        {
            PlayerInformation.Diamond = PlayerInformation.Diamond - needDiamond;
            // Numbers other than 1 to 3 still cost diamonds but open no box.
            switch (boxNum)
            {
                case 1:
                    gameBoxesMenu.Box1Open();
                    break;
                case 2:
                    gameBoxesMenu.Box2Open();
                    break;
                case 3:
                    gameBoxesMenu.Box3Open();
                    break;
            }
            CloseMenu();
        }
    }
    public void Cancel()
    {
        CloseMenu();
    }
}
