using UnityEngine;

/// <summary>
/// Put on each map object that a Map builds hidden. The Map brings all of them back through Show
/// when the chunk is reset.
/// </summary>
public class GameObjectCheck : MonoBehaviour
{
    private GameCamera gameCamera;

    public GameObjectCheck Initialized(GameCamera _gameCamera)
    {
        gameCamera = _gameCamera;
        return this;
    }

    public void Show()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }
}
