using Billing;
using UnityEngine;

/// <summary>
/// Sells the diamond packs through the store. Diamonds, the payment total and the VIP level change
/// only when the store answers paid.
/// </summary>
public class PaySystem : MonoBehaviour
{
    [SerializeField]
    private GameDiamondShopMenu gameDiamondShopMenu;

    public void Buy60Diamonds()
    {
        Buy("diamonds_60", 60, 6);
    }

    public void Buy180Diamonds()
    {
        Buy("diamonds_180", 180, 18);
    }

    public void Buy300Diamonds()
    {
        Buy("diamonds_300", 300, 30);
    }

    public void Buy680Diamonds()
    {
        Buy("diamonds_680", 680, 68);
    }

    public void Buy1280Diamonds()
    {
        Buy("diamonds_1280", 1280, 128);
    }

    public void Buy1980Diamonds()
    {
        Buy("diamonds_1980", 1980, 198);
    }

    public void Buy3280Diamonds()
    {
        Buy("diamonds_3280", 3280, 328);
    }

    public void Buy6480Diamonds()
    {
        Buy("diamonds_6480", 6480, 648);
    }

    private void Buy(string productId, int diamonds, int price)
    {
        Store.Purchase(productId, paid =>
        {
            if (paid)
            {
                PurchaseSucceed(diamonds, price);
            }
        });
    }

    private void PurchaseSucceed(int diamonds, int price)
    {
        PlayerInformation.Diamond += diamonds;
        // The total is kept in yuan, as CalculateTotalPaymentAmount counts the packs.
        PlayerInformation.TotalPaymentAmount += price;

        // Same steps as the discount packs: 30 yuan gives VIP 1, 60 gives VIP 2, 98 gives VIP 3.
        // The level is only ever raised.
        int vipLv = 0;
        if (PlayerInformation.TotalPaymentAmount >= 98)
        {
            vipLv = 3;
        }
        else if (PlayerInformation.TotalPaymentAmount >= 60)
        {
            vipLv = 2;
        }
        else if (PlayerInformation.TotalPaymentAmount >= 30)
        {
            vipLv = 1;
        }
        if (PlayerInformation.VipLv < vipLv)
        {
            PlayerInformation.VipLv = vipLv;
        }

        if (gameDiamondShopMenu != null)
        {
            gameDiamondShopMenu.UpdateUI();
        }

        MessageWindow messageWindow = FindObjectOfType<MessageWindow>();
        if (messageWindow != null)
        {
            if (Localization.language == "English")
            {
                messageWindow.ShowMessage("Purchase Succeed");
            }
            else
            {
                messageWindow.ShowMessage("购买成功");
            }
        }
    }
}
