/*
 * Fills one ranking row's four labels and tints the whole row green when the row's ID matches the
 * local player's network ID.
 */
using UnityEngine;

public class ChiJiPerWeekPlayerInfoUI : MonoBehaviour
{
	[SerializeField]
	private UILabel number_UILabel;

	[SerializeField]
	private UILabel name_UILabel;

	[SerializeField]
	private UILabel id_UILabel;

	[SerializeField]
	private UILabel count_UILabel;

	public void Initialized(int _number, string _name, string _id, string count)
	{
		// Only the comparison trims the ID, so padded IDs still match, while the label below shows
		// the ID exactly as given.
		if (_id.Trim() == PlayerInformation.GetPlayerNetworkID())
		{
			number_UILabel.color = new Color(0f, 1f, 0f);
			name_UILabel.color = new Color(0f, 1f, 0f);
			id_UILabel.color = new Color(0f, 1f, 0f);
			count_UILabel.color = new Color(0f, 1f, 0f);
		}
		// Labels are only recoloured, never reset to another colour, so a reused row keeps any
		// earlier green.
		number_UILabel.text = _number.ToString();
		name_UILabel.text = _name;
		id_UILabel.text = _id;
		count_UILabel.text = count;
	}
}
