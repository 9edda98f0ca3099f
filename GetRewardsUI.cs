/*
 * Shows the passed string as the text of its count label.
 */
using UnityEngine;

public class GetRewardsUI : MonoBehaviour
{
    [SerializeField]
    private UILabel count_UILabel;
    public void Initialized(string name)
    {
        count_UILabel.text = name;
    }
}
