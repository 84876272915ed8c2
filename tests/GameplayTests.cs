/*
 * Each test plays the game end to end on the host: it loads a scene or a match through Play, feeds
 * Play.Run script steps (press and release of keys or of a numbered pad's buttons, axis values,
 * waits in seconds), then checks scene names, App and Game state, fuel, counts of bullets and
 * sparks, and UI. A match's ships start with 1000 fuel, so damage is read as the drop from 1000.
 * App's style, team and winner fields are static and carry over between tests, so the tests that
 * depend on them set them first.
 */
using System.Linq;
using System.Reflection;
using com.draritec.lib;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Style = Ship.Style;

/// <summary>One test for each thing the game does, through the host's scenes, prefabs, frames and input.</summary>
public class GameplayTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void AppInitRegistersEverythingOnceWithoutErrors()
    {
        Host.Start();
        // Clears App's private initialised flag through reflection so Init runs in full here even
        // if an earlier test ran it; the second Init below must then log nothing.
        typeof(App).GetField("initialised", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        string log = Play.Capture(App.Init);
        Assert.Contains("Built ", log);
        Assert.DoesNotContain("Error", log);
        Assert.Equal("Buzz's Blitzers", Teams.teams[23].UI);
        Assert.Empty(Play.Capture(App.Init));
        Sounds.Play("ShipNames");
        Assert.Single(Play.Playing());
    }

    [Fact]
    public void TitleShowsEachReadyPlayerAndGoesToShipSelectWhenAllFourAre()
    {
        Host.Start();
        // Keys Alpha1 and Alpha2 ready players 1 and 2; player 3 stays unready until its pad's A
        // button is pressed.
        Play.Run("press Alpha1", "press Alpha2", "wait 0.1");
        Assert.True(Play.Find("PlayerReady/Player2/Selected").activeSelf);
        Assert.False(Play.Find("PlayerReady/Player3/Selected").activeSelf);
        Assert.Equal("TitleScreen", Scene);
        Play.Run("press 3 A", "wait 0.04");
        Assert.True(Play.Find("PlayerReady/Player3/Selected").activeSelf);
        Play.Run("press 4 A", "wait 0.1");
        Assert.Equal("ShipSelect", Scene);
    }

    [Fact]
    public void ShipSelectDealsJoinedSlotsShipsAndTeamsThenAnnouncesThem()
    {
        Play.Scene("ShipSelect");
        GameObject[] highlights = Enumerable.Range(1, 4).Select(i => Play.Find("ShipSelect/Player" + i + "/Highlight")).ToArray();
        Play.Run("press Alpha1", "press Alpha3", "press Alpha2", "wait 0.1", "release Alpha2", "wait 0.1", "press Alpha2", "wait 0.1");
        Play.Run("press Return", "wait 0.1", "release Return", "release Alpha2", "release Alpha3", "wait 0.1", "press Alpha2", "press Alpha3", "wait 6.4");
        // After 6.4 seconds the scene has not changed yet; only slots A and C have a ship style, B
        // and D stay None, and teams 20 to 23 go to all four slots in order.
        Assert.Equal("ShipSelect", Scene);
        Assert.InRange(App.styleA, Style.Teapot, Style.Meteor);
        Assert.InRange(App.styleC, Style.Teapot, Style.Meteor);
        Assert.Equal((Style.None, Style.None), (App.styleB, App.styleD));
        Assert.Equal(new[] { Teams.teams[20], Teams.teams[21], Teams.teams[22], Teams.teams[23] }, new[] { App.teamA, App.teamB, App.teamC, App.teamD });
        // Within 8 more seconds the highlights show only the two joined slots and Game is loaded.
        Play.Run("wait 8");
        Assert.Equal(new[] { true, false, true, false }, highlights.Select(h => h.activeSelf));
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void ShipSelectStartsWithFewerThanTwoNeverAndSkipsTheVoiceOverOnStart()
    {
        Play.Scene("ShipSelect");
        // A lone player holding Start for 10 seconds never starts the match, and the Begin image
        // stays fully opaque.
        Play.Run("press 1 A", "wait 0.1", "press 1 Start", "wait 10");
        Assert.Equal(1f, Play.Find("ShipSelect/Begin").GetComponent<Image>().color.a);
        Assert.Equal("ShipSelect", Scene);
        Play.Run("release 1 Start", "press 2 A", "wait 0.1", "press 2 Start", "wait 6.5", "release 2 Start");
        Assert.Equal("ShipSelect", Scene);
        // A fresh Start press with two players joined loads Game within 0.1 seconds.
        Play.Run("press 2 Start", "wait 0.1");
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void MatchStartsJoinedShipsColouredOnTheirPadsAndUnlocksControlsAfterTheCountdown()
    {
        Host.Start();
        (App.styleA, App.styleB, App.styleC, App.styleD) = (Style.Block, Style.None, Style.Worm, Style.Cyberduck);
        // Styles were set after Host.Start, so Game loads with A, C and D flying and slot B empty.
        Play.Run("wait 0.1");
        SceneManager.LoadScene("Game");
        Play.Run("wait 0.1");
        Game game = Game.inst;
        Assert.Equal(new[] { game.shipA, game.shipC, game.shipD }, game.ships);
        Assert.Null(game.shipB);
        Assert.Equal((Ship.Player.Red, 1, Style.Block), (game.shipA.player, game.shipA.controllerID, game.shipA.style));
        Assert.Equal((Ship.Player.Green, 3, Style.Worm), (game.shipC.player, game.shipC.controllerID, game.shipC.style));
        Assert.Equal("Green", game.shipC.gameObject.GetComponentsInChildren<MeshRenderer>()[0].material.name);
        Assert.Contains("Battle-Theme", Play.Playing());
        Vector3 block = game.shipA.transform.position;
        // Input during the 3 second countdown must change nothing: same position, no bullets, C's
        // fuel untouched.
        Play.Run("press 1 A", "axis 1 LeftTrigger 1", "press Space", "wait 3");
        Assert.False(game.shipA.controlsActive);
        Assert.Equal((block, 0, 1000f), (game.shipA.transform.position, Shots, game.shipC.fuel));
        Play.Run("wait 0.2");
        Assert.True(game.shipA.controlsActive && game.shipC.controlsActive);
    }

    [Theory]
    [InlineData(Style.Teapot, true, 3)]
    [InlineData(Style.Worm, true, 3)]
    [InlineData(Style.Meteor, false, 3)]
    [InlineData(Style.Tagine, false, 3)]
    [InlineData(Style.Block, false, 5)]
    public void SticksAndTriggersFlyEachKindOfShip(Style style, bool thrustsForward, float rise)
    {
        Play.Match(style, Style.Teapot);
        Ship ship = Game.inst.shipA;
        Vector3 start = ship.body.transform.position;
        Play.Run("axis 1 LeftStickY 1", "axis 1 RightStickY 1", "axis 1 LeftTrigger 1", "wait 1");
        // rise is the least upward travel after one second of full sticks and trigger, 5 for Block
        // and 3 for the rest; thrustsForward says whether x grows by more than 1.
        Vector3 moved = ship.body.transform.position - start;
        Assert.Equal(thrustsForward, moved.x > 1);
        Assert.True(moved.y > rise && moved.z > 0.5f, moved.ToString());
    }

    /// <summary>
    /// Bullets are children of Game/Bullets, so this counts the live shots.
    /// </summary>
    static int Shots => Play.Find("Game/Bullets").transform.Cast<Transform>().Count();

    /// <summary>
    /// Counts only clones named Sparks(Clone), so other explosion effects are left out.
    /// </summary>
    static int Sparks => Play.Find("Game/Explosions").transform.Cast<Transform>().Count(t => t.gameObject.name == "Sparks(Clone)");

    [Theory]
    [InlineData(Style.Teapot, "1 RB")]
    [InlineData(Style.Block, "1 A")]
    public void GunsFireWithinTheirCoolDownAndEachBulletDamagesOnce(Style style, string button)
    {
        Play.Match(style, Style.Teapot);
        Ship red = Game.inst.shipA;
        // Blue is put 10 units straight ahead of red, in the line of fire.
        Game.inst.shipB.body.transform.position = red.transform.position + red.transform.forward * 10;
        Play.Run("press " + button, "wait 0.25", "release " + button);
        Assert.Equal(3, Shots);
        Play.Run("wait 1");
        // 970 is 30 below 1000 after three bullets, and a second later none of them remain.
        Assert.Equal(970, Game.inst.shipB.fuel);
        Assert.Equal(0, Shots);
    }

    [Fact]
    public void BulletsExpireAndSparkOnTheGroundWithoutHarmBeforeTheyAreLive()
    {
        Play.Match(Style.Teapot, Style.Teapot);
        Ship red = Game.inst.shipA, blue = Game.inst.shipB;
        // Blue sits only 2.5 units ahead, close enough that the shot reaches it before it can
        // harm, so fuel stays 1000.
        blue.body.transform.position = red.transform.position + red.transform.forward * 2.5f;
        Play.Run("press 1 LB", "wait 0.02", "release 1 LB", "wait 0.3");
        Assert.Equal(1000, blue.fuel);
        red.transform.forward = -Vector3.up;
        Play.Run("press 1 LB", "wait 0.02", "release 1 LB", "wait 0.3");
        // Fired straight down, the second bullet leaves one spark on the ground while two bullets
        // are still counted; all are gone 2 seconds later.
        Assert.Equal(1, Sparks);
        Assert.Equal(2, Shots);
        Play.Run("wait 2");
        Assert.Equal(0, Shots);
    }

    [Fact]
    public void MissilesHomeOnTheNearestOtherShip()
    {
        Play.Match(Style.SpaceWolf, Style.Teapot, Style.Teapot);
        Play.Run("press 1 RB", "wait 0.02", "release 1 RB");
        Missile missile = Play.All<Missile>().Single();
        Assert.Same(Game.inst.shipC.homingTarget.transform, missile.target);
        Play.Run("wait 3");
        Assert.Equal(1000, Game.inst.shipB.fuel);
        // Only C, the missile's target, loses fuel: 10.
        Assert.Equal(990, Game.inst.shipC.fuel);
    }

    [Fact]
    public void LaserHitsAtOnceWithABeamAndSparksOnTheGroundWithoutCoolDown()
    {
        Play.Match(Style.Cyberduck, Style.Teapot);
        Play.Run("press Space", "wait 0.02");
        Assert.Equal(990, Game.inst.shipB.fuel);
        LineRenderer beam = Play.All<LineRenderer>().Single();
        Assert.True(beam.enabled);
        // The beam's far end sits at x 9 to three decimals, and B lost 10 fuel within 0.02
        // seconds.
        Assert.Equal(9, beam.positions[1].x, 3);
        Play.Run("release Space", "wait 0.1");
        Assert.False(beam.enabled);
        Game.inst.shipA.transform.forward = -Vector3.up;
        Play.Run("press 1 RB", "wait 0.1", "release 1 RB");
        // Pointing down, holding RB for 0.1 seconds leaves 5 sparks, one more ground hit each time
        // the laser fires.
        Assert.Equal(5, Sparks);
    }

    [Fact]
    public void TagineFiresRateLimitedBurstsWithItsAnimation()
    {
        Play.Match(Style.Tagine, Style.Teapot);
        Play.Run("press 1 RB", "wait 0.6");
        Assert.Equal("TagineFire", Game.inst.shipA.GetComponent<Animation>().playing);
        // Holding RB plays the fire animation and gives 3 shots after 0.6 seconds, then 6 after
        // 1.6.
        Assert.Equal(3, Shots);
        Play.Run("wait 1");
        Assert.Equal(6, Shots);
    }

    [Fact]
    public void MeteorRamsForDamageByItsSpeed()
    {
        Play.Match(Style.Meteor, Style.Teapot);
        Rigidbody meteor = Game.inst.shipA.body;
        meteor.transform.position = new Vector3(7.5f, 0, 0);
        meteor.velocity = new Vector3(15, 0, 0);
        // Steps at most 10 times 0.02 seconds, stopping at the first frame the rammed ship loses
        // fuel.
        for (int i = 0; i < 10 && Game.inst.shipB.fuel == 1000; i++)
            Play.Run("wait 0.02");
        // Expected fuel is 1000 − 100 × speed / 30 with the meteor's speed after the hit; at 15
        // that is 1000 − 50 = 950.
        Assert.Equal(1000 - 100 * meteor.velocity.magnitude / 30, Game.inst.shipB.fuel, 3);
    }

    [Fact]
    public void LastShipFlyingWinsThenStartReturnsToTheTitle()
    {
        Play.Match(Style.Teapot, Style.Teapot);
        Ship red = Game.inst.shipA, blue = Game.inst.shipB;
        bool over = false;
        Events.Listen("GAME_OVER", () => over = true);
        Play.Run("press 1 RB");
        // Holds RB until blue is destroyed, which blue != null detects through the overloaded ==,
        // for at most 1000 × 0.02 = 20 seconds.
        for (int i = 0; i < 1000 && blue != null; i++)
            Play.Run("wait 0.02");
        Assert.True(over);
        Assert.Same(red, App.winner);
        Assert.Equal(0, Play.All<Ship>().Count(s => s.player == Ship.Player.Blue));
        red.TakeDamage(50);
        // Damage after the game is over leaves fuel at 1000.
        Assert.Equal(1000, red.fuel);
        Play.Run("wait 2.9");
        Assert.True(red.controlsActive);
        Play.Run("wait 0.2");
        // Controls stay on for about 3 seconds after the game ends and are off by 3.1 seconds,
        // when the win sound plays.
        Assert.False(red.controlsActive);
        Assert.Contains(Play.Playing(), n => n.Contains("Ritual Complete"));
        Play.Run("press 1 Start", "wait 0.1");
        Assert.Equal("TitleScreen", Scene);
    }

    [Fact]
    public void HudShowsTeamSlidesInAndFillsWithFuelButHidesAnEmptySlot()
    {
        // Set before Match so red's panel shows team 3.
        App.teamA = Teams.teams[3];
        Play.Match(Style.Teapot, Style.Teapot);
        Game.inst.shipA.TakeDamage(250);
        RectTransform red = (RectTransform)Play.Find("Red").transform;
        // The panel starts off screen at x −300 and has slid to 20 by 2.7 seconds.
        Assert.Equal(-300, red.anchoredPosition.x);
        Play.Run("wait 2.7");
        Assert.Equal("Mars' Attackers", Play.Find("Red/TeamName").GetComponent<Text>().text);
        // 250 damage from 1000 leaves 750, a fill of 0.75.
        Assert.Equal(0.75f, Play.Find("Red/Fuel").GetComponent<Image>().fillAmount);
        // A two-ship match has no Green panel.
        Assert.DoesNotContain(Play.All<UIPlayerFuel>(), panel => panel.player == Ship.Player.Green);
        Assert.Equal(20, red.anchoredPosition.x);
    }

    [Fact]
    public void EffectsRemoveThemselvesAfterTheirDuration()
    {
        Play.Match(Style.Teapot, Style.Teapot);
        GameObject explosion = PrefabPool.Create("Prefabs/Explosion", Game.inst.explosions);
        Play.Run("wait 0.9");
        // Still present at 0.9 seconds and gone by 1.1, so the explosion's lifetime lies between
        // them.
        Assert.True(explosion != null);
        Play.Run("wait 0.2");
        Assert.True(explosion == null);
    }

    [Fact]
    public void SkyboxShowsOneOfTheFirstFourAndSpins()
    {
        Play.Scene("ShipSelect");
        SkyBoxes sky = Play.All<SkyBoxes>().Single();
        // A fifth skybox is added; the shown front texture must still be one of the first four.
        sky.skyBoxes.Add(new SkyboxData { front = new Texture() });
        Play.Run("wait 0.1");
        Quaternion before = sky.transform.rotation;
        Texture front = Play.Find("SkyBoxes/Front").GetComponent<Renderer>().material.mainTexture;
        Assert.Contains(front, sky.skyBoxes.Take(4).Select(s => s.front));
        Play.Run("wait 1");
        // A second later the rotation's y component has changed, so the skybox turns.
        Assert.NotEqual(before.y, sky.transform.rotation.y);
    }
}
