using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps my team in a match, the local player included: who logged in, their HP, who is speaking
/// and who is dead, and shows them in one label. Each player's colour comes from their place in
/// my team's player list, so every teammate sees the same colours; players not in that list (such
/// as tutorial bots) take their login place instead.
/// </summary>
public class TeammateManager : MonoBehaviour
{
    [SerializeField]
    private UILabel teammates_UILabel;

    [SerializeField]
    private Color[] teammateColors = new Color[]
    {
        new Color(1f, 0.85f, 0f),
        new Color(1f, 0.5f, 0f),
        new Color(0.2f, 0.9f, 0.2f),
        new Color(0.2f, 0.6f, 1f)
    };

    private class Teammate
    {
        public string id;
        public string name;
        public Human human;
        public float hpPercent = 1f;
        public bool isFellDown;
        public bool isSpeaking;
        public bool dead;
    }

    private List<Teammate> teammates = new List<Teammate>();

    public void Login(Human human)
    {
        Teammate teammate = FindTeammate(human.id);
        if (teammate == null)
        {
            teammate = new Teammate();
            teammate.id = human.id;
            teammates.Add(teammate);
        }
        teammate.name = human.playerName;
        teammate.human = human;
        teammate.dead = human.dead;
        UpdateUI();
    }

    public void Logout(Human human)
    {
        Teammate teammate = FindTeammate(human.id);
        if (teammate != null)
        {
            teammate.dead = true;
            teammate.hpPercent = 0f;
            teammate.isSpeaking = false;
            UpdateUI();
        }
    }

    public void UpdateTeammateHp(string id, float hpPercent, bool isFellDown)
    {
        Teammate teammate = FindTeammate(id);
        if (teammate != null)
        {
            teammate.hpPercent = Mathf.Clamp(hpPercent, 0f, 1f);
            teammate.isFellDown = isFellDown;
            UpdateUI();
        }
    }

    public void UpdateTeammateMicrophone(string id, bool isSpeaking)
    {
        Teammate teammate = FindTeammate(id);
        if (teammate != null)
        {
            teammate.isSpeaking = isSpeaking;
            UpdateUI();
        }
    }

    /// <summary>
    /// True when no logged-in teammate is left alive; a knocked-down teammate still counts as
    /// alive. Also true before anyone logged in.
    /// </summary>
    public bool TeammateAllDeath()
    {
        for (int i = 0; i < teammates.Count; i++)
        {
            if (!teammates[i].dead && teammates[i].human != null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True for any player logged in here, dead or alive, the local player included.
    /// </summary>
    public bool IsMyTeammate(string id)
    {
        return FindTeammate(id) != null;
    }

    /// <summary>
    /// The callers ask only for players of my team (by team ID). One that is neither in my team's
    /// list nor logged in yet, such as myself in the waiting room, takes the next login place.
    /// </summary>
    public HumanIdNameColor FindHumanIdNameColorByID(string id)
    {
        string name = null;
        int colorIndex = -1;

        List<TeammateInfo> teammateInfoList = TeamInfosManager.myTeamInfo.teammateInfoList;
        if (teammateInfoList != null)
        {
            for (int i = 0; i < teammateInfoList.Count; i++)
            {
                if (teammateInfoList[i].playerId == id)
                {
                    colorIndex = i;
                    name = teammateInfoList[i].playerName;
                    break;
                }
            }
        }

        for (int i = 0; i < teammates.Count; i++)
        {
            if (teammates[i].id == id)
            {
                if (colorIndex < 0)
                {
                    colorIndex = i;
                }
                name = teammates[i].name;
                break;
            }
        }

        if (colorIndex < 0)
        {
            colorIndex = teammates.Count;
        }
        Color color = teammateColors[colorIndex % teammateColors.Length];
        HumanIdNameColor humanIdNameColor = new HumanIdNameColor();
        humanIdNameColor.name = name;
        humanIdNameColor.textColor = ToTextColor(color);
        humanIdNameColor.signColor = color;
        return humanIdNameColor;
    }

    private Teammate FindTeammate(string id)
    {
        for (int i = 0; i < teammates.Count; i++)
        {
            if (teammates[i].id == id)
            {
                return teammates[i];
            }
        }
        return null;
    }

    /// <summary>
    /// NGUI colour code, e.g. [FFD800FF].
    /// </summary>
    private static string ToTextColor(Color color)
    {
        return "[" + Mathf.RoundToInt(color.r * 255f).ToString("X2") + Mathf.RoundToInt(color.g * 255f).ToString("X2") + Mathf.RoundToInt(color.b * 255f).ToString("X2") + "FF]";
    }

    /// <summary>
    /// One line per teammate: coloured name, then HP in percent (red while knocked down) or Dead,
    /// and Speaking while the microphone is live.
    /// </summary>
    private void UpdateUI()
    {
        string text = string.Empty;
        for (int i = 0; i < teammates.Count; i++)
        {
            Teammate teammate = teammates[i];
            HumanIdNameColor humanIdNameColor = FindHumanIdNameColorByID(teammate.id);
            text += humanIdNameColor.textColor + teammate.name + "[-] ";
            if (teammate.dead)
            {
                text += Localization.Get("Dead");
            }
            else if (teammate.isFellDown)
            {
                text += "[FF0000FF]" + Mathf.RoundToInt(teammate.hpPercent * 100f) + "%[-]";
            }
            else
            {
                text += Mathf.RoundToInt(teammate.hpPercent * 100f) + "%";
            }
            if (teammate.isSpeaking)
            {
                text += " " + Localization.Get("Speaking");
            }
            if (i != teammates.Count - 1)
            {
                text += "\n";
            }
        }
        teammates_UILabel.text = text;
    }
}
