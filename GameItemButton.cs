/*
 * Shows one on-screen item slot: its icon, its remaining count or ammunition, and a reload
 * cooldown during which it can't be tapped. Callers set the icon with UpdateSprite and push
 * numbers through one of the two UpdateCount overloads. Reloading starts the cooldown: it turns
 * the collider off and schedules Reloaded by name to turn it back on. When isNothingCloseButton is
 * set, the count calls also hide the whole button at zero and show it again for any other value.
 */
using UnityEngine;

public class GameItemButton : MonoBehaviour {

    [SerializeField]
    private UIButton item_UIButton;
    [SerializeField]
    private UISprite item_UISprite;
    [SerializeField]
    private UILabel itemCount_UILabel;
    [SerializeField]
    private BoxCollider boxCollider;
    [SerializeField]
    private ReloadingUI reloadingUI;
    /// <summary>
    /// Optional aiming joystick. GameItemButtonCenter reads this field when the button is pressed
    /// and only shows and drives it when it is not null.
    /// </summary>
    public Joystick joystick;
    public int itemButtonIndex = 0;
    /// <summary>
    /// When true, a count of zero deactivates this button's GameObject rather than just showing 0.
    /// </summary>
    [SerializeField]
    private bool isNothingCloseButton = false;

#region Function.
    /// <summary>
    /// The same duration drives both the reload indicator and the collider lockout. Reloaded is
    /// found by name through Invoke, so renaming that method would leave the button untappable
    /// after the first reload.
    /// </summary>
    public void Reloading(float time) {
        reloadingUI.SetPercent_Auto(time);
        boxCollider.enabled = false;
        Invoke("Reloaded", time);
    }

    private void Reloaded() {
        boxCollider.enabled = true;
    }

    /// <summary>
    /// Turns the number straight into the label text, so 3 shows as "3". These are plain method
    /// calls, so they still run on a deactivated button, and that is how a later nonzero count
    /// brings a hidden button back. The activeSelf checks skip redundant SetActive calls.
    /// </summary>
    public void UpdateCount(int count) {
        itemCount_UILabel.text = count.ToString();
        if (isNothingCloseButton) {
            if (count == 0) {
                if (gameObject.activeSelf) {
                    gameObject.SetActive(false);
                }
            }
            else {
                if (!gameObject.activeSelf) {
                    gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Text reads bandolier/own, so bandolierAmmunitionQuantity 7 and ownAmmunitionQuantity 30 show
    /// "7/30". Only the own amount decides hiding, so 0/30 stays visible while 7/0 hides the
    /// button.
    /// </summary>
    public void UpdateCount(int ownAmmunitionQuantity, int bandolierAmmunitionQuantity) {
        itemCount_UILabel.text = bandolierAmmunitionQuantity + "/" + ownAmmunitionQuantity;
        if (isNothingCloseButton) {
            if (ownAmmunitionQuantity == 0) {
                if (gameObject.activeSelf) {
                    gameObject.SetActive(false);
                }
            }
            else {
                if (!gameObject.activeSelf) {
                    gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// None hides both the icon and the count and disables the collider, so an empty slot can't be
    /// tapped. Every listed item shows both and enables taps. Values without a case leave the
    /// button as it was.
    /// </summary>
    public void UpdateSprite(GameItemName gameBackpackItem) {
        switch (gameBackpackItem) {
            case GameItemName.None:
                item_UISprite.spriteName = "Question_circle_blue";

                itemCount_UILabel.gameObject.SetActive(false);
                boxCollider.enabled = false;
                item_UISprite.gameObject.SetActive(false);
                break;
            case GameItemName.Pistol:
                item_UISprite.spriteName = "Pistol";

                itemCount_UILabel.gameObject.SetActive(true);
                boxCollider.enabled = true;
                item_UISprite.gameObject.SetActive(true);
                break;
            case GameItemName.Shotgun:
                item_UISprite.spriteName = "Shotgun";

                itemCount_UILabel.gameObject.SetActive(true);
                boxCollider.enabled = true;
                item_UISprite.gameObject.SetActive(true);
                break;
            case GameItemName.AK47:
                item_UISprite.spriteName = "AK47";

                itemCount_UILabel.gameObject.SetActive(true);
                boxCollider.enabled = true;
                item_UISprite.gameObject.SetActive(true);
                break;
            case GameItemName.GatlingGun:
                item_UISprite.spriteName = "GatlingGun";

                itemCount_UILabel.gameObject.SetActive(true);
                boxCollider.enabled = true;
                item_UISprite.gameObject.SetActive(true);
                break;
            case GameItemName.RPG:
                item_UISprite.spriteName = "RPG";

                itemCount_UILabel.gameObject.SetActive(true);
                boxCollider.enabled = true;
                item_UISprite.gameObject.SetActive(true);
                break;
            case GameItemName.Molotov:
                item_UISprite.spriteName = "Molotov";

                itemCount_UILabel.gameObject.SetActive(true);
                boxCollider.enabled = true;
                item_UISprite.gameObject.SetActive(true);
                break;
            case GameItemName.SniperRifle:
                // Sprite names are atlas entries and need not match the enum name, as here and for
                // SniperRifle2.
                item_UISprite.spriteName = "AWP";

                itemCount_UILabel.gameObject.SetActive(true);
                boxCollider.enabled = true;
                item_UISprite.gameObject.SetActive(true);
                break;
            case GameItemName.SniperRifle2:
                item_UISprite.spriteName = "SG550";

                itemCount_UILabel.gameObject.SetActive(true);
                boxCollider.enabled = true;
                item_UISprite.gameObject.SetActive(true);
                break;
            case GameItemName.Revolver:
                item_UISprite.spriteName = "Revolver";

                itemCount_UILabel.gameObject.SetActive(true);
                boxCollider.enabled = true;
                item_UISprite.gameObject.SetActive(true);
                break;
            case GameItemName.SawnOffShotgun:
                item_UISprite.spriteName = "SawnOffShotgun";

                itemCount_UILabel.gameObject.SetActive(true);
                boxCollider.enabled = true;
                item_UISprite.gameObject.SetActive(true);
                break;
            case GameItemName.Medkit:
                item_UISprite.spriteName = "Medkit";

                itemCount_UILabel.gameObject.SetActive(true);
                boxCollider.enabled = true;
                item_UISprite.gameObject.SetActive(true);
                break;
        }
    }
#endregion
}
