/*
 * Shows a message in a panel, rewinding the alpha and position tweens each time so a repeated
 * message replays its animation; CloseWindow only hides the panel.
 */
using UnityEngine;
public class MessageWindow : MonoBehaviour
{
    [SerializeField] GameObject uiPanel;

    [SerializeField] TweenAlpha tweenAlpha;
    [SerializeField] TweenPosition tweenPosition;
    [SerializeField] UILabel message_UILabel;
    public void ShowMessage(string message)
    {
        uiPanel.SetActive(true);
        message_UILabel.text = message;
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
    }

    public void CloseWindow()
    {
        uiPanel.SetActive(false);
    }
}
