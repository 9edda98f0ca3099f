/*
 * Shows the helicopter a player respawns in and runs the jump from it. ForceJump schedules
 * ForceJump2 after a delay. If the player calls Jump first, the pending call is cancelled and the
 * GameManager countdown is stopped. Otherwise ForceJump2 hides the button, switches the camera and
 * makes the local player's human parachute. Say places chat bubbles around the helicopter, and
 * Message1 and Message2 queue fixed broadcast texts.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using Photon;


public class Helicopter_RespawnPoint : UnityEngine.MonoBehaviour {

	private bool active;
	private bool isInitialized;

	[SerializeField]
	private NGUIGameObject parachutingButton;
	[SerializeField]
	private CloudSystem cloudSystem;
	[SerializeField]
	private ChatBubble chatBubble_Prefab;
	[SerializeField]
	private Transform chatBubbleRoot;


	[SerializeField]
	private GameObject helicopter_Blue;
	[SerializeField]
	private GameObject helicopter_Red;


    private BroadcastSystem broadcastSystem;


    private void Start()
    {
        // Looked up once by tag; Message1 and Message2 rely on it having been set here.
        broadcastSystem = GameObject.FindWithTag("BroadcastSystem").GetComponent<BroadcastSystem>();
    }
    private void Message1()
    {
        if (Localization.language == "English")
        {
            broadcastSystem.AddNewBroadcastMessage("请点开左上角小地图");
        }
        else
        {
            broadcastSystem.AddNewBroadcastMessage("请点开左上角小地图");
        }
    }
    private void Message2()
    {
        if (Localization.language == "English")
        {
            broadcastSystem.AddNewBroadcastMessage("跳伞至白圈(安全区)内");
        }
        else
        {
            broadcastSystem.AddNewBroadcastMessage("跳伞至白圈(安全区)内");
        }
    }
	/// <summary>
	/// The two models are exclusive, so exactly one of blue or red stays active.
	/// </summary>
	public void FriendlyHelicopter() {
		helicopter_Blue.SetActive(true);
		helicopter_Red.SetActive(false);
	}

	public void EnemyHelicopter() {
		helicopter_Blue.SetActive(false);
		helicopter_Red.SetActive(true);
	}

	public void ForceJump(int time) {
		// The delay is in seconds, and the call goes by method name, so renaming ForceJump2 breaks
		// it without a compile error.
		Invoke("ForceJump2", time);
	}

	private void ForceJump2()
	{
		parachutingButton.Hide();
		
		GameObject.FindGameObjectWithTag("GameCamera").GetComponent<GameCamera>().ParachutingMode();
		
		// The human is found by the local player's network ID, so this only drives the local
		// player.
		GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().FindHumanByID(PlayerInformation.GetPlayerNetworkID()).Parachuting();
	}

	public void Jump()
	{
		parachutingButton.Hide();
		// Cancels by method name and does nothing when no call is pending.
		CancelInvoke("ForceJump2");
		GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().StopForceJumpCountDown();
	}

	public void Say(string id, string message) {

		// Only messages that pass SenesitiveWord.IsChinese get a bubble, and all others are
		// dropped.
		if (SenesitiveWord.IsChinese(message) == true) {
			Vector3 randomPoint = MyRandom.BetweenTwoSpheresRandomPoint2D(0f, 150f);
			// The 2D offset lies within 150 units of the helicopter and is then lifted to a fixed
			// height of 172. For example, (80, 0, -30) becomes (80, 172, -30).
			randomPoint.y = 172f;
			
			ChatBubble chatBubble =  GamePool.chatBubblePool.Spawn((this.transform.position + randomPoint), Quaternion.Euler(new Vector3(90f, 45f, 0f))).GetComponent<ChatBubble>();
			chatBubble.SetMessage(id, message, this.transform, randomPoint, 150f);
		}
	}


}
