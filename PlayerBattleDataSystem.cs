/*
 * Keeps each player's kill, death and score for a Photon match, with the master client holding the
 * figures that other clients copy. Non-master clients ask the master for the whole table until a
 * reply arrives, and the master pushes it to everyone every ten seconds. Both paths use one text
 * format: "id|kill|death|score" records joined by "/". Login and Logout add and remove entries,
 * and the SetPlayer methods add deltas to them; all of these do nothing once isGameOver is set.
 * After each push, every client works out the top scorer of Blue and Red, announces a new leader
 * once, and hands the leaders to the crown system.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerBattleDataSystem : Photon.PunBehaviour {
	[SerializeField]
	GameManager gameManager;
	[SerializeField]
	BroadcastSystem broadcastSystem;
	[SerializeField]
	TeammateManager teammateManager;

	public PlayerBattleScoreLeaderboardMenu playerBattleScoreLeaderboardMenu;
	[SerializeField]
	CrownSystem crownSystem;

	/// <summary>
	/// The master sets this at once. Other clients set it on their first reply, which is the only
	/// reply they apply.
	/// </summary>
	bool isInitialized = false;
	bool isGameOver = false;

	/// <summary>
	/// Last leader announced per side, so that the same leader is not broadcast again on every
	/// ten-second sync.
	/// </summary>
	string lastBlueTopScorePlayerID;
	string lastRedTopScorePlayerID;

	[SerializeField]
	List<PlayerBattleData> playerBattleDatas = new List<PlayerBattleData> ();

	void Awake () {
		if (!PhotonNetwork.isMasterClient) {
			// Polling starts after 1 s and repeats every 2 s until the reply handler or the master
			// check below cancels it.
			InvokeRepeating ("GetAllPlayerBattleDatas", 1, 2);
		} else {
			isInitialized = true;
		}

		// This is scheduled on every client, but the method checks for the master each time. If
		// the master role moves to this client, it starts pushing.
		InvokeRepeating ("SyncAllPlayerBattleDatas_MasterClient", 10, 10);
	}

	void GetAllPlayerBattleDatas () {
		if (!PhotonNetwork.isMasterClient) {
			photonView.RPC ("GetAllPlayerBattleDatas_Requset", PhotonTargets.MasterClient);
		} else {
			isInitialized = true;
			CancelInvoke ("GetAllPlayerBattleDatas");
		}
	}

	[PunRPC]
	void GetAllPlayerBattleDatas_Requset (PhotonMessageInfo info) {
		// With two players this gives, for example, "a|3|1|1200/b|0|2|50", with no trailing slash.
		// An empty list sends "".
		string _playerBattleDatasString = string.Empty;
		for (int i = 0; i < playerBattleDatas.Count; i++) {
			_playerBattleDatasString += playerBattleDatas [i].id + "|" + playerBattleDatas [i].kill + "|" + playerBattleDatas [i].death + "|" + playerBattleDatas [i].score;

			if (i < playerBattleDatas.Count - 1) {
				_playerBattleDatasString += "/";
			}
		}

		photonView.RPC ("GetAllPlayerBattleDatas_Reply", info.sender, _playerBattleDatasString);
	}

	[PunRPC]
	void GetAllPlayerBattleDatas_Reply (string _playerBattleDatasString) {
		// Overlapping requests can bring several replies. Only the first one is applied.
		if (!isInitialized) {
			isInitialized = true;
			CancelInvoke ("GetAllPlayerBattleDatas");

			string[] _playerBattleDatasStrings = _playerBattleDatasString.Split ('/');
			for (int i = 0; i < _playerBattleDatasStrings.Length; i++) {
				string[] _playerBattleDatasString_2 = _playerBattleDatasStrings [i].Split ('|');
				// Records whose id is not in the local list are skipped. Local entries that are
				// missing from the text keep their values. Level, team and name are not sent.
				for (int l = 0; l < playerBattleDatas.Count; l++) {
					if (playerBattleDatas [l].id == _playerBattleDatasString_2 [0]) {
						playerBattleDatas [l].SetKill (int.Parse (_playerBattleDatasString_2 [1]));
						playerBattleDatas [l].SetDeath (int.Parse (_playerBattleDatasString_2 [2]));
						playerBattleDatas [l].SetScore (int.Parse (_playerBattleDatasString_2 [3]));
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// If the id is already known, its level, team and army group are refreshed and its kill, death
	/// and score are kept. An unknown id gets a new entry.
	/// </summary>
	public void Login (Human human) {
		if (!isGameOver) {
			for (int i = 0; i < playerBattleDatas.Count; i++) {
				if (playerBattleDatas [i].id == human.id) {
					playerBattleDatas [i].SetLevel (human.level);
					playerBattleDatas [i].SetTeamID (human.teamID);
					playerBattleDatas [i].SetArmyGroupID (human.armyGroupID);
					return;
				}
			}

			playerBattleDatas.Add (new PlayerBattleData (human.id, human.playerName, human.teamID, human.armyGroupID));
		}
	}

	public void Logout (Human human) {
		if (!isGameOver) {
			for (int i = 0; i < playerBattleDatas.Count; i++) {
				if (playerBattleDatas [i].id == human.id) {
					// The entry and its figures are dropped, so a player who logs in again starts
					// from a new entry.
					playerBattleDatas.RemoveAt (i);
					return;
				}
			}
		}
	}

	void SyncAllPlayerBattleDatas_MasterClient () {
		if (PhotonNetwork.isMasterClient) {
			string _playerBattleDatasString = string.Empty;
			for (int i = 0; i < playerBattleDatas.Count; i++) {
				_playerBattleDatasString += playerBattleDatas [i].id + "|" + playerBattleDatas [i].kill + "|" + playerBattleDatas [i].death + "|" + playerBattleDatas [i].score;

				if (i < playerBattleDatas.Count - 1) {
					_playerBattleDatasString += "/";
				}
			}

			// PhotonTargets.Others leaves out the sender, so the master applies the text to itself
			// directly. That call also runs its own FindTopScorePlayer.
			SyncAllPlayerBattleDatas_Clinet (_playerBattleDatasString);
			photonView.RPC ("SyncAllPlayerBattleDatas_Clinet", PhotonTargets.Others, _playerBattleDatasString);
		}
	}

	[PunRPC]
	void SyncAllPlayerBattleDatas_Clinet (string _playerBattleDatasString) {
		string[] _playerBattleDatasStrings = _playerBattleDatasString.Split ('/');
		for (int i = 0; i < _playerBattleDatasStrings.Length; i++) {
			string[] _playerBattleDatasString_2 = _playerBattleDatasStrings [i].Split ('|');
			for (int l = 0; l < playerBattleDatas.Count; l++) {
				if (playerBattleDatas [l].id == _playerBattleDatasString_2 [0]) {
					playerBattleDatas [l].SetKill (int.Parse (_playerBattleDatasString_2 [1]));
					playerBattleDatas [l].SetDeath (int.Parse (_playerBattleDatasString_2 [2]));
					playerBattleDatas [l].SetScore (int.Parse (_playerBattleDatasString_2 [3]));
					break;
				}
			}
		}

		FindTopScorePlayer ();
	}

	public void GameOver_MasterClient () {
		// Freezing first stops SetPlayer, Login and Logout from changing the list while the final
		// figures are built and sent.
		isGameOver = true;

		string _playerBattleDatasString = string.Empty;
		for (int i = 0; i < playerBattleDatas.Count; i++) {
			_playerBattleDatasString += playerBattleDatas [i].id + "|" + playerBattleDatas [i].kill + "|" + playerBattleDatas [i].death + "|" + playerBattleDatas [i].score;

			if (i < playerBattleDatas.Count - 1) {
				_playerBattleDatasString += "/";
			}
		}

		// The master applies the final figures locally, which also updates announcements and
		// crowns. Receivers get GameOver_Client, which only copies the figures.
		SyncAllPlayerBattleDatas_Clinet (_playerBattleDatasString);
		photonView.RPC ("GameOver_Client", PhotonTargets.Others, _playerBattleDatasString);
	}

	[PunRPC]
	void GameOver_Client (string _playerBattleDatasString) {
		// Receivers freeze too, so any later local changes are ignored.
		isGameOver = true;

		string[] _playerBattleDatasStrings = _playerBattleDatasString.Split ('/');
		for (int i = 0; i < _playerBattleDatasStrings.Length; i++) {
			string[] _playerBattleDatasString_2 = _playerBattleDatasStrings [i].Split ('|');
			for (int l = 0; l < playerBattleDatas.Count; l++) {
				if (playerBattleDatas [l].id == _playerBattleDatasString_2 [0]) {
					playerBattleDatas [l].SetKill (int.Parse (_playerBattleDatasString_2 [1]));
					playerBattleDatas [l].SetDeath (int.Parse (_playerBattleDatasString_2 [2]));
					playerBattleDatas [l].SetScore (int.Parse (_playerBattleDatasString_2 [3]));
					break;
				}
			}
		}
	}

	/// <summary>
	/// Scans all entries for each side's highest score. Because the comparison is a strict "&gt;"
	/// starting from 0, ties keep the earlier entry in list order and scores of 0 or below never
	/// win. For example, Blue scores 900, 1200, 1200 pick the second entry. A leader counts only
	/// from 1000 upward.
	/// </summary>
	void FindTopScorePlayer () {
		string blueTopScorePlayerID = string.Empty;
		string blueTopScorePlayerName = string.Empty;
		string redTopScorePlayerID = string.Empty;
		string redTopScorePlayerName = string.Empty;

		int blueTopScore = 0;
		int redTopScore = 0;

		for (int i = 0; i < playerBattleDatas.Count; i++) {
			if (playerBattleDatas [i].armyGroupID == "Blue") {
				if ((int)playerBattleDatas [i].score > blueTopScore) {
					blueTopScore = (int)playerBattleDatas [i].score;
					blueTopScorePlayerID = playerBattleDatas [i].id;
					blueTopScorePlayerName = playerBattleDatas [i].name;
				}
			} else if (playerBattleDatas [i].armyGroupID == "Red") {
				if ((int)playerBattleDatas [i].score > redTopScore) {
					redTopScore = (int)playerBattleDatas [i].score;
					redTopScorePlayerID = playerBattleDatas [i].id;
					redTopScorePlayerName = playerBattleDatas [i].name;
				}
			}
		}

		// On the viewer's own side, the message colour shows how the leader relates to the viewer:
		// self, teammate (using that teammate's colour) or other. A leader on the other side
		// always gets the red tag.
		if (PlayerInformation.MyArmyGroupID == "Blue") {
			if (blueTopScore >= 1000 && lastBlueTopScorePlayerID != blueTopScorePlayerID && blueTopScorePlayerName != string.Empty) {
				if (blueTopScorePlayerID == PlayerInformation.GetPlayerNetworkID ()) {
					broadcastSystem.AddNewBroadcastMessage ("[00ff00]" + blueTopScorePlayerName + "成为战场之王");
				} else if (TeamInfosManager.IsMyTeam (blueTopScorePlayerID)) {
					HumanIdNameColor _humanIdNameColor = teammateManager.FindHumanIdNameColorByID (blueTopScorePlayerID);
					broadcastSystem.AddNewBroadcastMessage (_humanIdNameColor.textColor + blueTopScorePlayerName + "成为战场之王");
				} else {
					broadcastSystem.AddNewBroadcastMessage ("[2958B2FF]" + blueTopScorePlayerName + "成为战场之王");
				}

				lastBlueTopScorePlayerID = blueTopScorePlayerID;
			}

			if (redTopScore >= 1000 && lastRedTopScorePlayerID != redTopScorePlayerID && redTopScorePlayerName != string.Empty) {
				broadcastSystem.AddNewBroadcastMessage ("[ff0000]" + redTopScorePlayerName + "成为战场之王");
				lastRedTopScorePlayerID = redTopScorePlayerID;
			}
		} else if (PlayerInformation.MyArmyGroupID == "Red") {
			if (redTopScore >= 1000 && lastRedTopScorePlayerID != redTopScorePlayerID && redTopScorePlayerName != string.Empty) {
				if (redTopScorePlayerID == PlayerInformation.GetPlayerNetworkID ()) {
					broadcastSystem.AddNewBroadcastMessage ("[00ff00]" + redTopScorePlayerName + "成为战场之王");
				} else if (TeamInfosManager.IsMyTeam (redTopScorePlayerID)) {
					HumanIdNameColor _humanIdNameColor = teammateManager.FindHumanIdNameColorByID (redTopScorePlayerID);
					broadcastSystem.AddNewBroadcastMessage (_humanIdNameColor.textColor + redTopScorePlayerName + "成为战场之王");
				} else {
					broadcastSystem.AddNewBroadcastMessage ("[2958B2FF]" + redTopScorePlayerName + "成为战场之王");
				}

				lastRedTopScorePlayerID = redTopScorePlayerID;
			}

			if (blueTopScore >= 1000 && lastBlueTopScorePlayerID != blueTopScorePlayerID && blueTopScorePlayerName != string.Empty) {
				broadcastSystem.AddNewBroadcastMessage ("[ff0000]" + blueTopScorePlayerName + "成为战场之王");
				lastBlueTopScorePlayerID = blueTopScorePlayerID;
			}
		}

		// This runs on every sync, even when nothing is announced. The crown slots depend on the
		// viewer: SetTarget_Blue gets the leader of the viewer's side, and SetTarget_Red gets the
		// other side's leader.
		if (blueTopScore >= 1000 && blueTopScorePlayerID != string.Empty) {
			if (PlayerInformation.MyArmyGroupID == "Blue") {
				crownSystem.SetTarget_Blue (gameManager.FindHumanByID (blueTopScorePlayerID));
			} else {
				crownSystem.SetTarget_Red (gameManager.FindHumanByID (blueTopScorePlayerID));
			}
		}

		if (redTopScore >= 1000 && redTopScorePlayerID != string.Empty) {
			if (PlayerInformation.MyArmyGroupID == "Red") {
				crownSystem.SetTarget_Blue (gameManager.FindHumanByID (redTopScorePlayerID));
			} else {
				crownSystem.SetTarget_Red (gameManager.FindHumanByID (redTopScorePlayerID));
			}
		}
	}

	/// <summary>
	/// Adds the delta to the current kill count instead of replacing it, and refreshes the
	/// leaderboard only while it is open. Unknown ids are ignored. On non-master clients the next
	/// sync overwrites local changes with the master's figures.
	/// </summary>
	public void SetPlayerKill (string id, int kill) {
		if (!isGameOver) {
			for (int i = 0; i < playerBattleDatas.Count; i++) {
				if (playerBattleDatas [i].id == id) {
					playerBattleDatas [i].SetKill ((int)playerBattleDatas [i].kill + kill);

					if (playerBattleScoreLeaderboardMenu.gameObject.activeSelf) {
						playerBattleScoreLeaderboardMenu.UpdatePlayersData (playerBattleDatas);
					}

					return;
				}
			}
		}
	}

	public void SetPlayerDeath (string id, int death) {
		if (!isGameOver) {
			for (int i = 0; i < playerBattleDatas.Count; i++) {
				if (playerBattleDatas [i].id == id) {
					playerBattleDatas [i].SetDeath ((int)playerBattleDatas [i].death + death);

					if (playerBattleScoreLeaderboardMenu.gameObject.activeSelf) {
						playerBattleScoreLeaderboardMenu.UpdatePlayersData (playerBattleDatas);
					}

					return;
				}
			}
		}
	}

	public void SetPlayerScore (string id, int score) {
		if (!isGameOver) {
			for (int i = 0; i < playerBattleDatas.Count; i++) {
				if (playerBattleDatas [i].id == id) {
					playerBattleDatas [i].SetScore ((int)playerBattleDatas [i].score + score);

					if (playerBattleScoreLeaderboardMenu.gameObject.activeSelf) {
						playerBattleScoreLeaderboardMenu.UpdatePlayersData (playerBattleDatas);
					}

					return;
				}
			}
		}
	}

	/// <summary>
	/// Debug overlay: TestDatasSwitch toggles a label that lists every entry's id, name, group and
	/// figures.
	/// </summary>
	[SerializeField]
	UILabel uiLabel; 
	bool isShow = false;
	void PrintDatas () {
		string _datas = string.Empty;
		for (int i = 0; i < playerBattleDatas.Count; i++) {
			_datas += playerBattleDatas [i].id + "|" + playerBattleDatas [i].name + "|" + playerBattleDatas [i].armyGroupID + "|" + playerBattleDatas [i].kill + "|" + playerBattleDatas [i].death + "|" + playerBattleDatas [i].score;
			if (i < playerBattleDatas.Count - 1) {
				_datas += "\n";
			}
		}

		uiLabel.text = _datas;
	}

	void ShowDatas () {
		uiLabel.gameObject.SetActive (true);
		// While shown, the text is rebuilt every 0.2 s.
		InvokeRepeating ("PrintDatas", 0.2f, 0.2f);
	}

	void HideDatas () {
		uiLabel.gameObject.SetActive (false);
		CancelInvoke ("PrintDatas");
	}

	public void TestDatasSwitch () {
		if (!isShow) {
			isShow = true;
			ShowDatas ();
		} else {
			isShow = false;
			HideDatas ();
		}
	}

	/// <summary>
	/// Comparison for a descending sort: a higher score comes first.
	/// </summary>
	int SortByScore (PlayerBattleData a, PlayerBattleData b) {
		if ((int)a.score > (int)b.score) {
			return -1;
		} else if ((int)a.score < (int)b.score) {
			return 1;
		}

		return 0;
	}

	public void OpenPlayerBattleScoreLeaderboardMenu () {
		playerBattleScoreLeaderboardMenu.OpenMenu_Playing ();
		playerBattleScoreLeaderboardMenu.UpdatePlayersData (playerBattleDatas);
	}

	public void OpenPlayerBattleScoreLeaderboardMenu_GameOver () {
		playerBattleScoreLeaderboardMenu.OpenMenu_GameOver ();
		playerBattleScoreLeaderboardMenu.UpdatePlayersData (playerBattleDatas);
	}

	public PlayerBattleData GetPlayerBattleData (string id) {
		for (int i = 0; i < playerBattleDatas.Count; i++) {
			if (playerBattleDatas [i].id == id) {
				return playerBattleDatas [i];
			}
		}

		return null;
	}

	/// <summary>
	/// Sorts the shared list in place by score, which also changes the order used for ties in
	/// FindTopScorePlayer and for the order of sent records. Returns the 1-based position. An id
	/// that is not found returns 1.
	/// </summary>
	public int GetPlayerRank (string id) {
		playerBattleDatas.Sort (SortByScore);
		for (int i = 0; i < playerBattleDatas.Count; i++) {
			if (playerBattleDatas [i].id == id) {
				return i + 1;
			}
		}

		return 1;
	}
}
