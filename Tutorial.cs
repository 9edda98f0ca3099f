using UnityEngine;

/// <summary>
/// One step of the tutorial. Its close button hands control back to GameTutorial, which shows the
/// next step.
/// </summary>
public class Tutorial : MonoBehaviour
{
    private GameTutorial gameTutorial;

    public void ShowTutorial(GameTutorial _gameTutorial)
    {
        gameTutorial = _gameTutorial;
        gameObject.SetActive(true);
    }

    public void CloseTutorial()
    {
        gameObject.SetActive(false);
        gameTutorial.CloseTutorial();
    }
}
