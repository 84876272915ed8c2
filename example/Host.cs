// The host: does Unity's part for the game's scripts. It names the layers, builds the prefabs and the
// three scenes in code (as Unity's saved scenes would hold them), loads TitleScreen, then runs frames
// and reads its commands from standard input until it ends. No game logic lives here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    const int Ships = 8, Bullets = 9, Ground = 10;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("Commands: press KEY | release KEY | press N BUTTON | release N BUTTON | axis N AXIS VALUE | wait SECONDS | show");
            }
        }
    }

    /// <summary>Starts afresh: layers, prefabs, scenes, then TitleScreen.</summary>
    public static void Start()
    {
        Engine.Reset();
        // Time passes only with wait, so with a fixed seed the same input plays the same match.
        UnityEngine.Random.InitState(1);
        LayerMask.names[Ships] = "Ships";
        LayerMask.names[Bullets] = "Bullets";
        LayerMask.names[Ground] = "Ground";
        foreach (string kind in new[] { "Block", "Teapot", "Tagine", "Cyberduck", "Worm", "SpaceWolf", "Meteor" })
            Resources.Add("Prefabs/Ship" + kind, ShipPrefab(kind));
        Resources.Add("Prefabs/Bullet", Projectile<Bullet>("Bullet"));
        GameObject missile = Projectile<Missile>("Missile");
        missile.GetComponent<Missile>().missileSpeed = 40;
        missile.GetComponent<Rigidbody>().drag = 2;
        Resources.Add("Prefabs/Missile", missile);
        Resources.Add("Prefabs/Sparks", Effect("Sparks", 0.5f));
        Resources.Add("Prefabs/Explosion", Effect("Explosion", 1));
        Resources.Add("Prefabs/DeathExplosion", Effect("DeathExplosion", 2));
        Engine.RegisterScene("TitleScreen", TitleScreen);
        Engine.RegisterScene("ShipSelect", ShipSelect);
        Engine.RegisterScene("Game", GameScene);
        SceneManager.LoadScene("TitleScreen");
        Engine.Frame();
    }

    public static void Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "press":
            case "release":
                if (w.Length == 2)
                    Input.SetKey(Enum.Parse<KeyCode>(w[1]), w[0] == "press");
                else
                    Input.SetButton("Joy" + int.Parse(w[1]) + " " + w[2], w[0] == "press");
                break;
            case "axis":
                Input.SetAxis("Joy" + int.Parse(w[1]) + " " + w[2], float.Parse(w[3], CultureInfo.InvariantCulture));
                break;
            case "wait":
                Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Console.Write(Screen());
                break;
            case null:
                break;
            default:
                throw new FormatException();
        }
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
            Engine.Frame();
    }

    /// <summary>What the screen shows: the scene, each ship, and each active text.</summary>
    public static string Screen()
    {
        var s = new StringBuilder("Scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (Ship ship in Object.FindObjectsOfType<Ship>())
            s.Append($"Ship {ship.player} {ship.style} fuel {ship.fuel:F0} at {ship.body.transform.position}\n");
        foreach (Text text in Object.FindObjectsOfType<Text>())
            s.Append($"Text {text.gameObject.name}: {text.text}\n");
        return s.ToString();
    }

    static GameObject Make(string name, Component parent = null, int layer = 0)
    {
        var go = new GameObject(name) { layer = layer };
        go.transform.SetParent(parent?.transform, false);
        return go;
    }

    /// <summary>Sets a private [SerializeField] field, as Unity's loader does.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>Prefabs are built inactive, so that no Awake runs before Resources takes them as assets.</summary>
    static GameObject Prefab(string name, int layer)
    {
        GameObject go = Make(name, null, layer);
        go.SetActive(false);
        return go;
    }

    /// <summary>One ship: its class, body, collider, mesh, homing target and its kind's gun.</summary>
    static GameObject ShipPrefab(string kind)
    {
        GameObject root = Prefab("Ship" + kind, Ships);
        Ship ship = kind switch
        {
            "Block" => root.AddComponent<ShipBlock>(),
            "Teapot" => root.AddComponent<ShipTeapot>(),
            "Tagine" => root.AddComponent<ShipTagine>(),
            "Cyberduck" => root.AddComponent<ShipCyberduck>(),
            "Worm" => root.AddComponent<ShipWorm>(),
            "SpaceWolf" => root.AddComponent<ShipSpaceWolf>(),
            _ => root.AddComponent<ShipMeteor>(),
        };
        ship.thrustForce = 10;
        ship.turnTorque = 0.05f;
        // The worm's Head carries its body; every other ship is its own body.
        GameObject body = kind == "Worm" ? Make("Head", root.transform, Ships) : root;
        Rigidbody rigidbody = body.AddComponent<Rigidbody>();
        rigidbody.drag = 1;
        rigidbody.angularDrag = 4;
        body.AddComponent<SphereCollider>().radius = 1;
        body.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Ship" };
        Make("HomingTarget", body.transform);
        GameObject mount = body;
        if (ship is ShipTagine tagine)
        {
            root.AddComponent<Animation>();
            tagine.gunspin = mount = Make("GunSpin", root.transform);
            tagine.gunSpinSpeed = 360;
            tagine.spinGunDelay = 0.12f;
            tagine.spinGunShots = 3;
            tagine.gunSpinCooldown = 1;
        }
        if (ship is ShipMeteor meteor)
        {
            meteor.hitDamage = 100;
            ship.guns = new List<Gun>();
            return root;
        }
        GameObject gunObject = Make("Gun", mount.transform);
        gunObject.transform.localPosition = new Vector3(0, 0, 1.5f);
        Gun gun = kind switch
        {
            "SpaceWolf" => gunObject.AddComponent<MissileLauncher>(),
            "Cyberduck" => gunObject.AddComponent<LaserLauncher>(),
            _ => gunObject.AddComponent<Gun>(),
        };
        if (gun is LaserLauncher)
            gunObject.AddComponent<LineRenderer>();
        if (gun is MissileLauncher)
            gun.shotSpeed = 5;
        ship.guns = new List<Gun> { gun };
        return root;
    }

    static GameObject Projectile<T>(string name) where T : Bullet, new()
    {
        GameObject go = Prefab(name, Bullets);
        go.AddComponent<T>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<SphereCollider>().radius = 0.2f;
        return go;
    }

    static GameObject Effect(string name, float duration)
    {
        GameObject go = Prefab(name, 0);
        go.AddComponent<Explosion>();
        go.AddComponent<ParticleSystem>().duration = duration;
        return go;
    }

    static void TitleScreen()
    {
        var ready = Make("PlayerReady").AddComponent<PlayerReadyUI>();
        ready.playerSegments = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            ready.playerSegments[i] = Make("Player" + (i + 1), ready);
            Make("Selected", ready.playerSegments[i].transform).SetActive(false);
        }
        Make("GameOver").AddComponent<GameOverUI>();
    }

    static void ShipSelect()
    {
        var ui = Make("ShipSelect").AddComponent<ShipSelectUI>();
        var slots = new List<UIShipSelectPlayer>();
        for (int i = 1; i <= 4; i++)
        {
            var slot = Make("Player" + i, ui).AddComponent<UIShipSelectPlayer>();
            Set(slot, "shipTumbler", Reel("Ships", slot, Enum.GetValues(typeof(Ship.Style)).Length));
            Set(slot, "teamTumbler", Reel("Teams", slot, 24));
            Set(slot, "teamName", Make("TeamName", slot).AddComponent<Text>());
            GameObject highlight = Make("Highlight", slot);
            highlight.SetActive(false);
            Set(slot, "highlight", highlight);
            slots.Add(slot);
        }
        Set(ui, "players", slots);
        Set(ui, "beginText", Make("Begin", ui).AddComponent<Image>());
        var sky = Make("SkyBoxes").AddComponent<SkyBoxes>();
        foreach (string face in new[] { "Front", "Back", "Left", "Right", "Up", "Down" })
            Make(face, sky).AddComponent<MeshRenderer>().sharedMaterial = new Material { name = face };
        for (int i = 0; i < 4; i++)
        {
            // Blank placeholders for the skybox art.
            sky.skyBoxes.Add(new SkyboxData
            {
                name = "Sky" + i,
                front = new Texture(),
                back = new Texture(),
                left = new Texture(),
                right = new Texture(),
                up = new Texture(),
                down = new Texture(),
            });
        }
        Set(ui, "skybox", sky);
    }

    static Tumbler Reel(string name, Component parent, int count)
    {
        var reel = Make(name, parent).AddComponent<Tumbler>();
        Set(reel, "scroll", Make("Scroll", reel).AddComponent<RectTransform>());
        Set(reel, "separation", 100f);
        Set(reel, "count", count);
        Set(reel, "spinSpeed", 40f);
        return reel;
    }

    static void GameScene()
    {
        var game = Make("Game").AddComponent<Game>();
        Make("Bullets", game);
        Make("Explosions", game);
        string[] slots = { "ShipA", "ShipB", "ShipC", "ShipD" };
        Vector3[] places = { new Vector3(-10, 0, 0), new Vector3(10, 0, 0), new Vector3(0, 0, -10), new Vector3(0, 0, 10) };
        for (int i = 0; i < 4; i++)
        {
            Transform slot = Make(slots[i], game).transform;
            slot.position = places[i];
            slot.forward = -places[i];
        }
        Make("Layers").AddComponent<Layers>();
        var materials = Make("Materials").AddComponent<Materials>();
        materials.shipRed = new Material { name = "Red" };
        materials.shipBlue = new Material { name = "Blue" };
        materials.shipGreen = new Material { name = "Green" };
        materials.shipYellow = new Material { name = "Yellow" };
        foreach (Ship.Player player in new[] { Ship.Player.Red, Ship.Player.Blue, Ship.Player.Green, Ship.Player.Yellow })
        {
            GameObject panel = Make(player.ToString());
            panel.AddComponent<RectTransform>();
            var fuel = panel.AddComponent<UIPlayerFuel>();
            fuel.player = player;
            fuel.offScreenPos = -300;
            fuel.onScreenPos = 20;
            Make("Fuel", panel.transform).AddComponent<Image>();
            Make("TeamName", panel.transform).AddComponent<Text>();
        }
        GameObject ground = Make("Ground", null, Ground);
        ground.transform.position = new Vector3(0, -5, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
    }
}
