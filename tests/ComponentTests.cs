/*
 * Each test builds objects in code, sets the public fields of one library component, advances the
 * host with Engine.Frame and checks what results: transforms, active flags, material render queues
 * or the contacts a tracker recorded. The constructor calls Host.Start before every test, because
 * xUnit makes a new instance per test method. Performance.quality and Application.platform are
 * static and outlive a test, so the tests that change them set them back. The collision tests rely
 * on the stub physics, which recomputes every overlapping pair on each fixed step.
 */
using com.draritec.lib;
using com.draritec.lib.components;
using UnityEngine;
using Xunit;

/// <summary>The library's components, each on an object of the running host.</summary>
public class ComponentTests
{
    public ComponentTests() => Host.Start();

    static GameObject Body(string name, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        return go;
    }

    [Fact]
    public void AccelerometerShiftMovesAndTiltsBySmoothedAcceleration()
    {
        var shift = new GameObject("Shifted").AddComponent<AccelerometerShift>();
        shift.filterFactor = 25;
        shift.rotationAmount = new Vector3(10, 0, 0);
        Engine.Frame();
        // After this the expected positions move halfway toward (0, 0.8, 0.6) each frame: y goes
        // 0, 0.4, 0.6 and z goes 0, 0.3, 0.45.
        Input.acceleration = new Vector3(0, 0.6f, 0.8f);
        Engine.Frame();
        Assert.Equal(new Vector3(0, 0.4f, 0.3f), shift.transform.localPosition);
        Engine.Frame();
        Assert.Equal(new Vector3(0, 0.6f, 0.45f), shift.transform.localPosition);
        // 355.5 is a tilt of −4.5 degrees, wrapped into 0 to 360 by eulerAngles and compared to
        // three decimals.
        Assert.Equal(355.5f, shift.transform.localEulerAngles.x, 3);
    }

    [Fact]
    public void AutoActivateAppliesItsListsOnAwakeActivationWinning()
    {
        GameObject holder = new GameObject("Holder"), shown = new GameObject("Shown"), hidden = new GameObject("Hidden"), both = new GameObject("Both"), gone = new GameObject("Gone");
        shown.SetActive(false);
        // The holder is inactive while its lists are filled, so nothing is applied until it is
        // activated below.
        holder.SetActive(false);
        var auto = holder.AddComponent<AutoActivate>();
        // The null entry must be passed over; both is in the activate and the disable lists and
        // must end active.
        auto.autoActivate = new[] { shown, both, null };
        auto.autoDisable = new[] { hidden, both };
        auto.autoDestroy = new[] { gone };
        holder.SetActive(true);
        Engine.Frame();
        Assert.Equal((true, false, true), (shown.activeSelf, hidden.activeSelf, both.activeSelf));
        // Uses == rather than Assert.Null, since a destroyed object equals null only through
        // Unity's overloaded operator.
        Assert.True(gone == null);
    }

    [Fact]
    public void PerformanceDisableFollowsEveryQualityChange()
    {
        var go = new GameObject("Costly");
        go.AddComponent<PerformanceDisable>();
        Engine.Frame();
        Assert.True(go.activeSelf);
        Performance.quality = 2;
        Assert.False(go.activeSelf);
        Performance.quality = 1;
        Assert.True(go.activeSelf);
        // Performance.quality is static, so it is set to 0 again before the test ends.
        Performance.quality = 0;
    }

    [Fact]
    public void PlatformDisableHidesTheObjectOnlyOnAFlaggedPlatform()
    {
        var kept = new GameObject("Kept").AddComponent<PlatformDisable>();
        var hidden = new GameObject("Hidden").AddComponent<PlatformDisable>();
        kept.disableOnAndroid = true;
        hidden.disableOnStandalone = true;
        Engine.Frame();
        // The host runs as standalone: the Android flag leaves Kept active while the standalone
        // flag hides Hidden.
        Assert.True(kept.gameObject.activeSelf);
        Assert.False(hidden.gameObject.activeSelf);
        RuntimePlatform desktop = Application.platform;
        Application.platform = RuntimePlatform.Android;
        var onAndroid = new GameObject("OnAndroid").AddComponent<PlatformDisable>();
        onAndroid.disableOnStandalone = true;
        Engine.Frame();
        // Restored before asserting, so a failing assertion cannot leave Android set for later
        // tests.
        Application.platform = desktop;
        Assert.True(onAndroid.gameObject.activeSelf);
    }

    [Fact]
    public void SetRenderQueueDrawsInFrontOfItsNeighbourOnItsOwnMaterial()
    {
        var shared = new Material();
        var neighbour = new GameObject("Neighbour").AddComponent<MeshRenderer>();
        neighbour.sharedMaterial = new Material { renderQueue = 3000 };
        var go = new GameObject("Front");
        go.AddComponent<MeshRenderer>().sharedMaterial = shared;
        var queue = go.AddComponent<SetRenderQueue>();
        // An empty queues array leaves inFrontOfObject to decide: one above the neighbour's 3000
        // gives 3001, while the shared material keeps 2000 because the renderer's own material
        // copy is the one changed.
        queue.queues = new int[0];
        queue.inFrontOfObject = neighbour.gameObject;
        queue.onUpdate = true;
        Engine.Frame();
        Assert.Equal((3001, 2000), (go.GetComponent<Renderer>().material.renderQueue, shared.renderQueue));
        // With onUpdate set, the next frame follows the neighbour's new queue: 2500 + 1 = 2501.
        neighbour.material.renderQueue = 2500;
        Engine.Frame();
        Assert.Equal(2501, go.GetComponent<Renderer>().material.renderQueue);
    }

    [Fact]
    public void SetSharedRenderQueueSetsTheSharedMaterialsAndNeedsARenderer()
    {
        var shared = new Material();
        var go = new GameObject("Shared");
        go.AddComponent<MeshRenderer>().sharedMaterials = new[] { shared, new Material() };
        var queue = go.AddComponent<SetSharedRenderQueue>();
        queue.queue = 3100;
        // queues wins over queue: material 0 gets 3200, material 1 gets 3300, and 3400 has no
        // material to go to.
        queue.queues = new[] { 3200, 3300, 3400 };
        // No renderer is added to this object; the frame must still complete with it present.
        new GameObject("Bare").AddComponent<SetSharedRenderQueue>().queues = new int[0];
        Engine.Frame();
        Assert.Equal(3200, shared.renderQueue);
        Assert.Equal(3300, go.GetComponent<Renderer>().sharedMaterials[1].renderQueue);
    }

    [Fact]
    public void TrackCollisionsHoldsOnlyTheLatestStepsContactsAndTriggers()
    {
        GameObject ship = Body("Tracked", Vector3.zero), wall = Body("Wall", new Vector3(1.5f, 0, 0)), zone = Body("Zone", new Vector3(0, -1.5f, 0));
        ship.AddComponent<Rigidbody>();
        // Radius 1 at the origin: the wall's unit box at x 1.5 has its near face at x 1, exactly
        // touching, and the trigger of default radius 0.5 at y −1.5 touches as well, since 1.5 ≤ 1
        // + 0.5.
        ship.AddComponent<SphereCollider>().radius = 1;
        var track = ship.AddComponent<TrackCollisions>();
        BoxCollider box = wall.AddComponent<BoxCollider>();
        var trigger = zone.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        Engine.Frame();
        Engine.Frame();
        Assert.Same(box, Assert.Single(track.collisions).collider);
        // The normal points from the wall toward the ship, so along −x.
        Assert.Equal(new Vector3(-1, 0, 0), track.collisions[0].contacts[0].normal);
        Assert.Same(trigger, Assert.Single(track.triggers));
        // Out of reach now; since the list holds only the last step, the wall's contact is gone
        // after one frame.
        wall.transform.position = new Vector3(5, 0, 0);
        Engine.Frame();
        Assert.Empty(track.collisions);
    }

    [Fact]
    public void TrackCollisions2DPairsCirclesInThePlane()
    {
        // The rock's z of 5 is ignored because 2D centres are flattened to z 0, leaving a gap of
        // 1.5 against radii 1 + 0.5.
        GameObject ship = Body("Tracked", Vector3.zero), rock = Body("Rock", new Vector3(1.5f, 0, 5)), zone = Body("Zone", new Vector3(0, 3, 0));
        ship.AddComponent<Rigidbody>();
        ship.AddComponent<CircleCollider2D>().radius = 1;
        var track = ship.AddComponent<TrackCollisions2D>();
        CircleCollider2D circle = rock.AddComponent<CircleCollider2D>();
        var trigger = zone.AddComponent<CircleCollider2D>();
        trigger.isTrigger = true;
        Engine.Frame();
        Assert.Same(circle, Assert.Single(track.collisions2D).collider);
        Assert.Empty(track.triggers2D);
        // At y 3 the trigger was 3 away, beyond 1 + 0.5; at 1.2 it overlaps.
        zone.transform.position = new Vector3(0, 1.2f, 0);
        Engine.Frame();
        Assert.Same(trigger, Assert.Single(track.triggers2D));
    }
}
