using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One ship-select slot: a reel of ships that spins while the player has joined, and a reel of team
/// names.
/// </summary>
public class UIShipSelectPlayer: MonoBehaviour {

	[SerializeField]
	Tumbler shipTumbler;

	[SerializeField]
	Tumbler teamTumbler;

	[SerializeField]
	Text teamName;

	[SerializeField]
	GameObject highlight;

	[System.NonSerialized]
	public bool joined;

	[System.NonSerialized]
	public Ship.Style style;

	[System.NonSerialized]
	public TeamData team;

	public void AddPlayer() {
		joined = true;
		if (!shipTumbler.isSpinning) {
			shipTumbler.ToggleSpinning();
		}
	}

	public void RemovePlayer() {
		joined = false;
		if (shipTumbler.isSpinning) {
			shipTumbler.ToggleSpinning();
		}
	}

	/// <summary>
	/// stopOn is the index of the Ship.Style to land on.
	/// </summary>
	public void StopShipTumbler(int stopOn, float duration) {
		shipTumbler.StopSpin( stopOn, duration );
	}

	public void StartTeamNameScroll(int stopOn) {
		team = Teams.teams[stopOn];
		teamName.text = team.UI;

		if (!teamTumbler.isSpinning) {
			teamTumbler.ToggleSpinning();
		}
		// Lands within the three seconds that ShipSelectUI waits before the announcement.
		teamTumbler.StopSpin( stopOn, 2f );
	}

	public void HighlightSelectedShip() {
		highlight.SetActive( true );
	}
}
