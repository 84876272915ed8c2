/*
 * Runs the battle scene. Awake publishes this object through the static inst so ships and weapons
 * can reach it, and Start spawns one ship for each slot whose App style is not None, then colours
 * it and adds it to ships. Guns and launchers call CreateBullet and CreateMissile to spawn
 * projectiles under the Bullets child. Ships report deaths through ShipDied, which removes them
 * from ships; once one or none is left, it sets gameOver, records the winner in App and schedules
 * EndSequence. While gameOver is set, Start on any controller returns to the title screen.
 */
using com.draritec.lib;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; Ship, Gun, LaserLauncher and ShipMeteor reach the scene through it.
    /// </summary>
    public static Game inst;

    [System.NonSerialized]
    public Ship shipA, shipB, shipC, shipD;

    /// <summary>
    /// Living ships in slot order A to D; ShipDied removes entries, and missile homing searches
    /// this list.
    /// </summary>
    [System.NonSerialized]
    public List<Ship> ships;

    /// <summary>
    /// Parent for the spark, smoke and death explosion prefabs that other classes spawn.
    /// </summary>
    [System.NonSerialized]
    public GameObject explosions;

    [System.NonSerialized]
    public bool gameOver = false;

    /// <summary>
    /// Parent for spawned bullets and missiles.
    /// </summary>
    GameObject bullets;

    void Awake()
    {
        inst = this;
        App.Init();

        ships = new List<Ship>();
        bullets = gameObject.FindChild("Bullets");
        explosions = gameObject.FindChild("Explosions");

        Sounds.Play("Battle-Theme");
    }

    void Update()
    {
        if (gameOver)
        {
            // Controllers are numbered 1 to 4, matching the controller IDs that Ship.SetPlayer
            // assigns.
            for (int i = 1; i <= 4; i++)
            {
                if (ControllerInput.GetButtonDown(i, ControllerInput.Buttons.Start))
                {
                    Events.Send("transition_pre_scene_change");
                    SceneManager.LoadScene("TitleScreen");
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // A slot set to None gets no ship and its field stays null, which the null checks below
        // rely on. The prefab path is built from the enum name, so Teapot loads
        // "Prefabs/ShipTeapot"; a new Style value needs a prefab with the matching name.
        if (App.styleA != Ship.Style.None)
        {
            shipA = PrefabPool.Create("Prefabs/Ship" + App.styleA.ToString(), gameObject.FindChild("ShipA")).GetComponent<Ship>();
        }

        if (App.styleB != Ship.Style.None)
        {
            shipB = PrefabPool.Create("Prefabs/Ship" + App.styleB.ToString(), gameObject.FindChild("ShipB")).GetComponent<Ship>();
        }
        if (App.styleC != Ship.Style.None)
        {
            shipC = PrefabPool.Create("Prefabs/Ship" + App.styleC.ToString(), gameObject.FindChild("ShipC")).GetComponent<Ship>();
        }
        if (App.styleD != Ship.Style.None)
        {
            shipD = PrefabPool.Create("Prefabs/Ship" + App.styleD.ToString(), gameObject.FindChild("ShipD")).GetComponent<Ship>();
        }

        // Each spawned ship is enabled, given its colour and controller, placed at its anchor's
        // origin and appended to ships. So slot A is Red on controller 1, through to slot D, which
        // is Yellow on controller 4.
        if (shipA != null)
        {
            shipA.gameObject.SetActive(true);
            shipA.SetPlayer(Ship.Player.Red);
            shipA.transform.localPosition = Vector3.zero;
            ships.Add(shipA);
        }
        if (shipB != null)
        {
            shipB.gameObject.SetActive(true);
            shipB.SetPlayer(Ship.Player.Blue);
            shipB.transform.localPosition = Vector3.zero;
            ships.Add(shipB);
        }
        if (shipC != null)
        {
            shipC.gameObject.SetActive(true);
            shipC.SetPlayer(Ship.Player.Green);
            shipC.transform.localPosition = Vector3.zero;
            ships.Add(shipC);
        }
        if (shipD != null)
        {
            shipD.gameObject.SetActive(true);
            shipD.SetPlayer(Ship.Player.Yellow);
            shipD.transform.localPosition = Vector3.zero;
            ships.Add(shipD);
        }
    }

    public void CreateBullet(Gun fromGun)
    {
        Bullet bullet = PrefabPool.Create("Prefabs/Bullet", bullets).GetComponent<Bullet>();
        // The bullet starts one frame of travel ahead of the muzzle: with shotSpeed 25 and a 0.02
        // s frame, it begins 0.5 units in front.
        bullet.transform.position = fromGun.transform.position + fromGun.transform.forward * fromGun.shotSpeed * Time.deltaTime;
        // Adding the firing ship's velocity keeps shots moving forward relative to a ship that is
        // already flying fast.
        bullet.body.velocity = fromGun.transform.forward * fromGun.shotSpeed + fromGun.ship.body.velocity;
        // activeAt is set to 0.1 s after the current time.
        bullet.activeAt = Time.time + 0.1f;
        bullet.damage = fromGun.damage;
        bullet.transform.forward = fromGun.transform.forward;
        bullet.SetExpiry(fromGun.shotLife);

        // Only three styles have a firing sound here; the other styles fire silently.
        switch (fromGun.ship.style)
        {
            case Ship.Style.Tagine:
                Sounds.Play("fire-laser-tiny-pew");
                break;
            case Ship.Style.Teapot:
                Sounds.Play("fire-pew");
                break;
            case Ship.Style.Worm:
                Sounds.Play("fire-rapid-3");
                break;
        }
    }

    public void CreateMissile(MissileLauncher fromGun, bool isHoming)
    {
        Missile missile = PrefabPool.Create("Prefabs/Missile", bullets).GetComponent<Missile>();
        missile.transform.position = fromGun.transform.position + fromGun.transform.forward * fromGun.shotSpeed * Time.deltaTime;
        missile.body.velocity = fromGun.transform.forward * fromGun.shotSpeed + fromGun.ship.body.velocity;
        missile.activeAt = Time.time + 0.1f;
        missile.damage = fromGun.damage;
        missile.transform.forward = fromGun.transform.forward;
        missile.SetExpiry(fromGun.shotLife);

        // Non-homing missiles keep a null target, so Missile only pushes them forward.
        if (!isHoming)
        {
            return;
        }

        // Homing target
        float lowestDistance = float.MaxValue;
        Ship nearestShip = null;
        // Distance is measured from the launcher to each other ship's body. The firing ship is
        // skipped, so if only the shooter is left, nearestShip stays null and the missile flies
        // unguided.
        foreach (Ship ship in ships)
        {
            if (ship == fromGun.ship)
                continue;

            float dist = Vector3.Distance(fromGun.transform.position, ship.body.transform.position);
            if (dist < lowestDistance)
            {
                lowestDistance = dist;
                nearestShip = ship;
            }
        }
        if (nearestShip == null)
            return;

        // The missile steers toward the ship's HomingTarget child rather than its origin.
        missile.target = nearestShip.homingTarget.transform;
    }

    public void ShipDied(Ship ship)
    {
        ships.Remove(ship);
        Debug.Log(ship.player.ToString() + "'s ship exploded");
        // This runs on the death that leaves one ship; the gameOver check keeps the end sequence
        // from starting again on later deaths.
        if (ships.Count <= 1)
        {
            if (!gameOver)
            {
                gameOver = true;
                // The survivor is the only entry left in ships.
                App.winner = ships[0];
                Sounds.FadeOut("Battle-Theme", 2f);
                // The music fades over 2 s, and EndSequence follows at 3 s.
                Delays.Invoke(EndSequence, 3f);
                Debug.Log("Winner: " + App.winner.player);
                Events.Send("GAME_OVER");
            }
        }
    }

    void EndSequence()
    {
        Sounds.Play("RitualComplete");
        // With controlsActive cleared, Ship.Update and FixedUpdate return early, so the winner
        // stops moving and firing.
        App.winner.controlsActive = false;
    }

    void OnDestroy()
    {
        // Cancels a pending EndSequence so it does not run after this object is gone.
        Delays.Forget(EndSequence);
    }

}
