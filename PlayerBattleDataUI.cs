/*
 * Fills one leaderboard row. It writes the position, name, kill, death and score as text, and
 * turns the level into a rank sprite sized to its pixel size. The row background is tinted green
 * for the local player, blue for a teammate, and hidden for everyone else.
 */
using UnityEngine;

public class PlayerBattleDataUI : MonoBehaviour {
	[SerializeField]
	UILabel pos_UILabel;
	[SerializeField]
	UILabel playerName_UILabel;
	[SerializeField]
	UILabel kill_UILabel;
	[SerializeField]
	UILabel death_UILabel;
	[SerializeField]
	UILabel score_UILabel;
	[SerializeField]
	UISprite level_UISprite;

	[SerializeField]
	UISprite bg_UISprite;

	public void Initialized (int pos, string playerName, int kill, int death, int socre, int level, bool isMine, bool isTeammate) {
		pos_UILabel.text = pos.ToString ();
		playerName_UILabel.text = playerName;
		kill_UILabel.text = kill.ToString ();
		death_UILabel.text = death.ToString ();
		score_UILabel.text = socre.ToString ();

		// Levels outside 1 to 7 give an empty sprite name.
		level_UISprite.spriteName = LevelToRankUIName (level);
		level_UISprite.MakePixelPerfect ();

		// isMine is checked first, so the local player's row stays green even if isTeammate is
		// also true.
		if (isMine) {
			if (!bg_UISprite.gameObject.activeSelf) {
				bg_UISprite.gameObject.SetActive (true);
			}

			bg_UISprite.color = new Color (0, 1, 0.172f, 0.215f);;
		} else if (isTeammate) {
			if (!bg_UISprite.gameObject.activeSelf) {
				bg_UISprite.gameObject.SetActive (true);
			}
			bg_UISprite.color = new Color (0, 0.67f, 1, 0.215f);;
		} else if (bg_UISprite.gameObject.activeSelf) {
			bg_UISprite.gameObject.SetActive (false);
		}
	}

	string LevelToRankUIName (int level) {
		string rankName = string.Empty;
		switch (level) {
		case 1:
			rankName = "Rank_Bronze_Big";
			break;

		case 2:
			rankName = "Rank_Silver_Big";
			break;

		case 3:
			rankName = "Rank_Gold_Big";
			break;

		case 4:
			rankName = "Rank_Platinum_Big";
			break;

		case 5:
			rankName = "Rank_Diamond_Big";
			break;

		case 6:
			rankName = "Rank_Master_Big";
			break;

		case 7:
			rankName = "Rank_KingOfSurvival_Big";
			break;
		}

		return rankName;
	}
}
