/*
 * Holds a team's roster as serializable structs and converts it to and from a comma-and-pipe
 * string. The first entry in teammateInfoList is treated as leader: the constructor puts the
 * leader there, and SyncTeamPlayerList and RemovePlayer reset leaderID from it.
 * GetTeammateInfoListToString writes each member as six '|'-separated fields joined by ',', the
 * format SyncTeamPlayerList parses back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Because this is a struct, the setters change only the copy they are called on; a value read from
/// a List element must be stored back for the change to stick.
/// </summary>
[System.Serializable]
public struct TeammateInfo
{
    public string playerId;
    public string playerName;
    public bool playerIsReady;
    public int characterNum;
    public int petNum;
    public int vip;

    public TeammateInfo(string _playerId, string _playerName, bool _playerIsReady, int _characterNum, int _petNum, int _vip)
    {
        playerId = _playerId;
        playerName = _playerName;
        playerIsReady = _playerIsReady;
        characterNum = _characterNum;
        petNum = _petNum;
        vip = _vip;
    }


    public void SetPlayerID(string _playerId)
    {
        playerId = _playerId;
    }

    public void SetPlayerName(string _playerName)
    {
        playerName = _playerName;
    }

    public void SetReady(bool _playerIsReady)
    {
        playerIsReady = _playerIsReady;
    }

    public void SetCharacterNum(int _characterNum)
    {
        characterNum = _characterNum;
    }

    public void SetPetNum(int _petNum)
    {
        petNum = _petNum;
    }

    public void SetVip(int _vip)
    {
        vip = _vip;
    }
}

/// <summary>
/// Copies of this struct share the same teammateInfoList object, so list changes made through one
/// copy show in the others, while leaderID and the other fields belong to each copy.
/// </summary>
[System.Serializable]
public struct TeamInfo
{
    public string leaderID;
    public string teamID;

    public string channelName;

    public List<TeammateInfo> teammateInfoList;

    /// <summary>
    /// The leader becomes the only member and is not ready; _leaderName is stored only in that
    /// entry.
    /// </summary>
    public TeamInfo(string _leaderID, string _leaderName, string _teamID, string _channelName, int _characterNum, int _petNum, int _vip)
    {
        leaderID = _leaderID;
        teamID = _teamID;
        channelName = _channelName;
        teammateInfoList = new List<TeammateInfo>();
        teammateInfoList.Add(new TeammateInfo(_leaderID, _leaderName, false, _characterNum, _petNum, _vip));
    }

    /// <summary>
    /// Replaces the roster from a string such as "p1|Name1|True|2|0|1,p2|Name2|False|1|3|0", which
    /// gives two members with p1 as leader. Only the exact text "True" sets ready, which matches
    /// bool.ToString. Each entry needs six fields with integers in the last three, or indexing or
    /// int.Parse throws. An empty string gives one empty entry and throws.
    /// </summary>
    public void SyncTeamPlayerList(string _playersStr)
    {
        string[] players = _playersStr.Split(',');
        teammateInfoList = new List<TeammateInfo>();
        for (int i = 0; i < players.Length; i++)
        {
            string[] info = players[i].Split('|');

            teammateInfoList.Add(

                new TeammateInfo(
                    info[0],
                    info[1],
                    (info[2] == "True") ? true : false,
                    int.Parse(info[3]),
                    int.Parse(info[4]),
                    int.Parse(info[5])
                    )
                );
        }

        leaderID = teammateInfoList[0].playerId;
    }

    /// <summary>
    /// Appends a member who is not ready; duplicate IDs are not checked.
    /// </summary>
    public void AddPlayer(string playerID, string playerName, int characterNum, int petNum, int vip)
    {
        teammateInfoList.Add(new TeammateInfo(playerID, playerName, false, characterNum, petNum, vip));
    }

    /// <summary>
    /// Removes the first matching member and recomputes the leader, so removing the leader promotes
    /// the next member; an empty roster leaves leaderID empty.
    /// </summary>
    public void RemovePlayer(string playerID)
    {
        for (int i = 0; i < teammateInfoList.Count; i++)
        {
            if (teammateInfoList[i].playerId == playerID)
            {
                teammateInfoList.RemoveAt(i);
                break;
            }
        }

        leaderID = teammateInfoList.Count > 0 ? teammateInfoList[0].playerId : string.Empty;
    }

    /// <summary>
    /// Writes only ID, name and ready flag, so this output cannot be fed to SyncTeamPlayerList.
    /// </summary>
    public string DebugList()
    {
        string str = string.Empty;

        for (int i = 0; i < teammateInfoList.Count; i++)
        {
            str += teammateInfoList[i].playerId + "|" + teammateInfoList[i].playerName + "|" + teammateInfoList[i].playerIsReady;
            if (i != teammateInfoList.Count - 1)
                str += ",";
        }

        return str;
    }

    /// <summary>
    /// A null roster yields an empty array.
    /// </summary>
    public string[] PlayerIDListToString()
    {
        if (teammateInfoList != null)
        {
            string[] str = new string[teammateInfoList.Count];

            for (int i = 0; i < teammateInfoList.Count; i++)
            {
                str[i] = teammateInfoList[i].playerId;
            }

            return str;
        }
        else
            return new string[0];
    }

    /// <summary>
    /// Returns the IDs of everyone but the first entry; with exactly one member it returns null,
    /// not an empty array.
    /// </summary>
    public string[] PlayerIDListToString_RemoveLeader()
    {
        if (teammateInfoList.Count != 1)
        {
            string[] str = new string[teammateInfoList.Count - 1];

            for (int i = 1; i < teammateInfoList.Count; i++)
            {
                str[i - 1] = teammateInfoList[i].playerId;
            }

            return str;
        }
        else
            return null;
    }

    /// <summary>
    /// Names and IDs must not contain ',' or '|', or SyncTeamPlayerList splits them wrongly.
    /// </summary>
    public string GetTeammateInfoListToString()
    {
        string str = string.Empty;

        for (int i = 0; i < teammateInfoList.Count; i++)
        {
            str += teammateInfoList[i].playerId + "|" + teammateInfoList[i].playerName + "|" + teammateInfoList[i].playerIsReady + "|" + teammateInfoList[i].characterNum + "|" + teammateInfoList[i].petNum + "|" + teammateInfoList[i].vip;
            if (i != teammateInfoList.Count - 1)
                str += ",";
        }

        return str;
    }
}
