/*
 * A static team registry. Init builds a fresh list of 24 TeamData entries, each with an id, a
 * sound name and a UI label. In every entry the id and sound strings are identical. The UI label
 * matches them except in four entries, where it adds an apostrophe. UIPlayerFuel shows the UI
 * label as a player's team name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One team's strings; the UI field is the text shown on screen.
/// </summary>
public class TeamData {
	public string id;
	public string sound;
	public string UI;

	public TeamData(string id, string sound, string UI) {
		this.id = id;
		this.sound = sound;
		this.UI = UI;
	}
}

public class Teams : MonoBehaviour {

	/// <summary>
	/// Stays null until Init runs, so readers must call Init first.
	/// </summary>
	public static List<TeamData> teams;

	public static void Init() {

		// A new list on each call, so calling Init again replaces the entries instead of adding
		// duplicates.
		teams = new List<TeamData>();
		teams.Add( new TeamData( "Von Braun Vixens", "Von Braun Vixens", "Von Braun Vixens" ) );
		teams.Add( new TeamData( "Jupiter Kings", "Jupiter Kings", "Jupiter Kings" ) );
		teams.Add( new TeamData( "Kuiper Killers", "Kuiper Killers", "Kuiper Killers" ) );
		// The UI label reads "Mars' Attackers" while the id has no apostrophe; any lookup by id
		// must use the unpunctuated form.
		teams.Add( new TeamData( "Mars Attackers", "Mars Attackers", "Mars' Attackers" ) );
		teams.Add( new TeamData( "Moon Fools", "Moon Fools", "Moon Fools" ) );
		teams.Add( new TeamData( "North Star Rangers", "North Star Rangers", "North Star Rangers" ) );
		teams.Add( new TeamData( "The Alan Shepards", "The Alan Shepards", "The Alan Shepards" ) );
		teams.Add( new TeamData( "The Apollo Aces", "The Apollo Aces", "The Apollo Aces" ) );
		teams.Add( new TeamData( "The Astro Naughties", "The Astro Naughties", "The Astro Naughties" ) );
		teams.Add( new TeamData( "The Burning Suns", "The Burning Suns", "The Burning Suns" ) );
		teams.Add( new TeamData( "The Collins Crowd", "The Collins Crowd", "The Collins' Crowd" ) );
		teams.Add( new TeamData( "The Ham Hammers", "The Ham Hammers", "The Ham Hammers" ) );
		teams.Add( new TeamData( "The Laiker Labouts", "The Laiker Labouts", "The Laiker Labouts" ) );
		teams.Add( new TeamData( "The Nebula Noobs", "The Nebula Noobs", "The Nebula Noobs" ) );
		teams.Add( new TeamData( "The Orion Belters", "The Orion Belters", "The Orion Belters" ) );
		teams.Add( new TeamData( "The Shuttle Cocks", "The Shuttle Cocks", "The Shuttle Cocks" ) );
		teams.Add( new TeamData( "The Sputnik Sweethearts", "The Sputnik Sweethearts", "The Sputnik Sweethearts" ) );
		teams.Add( new TeamData( "The Star Slayers", "The Star Slayers", "The Star Slayers" ) );
		teams.Add( new TeamData( "The Titans Of Terror", "The Titans Of Terror", "The Titans Of Terror" ) );
		teams.Add( new TeamData( "The Vostok Gang", "The Vostok Gang", "The Vostok Gang" ) );
		teams.Add( new TeamData( "Saturn Ringers", "Saturn Ringers", "Saturn Ringers" ) );
		teams.Add( new TeamData( "South Saturn Savages", "South Saturn Savages", "South Saturn Savages" ) );
		teams.Add( new TeamData( "Gagarins Galacticas", "Gagarins Galacticas", "Gagarin's Galacticas" ) );
		teams.Add( new TeamData( "Buzzs Blitzers", "Buzzs Blitzers", "Buzz's Blitzers" ) );

	}

}
