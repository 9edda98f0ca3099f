using UnityEngine;

/// <summary>
/// Watches the knocked-down tutorial teammate. Once it is back on its feet alive, the tutorial
/// test is passed; if it dies, nothing is reported.
/// </summary>
public class TestPassCheck : MonoBehaviour
{
    private Human human;

    public void Initialized(Human _human)
    {
        human = _human;
        InvokeRepeating("CheckRescued", 0.5f, 0.5f);
    }

    private void CheckRescued()
    {
        if (human == null || human.dead)
        {
            CancelInvoke("CheckRescued");
            return;
        }
        if (!human.isFellDown)
        {
            CancelInvoke("CheckRescued");
            GameObject.FindWithTag("GameManager").GetComponent<GameManager>().TestPass();
        }
    }
}
