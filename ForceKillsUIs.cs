/*
 * Draws the two kill bars and their counters for the battlefield mode. Initialized activates the
 * blue-side layout and binds its panels and labels as the working set. SetFriendlyForceKills and
 * SetEnemyForceKills then write the counts and slide each panel's clip offset in proportion to
 * kills over maxKills, and they do nothing until Initialized has run.
 */
using UnityEngine;

public class ForceKillsUIs : MonoBehaviour
{
    /// <summary>
    /// Working references filled by Initialized; the two setters write only through these.
    /// </summary>
    private UIPanel blue_UIPanel;
    private UIPanel red_UIPanel;
    private UILabel blueKills_UILabel;
    private UILabel redKills_UILabel;

    [SerializeField] private GameObject myArmyGroupIsBlue;
    [SerializeField] private GameObject myArmyGroupIsRed;

    [SerializeField] private UIPanel myArmyGroupIsBlue_blue_UIPanel;
    [SerializeField] private UILabel myArmyGroupIsBlue_blueKills_UILabel;
    [SerializeField] private UIPanel myArmyGroupIsBlue_red_UIPanel;
    [SerializeField] private UILabel myArmyGroupIsBlue_redKills_UILabel;

    [SerializeField] private UIPanel myArmyGroupIsRed_blue_UIPanel;
    [SerializeField] private UILabel myArmyGroupIsRed_blueKills_UILabel;
    [SerializeField] private UIPanel myArmyGroupIsRed_red_UIPanel;
    [SerializeField] private UILabel myArmyGroupIsRed_redKills_UILabel;

    private bool isInitialized;

    public ForceKillsUIs()
    {
    }

    /// <summary>
    /// Hides the red-side layout and points the working fields at the blue-side children.
    /// </summary>
    public void Initialized(string myArmyGroup)
    {
        gameObject.SetActive(true);
        this.isInitialized = true;
        this.myArmyGroupIsBlue.SetActive(true);
        this.myArmyGroupIsRed.SetActive(false);
        this.blue_UIPanel = this.myArmyGroupIsBlue_blue_UIPanel;
        this.red_UIPanel = this.myArmyGroupIsBlue_red_UIPanel;
        this.blueKills_UILabel = this.myArmyGroupIsBlue_blueKills_UILabel;
        this.redKills_UILabel = this.myArmyGroupIsBlue_redKills_UILabel;
    }

    public void SetFriendlyForceKills(int maxKills, int kills)
    {
        if (this.isInitialized)
        {
            this.blueKills_UILabel.text = kills.ToString();
            if (this.myArmyGroupIsBlue.activeSelf)
            {
                // Offset moves from 185 toward 0 as kills approach maxKills: with maxKills 12 and
                // 3 kills, 185/12*3 is 46.25, giving 138.75.
                this.blue_UIPanel.clipOffset = new Vector2(185f - 185f / maxKills * kills, this.blue_UIPanel.clipOffset.y);
            }
            else
            {
                // Mirrored direction for the red-side layout, running from -185 toward 0.
                this.blue_UIPanel.clipOffset = new Vector2(-185f + 185f / maxKills * kills, this.blue_UIPanel.clipOffset.y);
            }
        }
    }

    public void SetEnemyForceKills(int maxKills, int kills)
    {
        if (this.isInitialized)
        {
            this.redKills_UILabel.text = kills.ToString();
            // With the blue layout active the enemy bar runs from -185 upward, opposite to the
            // friendly bar.
            if (this.myArmyGroupIsBlue.activeSelf)
            {
                this.red_UIPanel.clipOffset = new Vector2(-185f + 185f / maxKills * kills, this.red_UIPanel.clipOffset.y);
            }
            else
            {
                this.red_UIPanel.clipOffset = new Vector2(185f - 185f / maxKills * kills, this.red_UIPanel.clipOffset.y);
            }
        }
    }
}
