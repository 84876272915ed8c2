/*
 * Holds game-wide static state and the one-time startup sequence. Init runs its body only once for
 * the life of the app: it calls Teams.Init, logs build details through DevPanel, then runs
 * InitSounds. InitSounds registers every sound and music name with Sounds and gathers related
 * names under group keys such as Begin, Laser, TeamNames or Voice, ending with
 * Sounds.ReportErrors. The team, style and winner fields are public statics that any code can read
 * or replace, and because they are static they keep their values across scene loads.
 */
using com.draritec.lib;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public static class App
{
    /// <summary>
    /// Set at the start of Init, before any other work, so both later calls and any call made while
    /// Init is still running return straight away.
    /// </summary>
    static bool initialised;

    /// <summary>
    /// Four team slots, A to D; Init does not assign them, so they are null until some caller
    /// stores a TeamData in them.
    /// </summary>
    public static TeamData teamA;
    public static TeamData teamB;
    public static TeamData teamC;
    public static TeamData teamD;

    /// <summary>
    /// Default ship style for each slot, all four different; the initialisers apply once, when App
    /// is first used, and any later assignment lasts until the app ends.
    /// </summary>
    public static Ship.Style styleA = Ship.Style.SpaceWolf;
    public static Ship.Style styleB = Ship.Style.Cyberduck;
    public static Ship.Style styleC = Ship.Style.Worm;
    public static Ship.Style styleD = Ship.Style.Meteor;

    /// <summary>
    /// Public static Ship slot; Init leaves it null, and whatever is stored in it stays there
    /// across scenes.
    /// </summary>
    public static Ship winner;

    ///// methods /////

    public static void Init()
    {
        if (initialised)
            return;

        initialised = true;

        // Teams.Init runs ahead of the log lines and the sound setup.
        Teams.Init();

        DevPanel.Log("Space Ritual v" + Build.version);
        DevPanel.Log("Built " + Build.datetime + " by " + Build.developerID);

        InitSounds();
    }

    



    /// <summary>
    /// Throughout this method each name is passed to Register before any RegisterGroup that lists
    /// it, and every group names only sounds registered earlier here; keep that order when adding
    /// sounds.
    /// </summary>
    static void InitSounds()
    {
        // Crossfade values are set before the RegisterMusic calls near the end of this method.
        Sounds.musicCrossFadeIn = 0.2f;
        Sounds.musicCrossFadeOut = 1f;

        // Six opening lines; the Begin group below lists the same six, so callers can ask for the
        // group key instead of one fixed name.
        Sounds.Register("Begin Space Ritual 1");
        Sounds.Register("Begin Space Ritual 2");
        Sounds.Register("Begin The Space Ritual 2");
        Sounds.Register("Begin The Space Ritual 3");
        Sounds.Register("Begin The Space Ritual");
        Sounds.Register("Blow Them To Space Dust");

        Sounds.RegisterGroup
        (
            "Begin",
            new List<string>
            {
                "Begin Space Ritual 1",
                "Begin Space Ritual 2",
                "Begin The Space Ritual 2",
                "Begin The Space Ritual 3",
                "Begin The Space Ritual",
                "Blow Them To Space Dust",
            }
        );



        // Two alternative phrasings, both listed under ChooseShip.
        Sounds.Register("Choose Your Ship");
        Sounds.Register("Choose Your Vessel");

        Sounds.RegisterGroup
        (
            "ChooseShip",
            new List<string>
            {
                "Choose Your Ship",
                "Choose Your Vessel",
            }
        );



        // The countdown is registered alongside the laser sounds but is left out of Laser; it only
        // appears again in Voice at the end.
        Sounds.Register("3-2-1-countdown");
        Sounds.Register("fire-laser-pew");
        Sounds.Register("fire-laser-pew2");
        Sounds.Register("fire-laser-tiny-pew");

        Sounds.RegisterGroup
        (
            "Laser",
            new List<string>
            {
                "fire-laser-pew",
                "fire-laser-pew2",
                "fire-laser-tiny-pew",
            }
        );



        Sounds.Register("Game Over 1");
        Sounds.Register("Game Over 2");

        Sounds.RegisterGroup
        (
            "GameOver",
            new List<string>
            {
                "Game Over 1",
                "Game Over 2",
            }
        );



        // Two variants each for ritual complete, and just below for nitro, each pair under its own
        // group key.
        Sounds.Register("Ritual Complete");
        Sounds.Register("Space Ritual Complete");

        Sounds.RegisterGroup
        (
            "RitualComplete",
            new List<string>
            {
                "Ritual Complete",
                "Space Ritual Complete",
            }
        );



        Sounds.Register("Space Nitro 1");
        Sounds.Register("Space Nitro 2");

        Sounds.RegisterGroup
        (
            "SpaceNitro",
            new List<string>
            {
                "Space Nitro 1",
                "Space Nitro 2",
            }
        );



        // Five kill lines under KillShot; the group key matches none of the file names, so it must
        // be requested as KillShot.
        Sounds.Register("Space-ality 2");
        Sounds.Register("Space-ality");
        Sounds.Register("Spacious");
        Sounds.Register("Stellar Flying");
        Sounds.Register("Great Shot");

        Sounds.RegisterGroup
        (
            "KillShot",
            new List<string>
            {
                "Space-ality 2",
                "Space-ality",
                "Spacious",
                "Stellar Flying",
                "Great Shot",
            }
        );



        // These three get no group of their own; they are reachable by name and also through Voice
        // at the end.
        Sounds.Register("Loser");
        Sounds.Register("Winner");
        Sounds.Register("You Can Do Better");



        // The two title announcements form AnnounceTitle.
        Sounds.Register("title-1");
        Sounds.Register("title-2");

        Sounds.RegisterGroup
        (
            "AnnounceTitle",
            new List<string>
            {
                "title-1",
                "title-2",
            }
        );



        // Tick, damage, firing, meteor and wolf sounds are registered by name only; of this run
        // only the four explosion sounds also form a group, ExplosionFX.
        Sounds.Register("timer-tick");
        Sounds.Register("timer-tick2");

        Sounds.Register("damage-clink");
        Sounds.Register("damage-dainty");
        Sounds.Register("damage-metalic-reverb");
        Sounds.Register("damage-wood");
        Sounds.Register("damage-worm");
        Sounds.Register("damage-alien");

        Sounds.Register("explosion");
        Sounds.Register("explosion-1");
        Sounds.Register("explosion-2");
        Sounds.Register("explosion-3");

        Sounds.RegisterGroup
        (
            "ExplosionFX",
            new List<string>
            {
                "explosion",
                "explosion-1",
                "explosion-2",
                "explosion-3",
            }
        );

        Sounds.Register("fire-pew");
        Sounds.Register("fire-rapid-2");
        Sounds.Register("fire-rapid-3");
        Sounds.Register("fire-rapid");

        Sounds.Register("Meteor-damage");
        Sounds.Register("Meteor-sound-2");
        Sounds.Register("Meteor-sound-3");
        Sounds.Register("Meteor-sound");

        Sounds.Register("wolf-bark");
        Sounds.Register("wolf-woof");



        // TeamVO and FlyingVO below each pair two takes of the same word.
        Sounds.Register("Team");
        Sounds.Register("Team2");

        Sounds.RegisterGroup
        (
            "TeamVO",
            new List<string>
            {
                "Team",
                "Team2",
            }
        );



        Sounds.Register("Flying");
        Sounds.Register("piloting");

        Sounds.RegisterGroup
        (
            "FlyingVO",
            new List<string>
            {
                "Flying",
                "piloting",
            }
        );



        // Pyramid is registered here but is not part of VersusVO; it is listed in ShipNames
        // further down, whose own block does not register it again.
        Sounds.Register("Versus 1");
        Sounds.Register("Versus 2");
        Sounds.Register("Versus");
        Sounds.Register("Pyramid");
        Sounds.Register("Against 2");
        Sounds.Register("Against");
        Sounds.Register("Battling 1");
        Sounds.Register("Battling 2");
        Sounds.Register("Fighting 1");
        Sounds.Register("Fighting 2");
        Sounds.Register("Fighting 3");

        Sounds.RegisterGroup
        (
            "VersusVO",
            new List<string>
            {
                "Versus 1",
                "Versus 2",
                "Versus",
                "Against 2",
                "Against",
                "Battling 1",
                "Battling 2",
                "Fighting 1",
                "Fighting 2",
                "Fighting 3",
            }
        );



        // Twenty-five team names, each registered and then listed in the same order under
        // TeamNames.
        Sounds.Register("Von Braun Vixens");
        Sounds.Register("Jupiter Kings");
        Sounds.Register("Kuiper Killers");
        Sounds.Register("Mars Attackers");
        Sounds.Register("Moon Fools");
        Sounds.Register("North Star Rangers");
        Sounds.Register("The Alan Shepards");
        Sounds.Register("The Apollo Aces");
        Sounds.Register("The Astro Naughties");
        Sounds.Register("The Burning Suns");
        Sounds.Register("The Collins Crowd");
        Sounds.Register("The Ham Hammers");
        Sounds.Register("The Laiker Labouts");
        Sounds.Register("The Nebula Noobs");
        Sounds.Register("The Orion Belters");
        Sounds.Register("The Shuttle Cocks");
        Sounds.Register("The Soyuz Slammers");
        Sounds.Register("The Sputnik Sweethearts");
        Sounds.Register("The Star Slayers");
        Sounds.Register("The Titans Of Terror");
        Sounds.Register("The Vostok Gang");
        Sounds.Register("Saturn Ringers");
        Sounds.Register("South Saturn Savages");
        Sounds.Register("Gagarins Galacticas");
        Sounds.Register("Buzzs Blitzers");

        Sounds.RegisterGroup
        (
            "TeamNames",
            new List<string>
            {
                "Von Braun Vixens",
                "Jupiter Kings",
                "Kuiper Killers",
                "Mars Attackers",
                "Moon Fools",
                "North Star Rangers",
                "The Alan Shepards",
                "The Apollo Aces",
                "The Astro Naughties",
                "The Burning Suns",
                "The Collins Crowd",
                "The Ham Hammers",
                "The Laiker Labouts",
                "The Nebula Noobs",
                "The Orion Belters",
                "The Shuttle Cocks",
                "The Soyuz Slammers",
                "The Sputnik Sweethearts",
                "The Star Slayers",
                "The Titans Of Terror",
                "The Vostok Gang",
                "Saturn Ringers",
                "South Saturn Savages",
                "Gagarins Galacticas",
                "Buzzs Blitzers",
            }
        );



        Sounds.Register("Worm");
        Sounds.Register("Cactus");
        Sounds.Register("Teapot");
        Sounds.Register("Duck");
        Sounds.Register("Tagine");
        Sounds.Register("Wolf");
        Sounds.Register("Meteor");

        // Eight entries: the seven ship names registered just above plus Pyramid, registered with
        // the versus lines.
        Sounds.RegisterGroup
        (
            "ShipNames",
            new List<string>
            {
                "Worm",
                "Cactus",
                "Pyramid",
                "Teapot",
                "Duck",
                "Tagine",
                "Wolf",
                "Meteor",
            }
        );



        // Title and Battle-Theme go through RegisterMusic rather than Register, both with the same
        // 0.5 value.
        Sounds.RegisterMusic("Title", 0.5f);
        Sounds.RegisterMusic("Battle-Theme", 0.5f);

        // Intro has no group of its own and is only reachable by name or through Voice.
        Sounds.Register("Intro");

        // Gathers the voice lines from the groups above together with the ungrouped Intro, Loser,
        // Winner, You Can Do Better and countdown, plus the explosion effect, so one key spans all
        // of them.
        Sounds.RegisterGroup
        (
            "Voice",
            new List<string>
            {
                "3-2-1-countdown",
                "Against 2",
                "Against",

                "Battling 1",
                "Battling 2",
                "Begin Space Ritual 1",
                "Begin Space Ritual 2",
                "Begin The Space Ritual 2",
                "Begin The Space Ritual 3",
                "Begin The Space Ritual",
                "Blow Them To Space Dust",
                "Buzzs Blitzers",
                "Cactus",
                "Choose Your Ship",
                "Choose Your Vessel",
                "Duck",
                "Intro",
                "explosion",
                "Fighting 1",
                "Fighting 2",
                "Fighting 3",
                "Flying",
                "Gagarins Galacticas",
                "Game Over 1",
                "Game Over 2",
                "Great Shot",
                "Jupiter Kings",
                "Kuiper Killers",
                "Loser",
                "Mars Attackers",
                "Moon Fools",
                "North Star Rangers",
                "piloting",
                "Pyramid",
                "Ritual Complete",
                "Saturn Ringers",
                "South Saturn Savages",
                "Space Nitro 1",
                "Space Nitro 2",
                "Space Ritual Complete",
                "Space-ality 2",
                "Space-ality",
                "Spacious",
                "Stellar Flying",
                "Tagine",
                "Team",
                "Team2",
                "Teapot",
                "The Alan Shepards",
                "The Apollo Aces",
                "The Astro Naughties",
                "The Burning Suns",
                "The Collins Crowd",
                "The Ham Hammers",
                "The Laiker Labouts",
                "The Nebula Noobs",
                "The Orion Belters",
                "The Shuttle Cocks",
                "The Soyuz Slammers",
                "The Sputnik Sweethearts",
                "The Star Slayers",
                "The Titans Of Terror",
                "The Vostok Gang",
                "title-1",
                "title-2",
                "Versus 1",
                "Versus 2",
                "Versus",
                "Von Braun Vixens",
                "Winner",
                "Worm",
                "You Can Do Better",
            }
        );

        // Called last, after every Register, RegisterMusic and RegisterGroup call in this method.
        Sounds.ReportErrors();
    }
}
