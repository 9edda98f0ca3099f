using UnityEngine;

/// <summary>
/// Menu shown while the player watches the match after being knocked out.
/// </summary>
public class GameObserverMenu : MonoBehaviour
{
    public void OpenMenu()
    {
        gameObject.SetActive(true);
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
    }
}
