/*
 * Sends changed player data to the server in separate categories. Other code marks a category by
 * setting its static flag, and the instance flags let the same thing be done from the inspector.
 * Every 3 s each upload method checks its flag, clears it and starts a gameNetwork coroutine with
 * the phone number, the verification code and the current data. The shared callback trims the
 * server reply, and on "false" it deletes all data through gameOptionsMenu.
 */
using UnityEngine;

public class UploadPlayerDataSystem : MonoBehaviour {

	public static bool needUploadMoneyAndDiamond = false;
	public static bool needUploadFriendList = false;
	public static bool needUploadCharactersData = false;
	public static bool needUploadParachutesData = false;
	public static bool needUploadPetsData = false;
	public static bool needUploadBoxesData = false;
	public static bool needUploadPersonalData = false;
	public static bool needUploadActiveValuelData = false;
	public static bool needUploadVipLv = false;
	public static bool needUploadTotalPaymentAmount = false;

	/// <summary>
	/// Inspector toggles: Update copies each one into its static flag and then resets it, so each
	/// tick of the box queues one upload.
	/// </summary>
	public bool _needUploadMoneyAndDiamond = false;
	public bool _needUploadFriendList = false;
	public bool _needUploadCharactersData = false;
	public bool _needUploadParachutesData = false;
	public bool _needUploadPetsData = false;
	public bool _needUploadBoxesData = false;
	public bool _needUploadPersonalData = false;
	public bool _needUploadActiveValuelData = false;
	public bool _needUploadVipLv = false;
	public bool _needUploadTotalPaymentAmount = false;

	//----------

	/// <summary>
	/// 伺服器相關
	/// </summary>
	[SerializeField]	private GameNetwork gameNetwork;
	[SerializeField]	private GameOptionsMenu gameOptionsMenu;

	//----------

	void Start () {
		// Scheduling happens only when a phone number is set, and each category runs on its own
		// timer, first after 3 s and then every 3 s.
		if (PlayerInformation.PhoneNumber != string.Empty) {
			InvokeRepeating ("UploadMoneyAndDiamond", 3f, 3f);
			InvokeRepeating ("UploadFriendList", 3f, 3f);
			InvokeRepeating ("UploadCharactersData", 3f, 3f);
			InvokeRepeating ("UploadParachutesData", 3f, 3f);
			InvokeRepeating ("UploadPetsData", 3f, 3f);
			InvokeRepeating ("UploadBoxesData", 3f, 3f);
			InvokeRepeating ("UploadPersonalData", 3f, 3f);
			InvokeRepeating ("UploadActiveValuelData", 3f, 3f);
			InvokeRepeating ("UploadVipLv", 3f, 3f);
			InvokeRepeating ("UploadTotalPaymentAmount", 3f, 3f);
		}
	}

	void Update () {
		// Setting the static flag only queues the upload, so it is sent at the category's next 3 s
		// check.
		if (_needUploadMoneyAndDiamond) {
			_needUploadMoneyAndDiamond = false;
			needUploadMoneyAndDiamond = true;
		}
		if (_needUploadFriendList) {
			_needUploadFriendList = false;
			needUploadFriendList = true;
		}
		if (_needUploadCharactersData) {
			_needUploadCharactersData = false;
			needUploadCharactersData = true;
		}
		if (_needUploadParachutesData) {
			_needUploadParachutesData = false;
			needUploadParachutesData = true;
		}
		if (_needUploadPetsData) {
			_needUploadPetsData = false;
			needUploadPetsData = true;
		}
		if (_needUploadBoxesData) {
			_needUploadBoxesData = false;
			needUploadBoxesData = true;
		}
		if (_needUploadPersonalData) {
			_needUploadPersonalData = false;
			needUploadPersonalData = true;
		}
		if (_needUploadActiveValuelData) {
			_needUploadActiveValuelData = false;
			needUploadActiveValuelData = true;
		}
		if (_needUploadVipLv) {
			_needUploadVipLv = false;
			needUploadVipLv = true;
		}
		if (_needUploadTotalPaymentAmount) {
			_needUploadTotalPaymentAmount = false;
			needUploadTotalPaymentAmount = true;
		}
	}

	//----------

	void UploadMoneyAndDiamond () {
		// The flag is cleared before the request starts, so a change made while the upload runs
		// sets it again and is sent at the next check.
		if (needUploadMoneyAndDiamond) {
			needUploadMoneyAndDiamond = false;
			this.StartCoroutine (
				gameNetwork.UploadMoneyAndDiamond (
					PlayerInformation.PhoneNumber,
					PlayerInformation.VerificationCode,
					PlayerInformation.Money,
					PlayerInformation.Diamond,
					UploadCallBack
				)
			);
		}
	}

	void UploadFriendList () {
		if (needUploadFriendList) {
			needUploadFriendList = false;
			// The friend list is read from PlayerPrefs under "FriendList", with an empty string
			// sent when that key is not stored.
			this.StartCoroutine (
				gameNetwork.UploadFriendList (
					PlayerInformation.PhoneNumber,
					PlayerInformation.VerificationCode,
					PlayerPrefs.GetString ("FriendList", string.Empty),
					UploadCallBack
				)
			);
		}
	}

	void UploadCharactersData () {
		if (needUploadCharactersData) {
			needUploadCharactersData = false;
			this.StartCoroutine (
				gameNetwork.UploadCharactersData (
					PlayerInformation.PhoneNumber,
					PlayerInformation.VerificationCode,
					PlayerInformation.GetOwnCharacters (),
					UploadCallBack)
			);
		}
	}

	void UploadParachutesData () {
		if (needUploadParachutesData) {
			needUploadParachutesData = false;
			this.StartCoroutine (
				gameNetwork.UploadParachutesData (
					PlayerInformation.PhoneNumber,
					PlayerInformation.VerificationCode,
					PlayerInformation.GetOwnParachutes (),
					UploadCallBack)
			);
		}
	}

	void UploadPetsData () {
		if (needUploadPetsData) {
			needUploadPetsData = false;
			this.StartCoroutine (
				gameNetwork.UploadPetsData (
					PlayerInformation.PhoneNumber,
					PlayerInformation.VerificationCode,
					PlayerInformation.GetOwnPets (),
					UploadCallBack)
			);
		}
	}

	void UploadBoxesData () {
		if (needUploadBoxesData) {
			needUploadBoxesData = false;
			// Box data comes from BoxesSystem rather than PlayerInformation.
			this.StartCoroutine (
				gameNetwork.UploadBoxesData (
					PlayerInformation.PhoneNumber,
					PlayerInformation.VerificationCode,
					BoxesSystem.GetBoxesData (),
					UploadCallBack)
			);
		}
	}

	void UploadPersonalData () {
		if (needUploadPersonalData) {
			needUploadPersonalData = false;
			this.StartCoroutine (
				gameNetwork.UploadPersonalData (
					PlayerInformation.PhoneNumber,
					PlayerInformation.VerificationCode,
					PlayerInformation.GetPersonalData (),
					UploadCallBack)
			);
		}
	}

	void UploadActiveValuelData () {
		if (needUploadActiveValuelData) {
			needUploadActiveValuelData = false;
			// Active value data comes from PlayerActiveValueInformation.
			this.StartCoroutine (
				gameNetwork.UploadActiveValuelData (
					PlayerInformation.PhoneNumber,
					PlayerInformation.VerificationCode,
					PlayerActiveValueInformation.GetActiveValueData (),
					UploadCallBack)
			);
		}
	}

	void UploadVipLv () {
		if (needUploadVipLv) {
			needUploadVipLv = false;
			// The VIP level is sent as its ToString text.
			this.StartCoroutine (
				gameNetwork.UploadVipLv (
					PlayerInformation.PhoneNumber,
					PlayerInformation.VerificationCode,
					PlayerInformation.VipLv.ToString (),
					UploadCallBack)
			);
		}
	}

	void UploadTotalPaymentAmount () {
		if (needUploadTotalPaymentAmount) {
			needUploadTotalPaymentAmount = false;
			// The payment total is sent as its ToString text.
			this.StartCoroutine (
				gameNetwork.UploadTotalPaymentAmount (
					PlayerInformation.PhoneNumber,
					PlayerInformation.VerificationCode,
					PlayerInformation.TotalPaymentAmount.ToString (),
					UploadCallBack)
			);
		}
	}

	void UploadCallBack (string text) {
		// Trimming removes spaces and line breaks around the reply before comparing it.
		text = text.Trim ();
		// A reply of "true" leaves the data as it is.
		if (text == "true") {
		}
		else if (text == "false") {
			gameOptionsMenu.DeleteAllData ();
		}
	}
}
