/*
 * Fills one leaderboard row. Ranks "1", "2" and "3" show gold, silver or copper medal sprites, and
 * any other rank shows as text. The count label is set, and the background is tinted yellow for
 * the local player or white otherwise. Initialize serves list rows, Initialize_My serves the
 * player's own row and also sets a localized caption, and Clear hides that row's widgets before it
 * is filled again.
 */
using UnityEngine;

public class LeaderboardPlayerInfo : MonoBehaviour
{
    [SerializeField] private UISprite num_UISprite;
    [SerializeField] private UILabel num_UILabel;
    [SerializeField] private UILabel count_UILabel;
    [SerializeField] private UILabel label_UILabel;
    [SerializeField] private UISprite bg;
    /// <summary>
    /// Ranks are compared as strings, so only the exact texts "1", "2" and "3" get medals.
    /// </summary>
    public void Initialize(string rank, string count, bool isMine)
    {
        if(rank == "1")
        {
            num_UISprite.spriteName = "GoldMedal";
            num_UISprite.gameObject.SetActive(true);
        }
        else if(rank == "2")
        {
            num_UISprite.spriteName = "SilverMedal";
            num_UISprite.gameObject.SetActive(true);
        }
        else if(rank == "3")
        {
            num_UISprite.spriteName = "CopperMedal";
            num_UISprite.gameObject.SetActive(true);
        }
        else
        {
            num_UILabel.text = rank.ToString();
            num_UILabel.gameObject.SetActive(true);
        }
        count_UILabel.text = count.ToString();
        count_UILabel.gameObject.SetActive(true);

        if(isMine)
        {
            // Full red and green with blue at about 0.25 gives a pale yellow highlight.
            bg.color = new Color(1, 1, 0.2488f);
        }
        else
        {
            bg.color = new Color(1, 1, 1);
        }

        bg.gameObject.SetActive(true);
    }
    
    public void Initialize_My(string rank, string count, bool isMine)
    {
        // Default caption, replaced by "Unranked" when rank is "--", which is the value
        // Leaderboard passes when the player is not in the list.
        label_UILabel.GetComponent<UILocalize>().key = "You rank";
        if(rank == "1")
        {
            num_UISprite.spriteName = "GoldMedal";
            num_UISprite.gameObject.SetActive(true);
        }
        else if(rank == "2")
        {
            num_UISprite.spriteName = "SilverMedal";
            num_UISprite.gameObject.SetActive(true);
        }
        else if(rank == "3")
        {
            num_UISprite.spriteName = "CopperMedal";
            num_UISprite.gameObject.SetActive(true);
        }
        else if(rank == "--")
        {
            label_UILabel.GetComponent<UILocalize>().key = "Unranked";
            num_UILabel.text = rank;
            num_UILabel.gameObject.SetActive(true);
        }
        else
        {
            num_UILabel.text = rank;
            num_UILabel.gameObject.SetActive(true);
        }
        // Toggling re-enables the label so it applies whichever key was set above.
        label_UILabel.gameObject.SetActive(false);
        label_UILabel.gameObject.SetActive(true);
        count_UILabel.text = count.ToString();
        count_UILabel.gameObject.SetActive(true);

        if(isMine)
        {
            bg.color = new Color(1, 1, 0.2488f);
        }
        else
        {
            bg.color = new Color(1, 1, 1);
        }

        bg.gameObject.SetActive(true);
    }

    public void Clear()
    {
        // The background is not hidden here; the next Initialize_My sets its color and shows it
        // again.
        num_UISprite.gameObject.SetActive(false);
        num_UILabel.gameObject.SetActive(false);
        count_UILabel.gameObject.SetActive(false);
        label_UILabel.gameObject.SetActive(false);
    }
}
