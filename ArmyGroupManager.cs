/*
 * Splits players into a Blue and a Red group over Photon and keeps the roster lists used for
 * friend-or-foe checks. After Initialized, the local client asks the master client once a second
 * to assign its Human. The master prunes destroyed entries, adds an unlisted Human to the smaller
 * list and replies with the group name. That reply stores the group, stops the requests and runs
 * the callback. Login and Logout edit the lists by the Human's own armyGroupID, IsSameArmyGroup
 * compares the groups recorded for two player ids, and Update shows both counts on a label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ArmyGroupManager : Photon.PunBehaviour
{
    public Human myHuman;

    /// <summary>
    /// Runs once, when the first group assignment arrives in MatchArmyGroupFinished.
    /// </summary>
    private Action CallBack;

    public UILabel uiLabel;

    /// <summary>
    /// The master client fills these through MatchArmyGroup; otherwise they change only through
    /// Login and Logout.
    /// </summary>
    public List<Human> aramyGroupHumanList_Blue = new List<Human>();
    public List<Human> aramyGroupHumanList_Red = new List<Human>();

    public void Initialized(Human _myHuman, Action _CallBack)
    {
        CallBack = _CallBack;
        myHuman = _myHuman;
        InvokeRepeating("JoinArmyGroupRequest", 1, 1);
    }

    /// <summary>
    /// Walks backwards so RemoveAt on destroyed entries does not shift indexes still to be visited;
    /// a Human whose id is already listed is not added twice, and any armyGroupID other than Blue
    /// or Red is ignored.
    /// </summary>
    public void Login(Human human)
    {
        if (human.armyGroupID == "Blue")
        {
            for (int i = aramyGroupHumanList_Blue.Count - 1; i >= 0; i--)
            {
                if (aramyGroupHumanList_Blue[i] == null)
                {
                    aramyGroupHumanList_Blue.RemoveAt(i);
                }
                else
                {
                    if (aramyGroupHumanList_Blue[i].id == human.id)
                    {
                        return;
                    }
                }
            }
            aramyGroupHumanList_Blue.Add(human);
        }
        else if (human.armyGroupID == "Red")
        {
            for (int i = aramyGroupHumanList_Red.Count - 1; i >= 0; i--)
            {
                if (aramyGroupHumanList_Red[i] == null)
                {
                    aramyGroupHumanList_Red.RemoveAt(i);
                }
                else
                {
                    if (aramyGroupHumanList_Red[i].id == human.id)
                    {
                        return;
                    }
                }
            }
            aramyGroupHumanList_Red.Add(human);
        }
    }

    public void Logout(Human human)
    {
        if (human.armyGroupID == "Blue")
        {
            for (int i = 0; i < aramyGroupHumanList_Blue.Count; i++)
            {
                if (aramyGroupHumanList_Blue[i].id == human.id)
                {
                    aramyGroupHumanList_Blue.RemoveAt(i);
                }
            }
        }
        else if (human.armyGroupID == "Red")
        {
            for (int i = 0; i < aramyGroupHumanList_Red.Count; i++)
            {
                if (aramyGroupHumanList_Red[i].id == human.id)
                {
                    aramyGroupHumanList_Red.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Repeats every second until MatchArmyGroupFinished cancels it, so a request that gets no
    /// answer is sent again.
    /// </summary>
    public void JoinArmyGroupRequest()
    {
        photonView.RPC("MatchArmyGroup", PhotonTargets.MasterClient, myHuman.photonView.viewID);
    }

    [PunRPC]
    void MatchArmyGroup(int viewID, PhotonMessageInfo info)
    {
        if (PhotonNetwork.isMasterClient)
        {
            Human human = PhotonView.Find(viewID).GetComponent<Human>();
            bool exist = false;

            // Both lists are scanned in full even after a match, so every destroyed entry is
            // pruned before the counts are compared.
            for (int i = aramyGroupHumanList_Blue.Count - 1; i >= 0; i--)
            {
                if (aramyGroupHumanList_Blue[i] == null)
                {
                    aramyGroupHumanList_Blue.RemoveAt(i);
                }
                else if (human.id == aramyGroupHumanList_Blue[i].id)
                {
                    exist = true;
                }
            }
            for (int i = aramyGroupHumanList_Red.Count - 1; i >= 0; i--)
            {
                if (aramyGroupHumanList_Red[i] == null)
                {
                    aramyGroupHumanList_Red.RemoveAt(i);
                }
                else if (human.id == aramyGroupHumanList_Red[i].id)
                {
                    exist = true;
                }
            }

            if (!exist)
            {
                // Ties go to Blue: with Blue 2 and Red 2 the Human joins Blue, and with Blue 3 and
                // Red 2 it joins Red.
                if (aramyGroupHumanList_Blue.Count <= aramyGroupHumanList_Red.Count)
                {
                    aramyGroupHumanList_Blue.Add(human);

                    photonView.RPC("MatchArmyGroupFinished", info.sender, "Blue");
                }
                else
                {
                    aramyGroupHumanList_Red.Add(human);

                    photonView.RPC("MatchArmyGroupFinished", info.sender, "Red");
                }
            }
            else
            {
                // No reply is sent in this case.
                Debug.Log("已存在");
            }
        }
    }

    [PunRPC]
    void MatchArmyGroupFinished(string armyGroupID)
    {
        // Only the first reply counts; replies to repeated requests are ignored, so the callback
        // runs once.
        if (PlayerInformation.MyArmyGroupID == null || PlayerInformation.MyArmyGroupID == String.Empty)
        {
            PlayerInformation.MyArmyGroupID = armyGroupID;
            Debug.Log("已匹配到 " + PlayerInformation.MyArmyGroupID + " 队");
            CancelInvoke("JoinArmyGroupRequest");
            CallBack.Invoke();
        }
    }

    void Update()
    {
        // The bracketed hex codes color each count in the label's markup, and [-] ends the color.
        uiLabel.text = "[0088ff]蓝队：" + aramyGroupHumanList_Blue.Count + "人[-]     [ff3300]红队：" + aramyGroupHumanList_Red.Count + "人[-]";
    }

    /// <summary>
    /// Two equal ids always count as the same group. Otherwise each id takes the armyGroupID of the
    /// matching Human in either list, starting from the unequal defaults "-1" and "-2", so a player
    /// found in neither list never matches: A listed as Blue and B unlisted compare "Blue" with
    /// "-2" and give false.
    /// </summary>
    public bool IsSameArmyGroup(string player0_ID, string player1_ID)
    {
        if (player0_ID != player1_ID)
        {
            string armyGroup0 = "-1", armyGroup1 = "-2";

            for (int i = 0; i < aramyGroupHumanList_Blue.Count; i++)
            {
                if (aramyGroupHumanList_Blue[i].id == player0_ID)
                {
                    armyGroup0 = aramyGroupHumanList_Blue[i].armyGroupID;
                }
                if (aramyGroupHumanList_Blue[i].id == player1_ID)
                {
                    armyGroup1 = aramyGroupHumanList_Blue[i].armyGroupID;
                }
            }
            for (int i = 0; i < aramyGroupHumanList_Red.Count; i++)
            {
                if (aramyGroupHumanList_Red[i].id == player0_ID)
                {
                    armyGroup0 = aramyGroupHumanList_Red[i].armyGroupID;
                }
                if (aramyGroupHumanList_Red[i].id == player1_ID)
                {
                    armyGroup1 = aramyGroupHumanList_Red[i].armyGroupID;
                }
            }

            if (armyGroup0 == armyGroup1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }
}
