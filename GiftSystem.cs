/*
 * Applies a gift string to player data. The string holds '|'-separated entries, each a
 * ':'-separated type followed by values. Money and Diamond add their amount. SkinNum rewrites the
 * chosen owned-character record with "3" as its first field and keeps its other two fields. XianYu
 * and ShuRen add to the third field of records 6 and 7. Unknown types are skipped.
 */
using UnityEngine;

public class GiftSystem : MonoBehaviour
{
    public void GetGift(string giftStr)
    {
        //"giftStr" = "SkinNum:2:1 |Money:34" 
        string[] gifts = giftStr.Split('|');
        for (int i = 0; i < gifts.Length; i++)
        {
            //"gifts[i]" = "SkinNum:2:1" 
            string[] eachGift = gifts[i].Split(':');

            //switch "eachGift[0]"" this gift type
            switch (eachGift[0])
            {
                case "SkinNum":
                    // Owned-character data is '/'-separated records of '|'-separated fields;
                    // "SkinNum:2" selects record 2.
                    string[] ownCharacter = PlayerInformation.GetOwnCharacters().Split('/')[int.Parse(eachGift[1])].Split('|');

                    PlayerInformation.SetOwnCharacters(int.Parse(eachGift[1]), "3", ownCharacter[1], ownCharacter[2]);
                    break;
                case "Money":

                    //"Money:50"
                    PlayerInformation.Money += int.Parse(eachGift[1]);
                    break;
                case "Diamond":
                    //"Diamond:50"
                    PlayerInformation.Diamond += int.Parse(eachGift[1]);
                    break;
                case "XianYu":
                    //"XianYu:1"
                    ownCharacter = PlayerInformation.GetOwnCharacters().Split('/')[6].Split('|');
                    // Example: record 6 "a|b|2" with "XianYu:1" is stored as "a", "b", "3".
                    PlayerInformation.SetOwnCharacters(6, ownCharacter[0], ownCharacter[1], (int.Parse(ownCharacter[2]) + int.Parse(eachGift[1])).ToString());
                    break;
                case "ShuRen":
                    //"ShuRen:1"
                    ownCharacter = PlayerInformation.GetOwnCharacters().Split('/')[7].Split('|');
                    PlayerInformation.SetOwnCharacters(7, ownCharacter[0], ownCharacter[1], (int.Parse(ownCharacter[2]) + int.Parse(eachGift[1])).ToString());
                    break;
            }
        }
    }
}
