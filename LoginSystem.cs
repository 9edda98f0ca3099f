/*
 * Drives startup login as a chain of polled server calls, each repeated every seven seconds by
 * InvokeRepeating until its callback cancels it. First the server's version list is checked
 * against the game version: a match or development mode leads to the main menu if a phone number
 * is stored, and to the login buttons otherwise. MobileRegisterOrLogin then gets a network ID and
 * registers the local profile. On a "false" reply it downloads the stored account instead. The
 * boolean flags make the version, register and account stages act only on their first accepted
 * reply.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoginSystem : MonoBehaviour
{
    [SerializeField] private GameLoginMenu gameLoginMenu;
    public bool isDevelopmentMode;

    private bool isGetServerVersion = false;
    private string tempPhoneNumber;
    private bool isGetRegisterToServerResult = false;
    private bool isGetPlayerAllData = false;

    /// <summary>
    /// Replaced in Start by GameCommonProperties.AndroidGameVersion, which is the value the version
    /// check compares against.
    /// </summary>
    string _GameVersion = "1";

    private void Start()
    {
        _GameVersion = GameCommonProperties.AndroidGameVersion;

        if(Localization.language == "English")
        {
            gameLoginMenu.gameVersion_UILabel.text = "V" + GameCommonProperties.AndroidGameVersion;
        }
        else
        {
            gameLoginMenu.gameVersion_UILabel.text = "V" + GameCommonProperties.AndroidGameVersion;
        }


        PlayerInformation.ChangeCharactersFormat();
        // The first check runs immediately, then repeats every seven seconds until a reply
        // arrives.
        InvokeRepeating ("CheckServerVersion", 0f, 7f);
    }

    public void LoadMainMenu()
    {
        SceneManager.LoadScene ("MainMenu");
    }

    private void CheckServerVersion()
    {
        StartCoroutine(GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().GetServerVersionAndLimitID(GetServerVersion));
    }

    private void GetServerVersion(string message)
    {
        if (!isGetServerVersion)
        {
            isGetServerVersion = true;
            CancelInvoke("CheckServerVersion");
            // The second '-' segment is a '/'-separated list of "gameVersion|roomVersion" pairs;
            // the pair whose first field equals _GameVersion supplies
            // PlayerInformation.RoomVersion.
            string[] parts1 = message.Split(new char[] { '-' });
            string[] parts = parts1[0].Split(new char[] { '|' });
            string[] version = parts1[1].Split(new char[] { '/' });

            bool isMatch = false;
            for (int i = 0; i < version.Length; i++) 
            {
                string[] versions = version[i].Split(new char[] { '|' });

                if (versions[0] == _GameVersion)
                {
                    isMatch = true;
                    // Development mode accepts any version and leaves RoomVersion unchanged.
                    if (!isDevelopmentMode)
                    {
                        PlayerInformation.RoomVersion = versions[1];
                    }
                    
                    break;
                }
            }

            if (isMatch || isDevelopmentMode)
            {
                if (PlayerInformation.PhoneNumber != string.Empty)
                {
                    LoadMainMenu();
                }
                else
                {
                    gameLoginMenu.loginButtons.SetActive(true);
                }
            }
            else
            {
                // Only the update prompt is shown; polling was already cancelled above, so no
                // further check runs.
                gameLoginMenu.pleaseUpdateGame.SetActive(true);
                return;
            }
        }
    }

    public void TestMobileRegisterOrLogin()
    {
        MobileRegisterOrLogin("7");
    }

    public void MobileRegisterOrLogin(string phoneNumber)
    {
        tempPhoneNumber = phoneNumber;
        // Polls for a network ID; the phone number is kept for the later register and account
        // calls.
        InvokeRepeating ("CheckPlayerNetworkID", 0f, 7f);
    }

    private void CheckPlayerNetworkID()
    {
        StartCoroutine(GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().GetNewID(GetPlayerNetworkID));
    }

    private void GetPlayerNetworkID(string text)
    {
        // Without a stored ID, the server's ID becomes both the ID and the name; with one, the
        // existing ID is kept. Either way a fresh verification code is made and registration
        // polling starts.
        if(PlayerInformation.GetPlayerNetworkID() == string.Empty)
        {
            CancelInvoke("CheckPlayerNetworkID");
            text = text.Trim();
            PlayerInformation.SetPlayerNetworkID(text);
            PlayerInformation.MyName = text;
            GetNewRandomVerificationCode();
            InvokeRepeating ("RegisterToServer", 0f, 7f);
        }
        else
        {
            CancelInvoke("CheckPlayerNetworkID");
            GetNewRandomVerificationCode();
            InvokeRepeating ("RegisterToServer", 0f, 7f);
        }
    }

    private void GetNewRandomVerificationCode()
    {
        using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
        {
            byte[] bytes = new byte[4];
            rng.GetBytes(bytes);
            // A random 32-bit value modulo 899999 gives 0 to 899998, so the code is a six-digit
            // number from 100000 to 999998.
            PlayerInformation.VerificationCode = (100000 + (int)(System.BitConverter.ToUInt32(bytes, 0) % 899999u)).ToString();
        }
    }

    private void RegisterToServer()
    {
        // Sends the phone number, the code, the ID, the name and the full local profile in one
        // call.
        StartCoroutine(GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().RegisterToServer(tempPhoneNumber, 
            PlayerInformation.VerificationCode, PlayerInformation.GetPlayerNetworkID(), PlayerInformation.MyName, 
            PlayerInformation.Money.ToString(), PlayerInformation.Diamond.ToString(), 
            PlayerPrefs.GetString("FriendList", string.Empty), 
            PlayerInformation.GetOwnCharacters(), PlayerInformation.GetOwnParachutes(), PlayerInformation.GetOwnPets(), BoxesSystem.GetBoxesData(), 
            PlayerInformation.GetPersonalData(), PlayerActiveValueInformation.GetActiveValueData(),
            PlayerInformation.VipLv.ToString(), PlayerInformation.TotalPaymentAmount.ToString(),
            RegisterToServerResult));
    }

    private void RegisterToServerResult(string text)
    {
        if(!isGetRegisterToServerResult)
        {
            text = text.Trim();
            isGetRegisterToServerResult = true;
            CancelInvoke("RegisterToServer");
            // On "true" the phone number is saved and the main menu loads; on "false" the server's
            // account data is polled instead. Any other reply still ends polling and does nothing
            // further.
            if(text == "true")
            {
                PlayerInformation.PhoneNumber = tempPhoneNumber;
                LoadMainMenu();
            }
            else if(text == "false")
            {
                InvokeRepeating ("GetPlayerAllData", 0f, 7f);
            }
        }
    }

    private void GetPlayerAllData()
    {
        StartCoroutine(GameObject.FindWithTag("GameNetwork").GetComponent<GameNetwork>().GetPlayerAllData(tempPhoneNumber, PlayerInformation.VerificationCode, GetPlayerAllDataCompleted));
    }

    private void GetPlayerAllDataCompleted(string text)
    {
        if(!isGetPlayerAllData)
        {
            // Empty replies are ignored, so polling continues.
            if(text != string.Empty)
            {
                isGetPlayerAllData = true;
                CancelInvoke("GetPlayerAllData");
                text = text.Trim();
                // The reply holds fifteen '}'-separated fields in the fixed order below, from
                // phone number to total payment amount, and they replace the local values.
                string[] Message = text.Split(new char[] { '}' });
                PlayerInformation.PhoneNumber = Message[0];
                PlayerInformation.SetPlayerNetworkID(Message[1]);
                PlayerInformation.MyName = Message[2];
                PlayerInformation.Money = int.Parse(Message[3]);
                PlayerInformation.Diamond = int.Parse(Message[4]);
                PlayerInformation.VerificationCode = Message[5];
                PlayerPrefs.SetString("FriendList", Message[6].Trim());
                PlayerInformation.SetOwnCharacters(Message[7]);
                PlayerInformation.SetOwnParachutes(Message[8]);
                PlayerInformation.SetOwnPets(Message[9]);
                BoxesSystem.SetBoxedData(Message[10]);
                PlayerInformation.SetPersonalData(Message[11]);
                PlayerActiveValueInformation.SetActiveValueData(Message[12]);
                PlayerInformation.VipLv = int.Parse(Message[13]);
                PlayerInformation.TotalPaymentAmount = int.Parse(Message[14]);
                LoadMainMenu();
            }
        }
    }
}
