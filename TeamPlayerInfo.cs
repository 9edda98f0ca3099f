/*
 * Serializable value pairing a player's name and ID string with the Photon view ID of their human.
 */
using UnityEngine;

[System.Serializable]
public struct TeamPlayerInfo
{
    public string playerName;
    public string playerID;
    public int playerHumanViewID;

    public TeamPlayerInfo(string _playerName, string _playerID, int _playerHumanViewID)
    {
        playerName = _playerName;
        playerID = _playerID;
        playerHumanViewID = _playerHumanViewID;
    }
}
