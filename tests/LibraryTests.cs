/*
 * Exercises the game library through its static entry points: Delays for timed calls, Events for
 * named listeners, Sounds for clips, groups and music, and FindChild for hierarchy search. Each
 * test moves time forward with Host.Wait, then checks counters, playing sources or volumes at
 * chosen moments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.draritec.lib;
using UnityEngine;
using Xunit;

/// <summary>The rules of the game's own library that gameplay rests on, called as the game calls them.</summary>
public class LibraryTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so Host.Start and then App.Init run before every
    /// test.
    /// </summary>
    public LibraryTests()
    {
        Host.Start();
        App.Init();
    }

    [Fact]
    public void DelayCallsOnceAfterItsTimeAndForgetOrUniqueDropPendingCalls()
    {
        int due = 0, forgotten = 0, unique = 0;
        Action count = () => due++, forget = () => forgotten++, once = () => unique++;
        Delays.Invoke(count, 0.1f);
        Delays.Invoke(forget, 0.1f);
        Delays.Forget(forget);
        // Passing true makes the call unique. The 0.3 s Invoke of once replaces the pending 0.1 s
        // one, so nothing fires at 0.12 s and exactly one call has come by 1.12 s.
        Delays.Invoke(once, 0.1f, true);
        Delays.Invoke(once, 0.3f, true);

        Host.Wait(0.08f);
        Assert.Equal(0, due);
        Host.Wait(0.04f);
        Assert.Equal(1, due);
        Assert.Equal(0, unique);
        Host.Wait(1);
        Assert.Equal((1, 0, 1), (due, forgotten, unique));
    }

    [Fact]
    public void EventListenerIsDroppedAfterItsFirstCallUnlessKept()
    {
        int once = 0, kept = 0;
        Action onceHandler = () => once++, keptHandler = () => kept++;
        // Without a third argument the listener is dropped after its first call. Passing false
        // keeps it, so kept reaches 2 while once stays 1.
        Events.Listen("Test", onceHandler);
        Events.Listen("Test", keptHandler, false);
        Events.Send("Test");
        Events.Send("Test");
        Assert.Equal((1, 2), (once, kept));

        Events.Forget("Test", keptHandler);
        Events.Send("Test");
        Assert.Equal(2, kept);
    }

    [Fact]
    public void GroupPlaysOneRandomMemberAndStopStopsEveryMember()
    {
        var heard = new HashSet<string>();
        // Forty rounds give each of the four members a chance to be picked. Each round exactly one
        // source plays, and Stop on the group name clears it.
        for (int i = 0; i < 40; i++)
        {
            Sounds.Play("ExplosionFX");
            string[] playing = Play.Playing();
            Assert.Single(playing);
            heard.Add(playing[0]);
            Sounds.Stop("ExplosionFX");
            Assert.Empty(Play.Playing());
        }
        Assert.Equal(new[] { "explosion", "explosion-1", "explosion-2", "explosion-3" }, heard.OrderBy(n => n));
    }

    [Fact]
    public void CompletionRunsWhenTheClipEndsButNotAfterStop()
    {
        bool ended = false, stopped = false;
        Sounds.Play("Winner", 1f, false, () => ended = true);
        Sounds.Play("Loser", 1f, false, () => stopped = true);
        // At 0.5 s Winner has not ended, but by 1.1 s it has. Loser is stopped early and never
        // runs its callback.
        Host.Wait(0.5f);
        Sounds.Stop("Loser");
        Assert.False(ended);
        Host.Wait(0.6f);
        Assert.True(ended);
        Assert.False(stopped);
    }

    [Fact]
    public void MusicCrossFadesAndFadeOutRampsDownThenStops()
    {
        Sounds.Play("Title");
        Host.Wait(0.3f);
        Sounds.Play("Battle-Theme");
        Host.Wait(0.5f);
        AudioSource title = Play.All<AudioSource>().Single(s => s.clip.name == "Title");
        AudioSource battle = Play.All<AudioSource>().Single(s => s.clip.name == "Battle-Theme");
        // At 0.8 s, half a second into the cross-fade, Title is still fading out and Battle-Theme
        // already plays looped at 0.5.
        Assert.True(title.isPlaying && title.volume > 0 && title.volume < 0.5f);
        Assert.Equal(0.5f, battle.volume);
        Assert.True(battle.loop);
        Host.Wait(0.6f);
        Assert.False(title.isPlaying);

        // Fading from 0.5 over 2 s leaves about 0.25 after 1 s, and the source has stopped by 2.1
        // s.
        Sounds.FadeOut("Battle-Theme", 2f);
        Host.Wait(1f);
        Assert.InRange(battle.volume, 0.2f, 0.3f);
        Assert.True(battle.isPlaying);
        Host.Wait(1.1f);
        Assert.False(battle.isPlaying);
    }

    [Fact]
    public void ReportErrorsNamesAGroupMemberThatWasNeverRegistered()
    {
        Sounds.RegisterGroup("Broken", new List<string> { "Winner", "No Such Clip" });
        string report = Play.Capture(Sounds.ReportErrors);
        // Registering Broken again with no members undoes the change to shared state before the
        // asserts can fail.
        Sounds.RegisterGroup("Broken", new List<string>());
        Assert.Contains("No Such Clip", report);
        Assert.DoesNotContain("Winner", report);
    }

    [Fact]
    public void FindChildSearchesDepthFirst()
    {
        var root = new GameObject("Root");
        var first = new GameObject("First");
        var deep = new GameObject("Target");
        var shallow = new GameObject("Target");
        first.transform.SetParent(root.transform);
        deep.transform.SetParent(first.transform);
        shallow.transform.SetParent(root.transform);
        // deep sits under First, which comes before shallow. Getting deep shows that First's
        // subtree is searched before the next sibling.
        Assert.Same(deep, root.FindChild("Target"));
        Assert.Null(root.FindChild("Missing"));
    }
}
