/*
 * Runs a free-gift popup: OpenMenu shows it, GetGift pays out when the timer allows, and CloseMenu
 * hides it and restores its starting look. A payout records the claim on the FreeGiftTimer, adds a
 * random amount to PlayerInformation.Money and plays the amount and scattered-coin tweens. Delayed
 * Invoke calls then show the new balance with a sound after half a second and the back button
 * after one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameGiftMenu : MonoBehaviour
{
    [SerializeField]
    private UILabel gameMoney_UILabel;
    [SerializeField]
    private GameObject bigMoney;
    [SerializeField]
    private UILabel getMoneyCount_UILabel;
    [SerializeField]
    private TweenScale getMoneyCount_TweenScale;
    [SerializeField]
    private TweenPosition[] smallMoney_TweenPositions;
    [SerializeField]
    private GameObject backButton;
    [SerializeField]
    private GameManager gameManager;
    [SerializeField]
    private FreeGiftTimer freeGiftTimer;

    private int getMoneyCount;

    public void OpenMenu()
    {
        gameObject.SetActive(true);
    }

    public void CloseMenu()
    {
        gameObject.SetActive(false);
        // Coins go back to the centre and are hidden, so the next payout starts from the same
        // state.
        ResetSmallMoneys();
        bigMoney.SetActive(true);
        getMoneyCount_UILabel.gameObject.SetActive(false);
        backButton.SetActive(false);
        gameMoney_UILabel.gameObject.SetActive(false);
    }

    public void GetGift()
    {
        // A claim is ignored without feedback while the timer does not allow a gift.
        if (!freeGiftTimer.canGetGift)
        {
            return;
        }
        freeGiftTimer.CalculateTheLastGotFreeGiftDateTime();
        bigMoney.SetActive(false);
        getMoneyCount_UILabel.gameObject.SetActive(true);

        // The integer Random.Range excludes its maximum, so the gift is 150 to 399.
        getMoneyCount = Random.Range(150, 400);
        getMoneyCount_UILabel.text = "+" + getMoneyCount;
        getMoneyCount_TweenScale.ResetToBeginning();
        getMoneyCount_TweenScale.Play();

        foreach (var _smallMoney_TweenPosition in smallMoney_TweenPositions)
        {
            _smallMoney_TweenPosition.gameObject.SetActive(true);
            // Each coin flies to a random point with x in -380..380 and y in -270..270.
            _smallMoney_TweenPosition.to = new Vector3(Random.Range(-380, 381), Random.Range(-270, 271), 0);
            _smallMoney_TweenPosition.ResetToBeginning();
            _smallMoney_TweenPosition.Play();
        }

        PlayerInformation.Money += getMoneyCount;

        Invoke("ShowPlayerMoney", 0.5f);
        Invoke("OpenBackButton", 1);
    }

    void ResetSmallMoneys()
    {
        foreach (var _smallMoney_TweenPosition in smallMoney_TweenPositions)
        {
            _smallMoney_TweenPosition.transform.localPosition = Vector3.zero;
            _smallMoney_TweenPosition.gameObject.SetActive(false);
        }
    }

    void OpenBackButton()
    {
        backButton.SetActive(true);
    }

    private void ShowPlayerMoney()
    {
        gameManager.PlayGetMoneySound();
        gameMoney_UILabel.gameObject.SetActive(true);

        var tweenScale = gameMoney_UILabel.GetComponent<TweenScale>();
        tweenScale.ResetToBeginning();
        tweenScale.Play();
        gameMoney_UILabel.text = PlayerInformation.Money.ToString();
    }
}
