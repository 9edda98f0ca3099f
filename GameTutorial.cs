/*
 * Runs an unfinished tutorial as a chain of steps. The Chinese or English step array is picked by
 * the current localization language, and the current step is shown. Each step reports back through
 * CloseTutorial. After the last step the index resets and the tutorial is marked finished in
 * player data.
 */
using UnityEngine;

public class GameTutorial : MonoBehaviour
{
    public Tutorial[] tutorials_cn;
    public Tutorial[] tutorials_en;
    Tutorial[] tutorials;
    int nowStep;

    public void CheckTutorialWasFinished()
    {
        if (PlayerInformation.IsTutorialFinish == false)
        {
            if (Localization.language == "简体中文")
            {
                tutorials = tutorials_cn;
            }
            else
            {
                tutorials = tutorials_en;
            }
            OpenTutorial();
        }
        else
        {

        }
    }

    public void OpenTutorial()
    {
        if (tutorials != null && tutorials.Length > 0)
        {
            // The step receives this component so it can call CloseTutorial when it is done.
            tutorials[nowStep].ShowTutorial(this);
        }
    }

    public void CloseTutorial()
    {
        nowStep++;
        // Example: with 3 steps, closing step index 2 makes nowStep 3, which calls Finish.
        if (nowStep < tutorials.Length)
        {
            Next();
        }
        else
        {
            Finish();
        }
    }

    void Next()
    {
        OpenTutorial();
    }

    void Finish()
    {
        nowStep = 0;
        PlayerInformation.IsTutorialFinish = true;
    }
}
