using UnityEngine;

/// <summary>
/// Waiting panel of a battlefield room: shows how many players have joined out of the number
/// needed to start, one ring lit per player.
/// </summary>
public class BattlefieldModeRoomStateInfoUI : MonoBehaviour
{
    [SerializeField]
    private UILabel playerCount_UILabel;
    [SerializeField]
    private GameObject[] rings;

    public void OpenMenu()
    {
        gameObject.SetActive(true);
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    public void UpdateRing(int playerCount)
    {
        playerCount_UILabel.text = playerCount + "/" + GameCommonProperties.GameStartPlayersCount_BattlefieldMode;
        for (int i = 0; i < rings.Length; i++)
        {
            rings[i].SetActive(i < playerCount);
        }
    }
}
