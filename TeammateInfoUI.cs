using UnityEngine;

/// <summary>
/// Name plate of one party slot: name, VIP badge and ready mark.
/// </summary>
public class TeammateInfoUI : MonoBehaviour
{
    [SerializeField]
    private UILabel name_UILabel;
    [SerializeField]
    private UISprite vip_UISprite;
    [SerializeField]
    private GameObject ready;

    public string playerID;
    public bool isReady;

    public void SetPlayer(string _playerID, string _playerName, int _vip, bool _isReady)
    {
        playerID = _playerID;
        name_UILabel.text = _playerName;

        // VIP 0 shows no badge; other levels use the "VIP1" to "VIP3" sprites.
        vip_UISprite.gameObject.SetActive(_vip > 0);
        if (_vip > 0)
        {
            vip_UISprite.spriteName = "VIP" + _vip;
        }

        IsReady(_isReady);
    }

    public void IsReady(bool _isReady)
    {
        isReady = _isReady;
        ready.SetActive(isReady);
    }
}
