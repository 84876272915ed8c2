/*
 * A physics-driven player ship. Fuel serves as health: damage lowers it, and at zero the ship
 * explodes and reports to Game.ShipDied. Controls turn on 3.2 s after Awake, timed with a
 * countdown sound. Until then, and again once Game.EndSequence clears controlsActive, Update and
 * FixedUpdate do nothing. Game.Start calls SetPlayer to pick the colour material and controller
 * number, and subclasses set style in Start and override movement or firing.
 */
using com.draritec.lib;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Ship : MonoBehaviour
{
    public enum Player
    {
        None,
        Red,
        Blue,
        Green,
        Yellow,
    }

    /// <summary>
    /// Order matters: ShipSelectUI draws values by position from index 3 on, and the style field
    /// stays Unknown unless a subclass sets it in Start.
    /// </summary>
    public enum Style
    {
        Unknown,
        None,
        Block,
        Teapot,
        Tagine,
        Cyberduck,
        Worm,
        SpaceWolf,
        Meteor
    }

    /// <summary>
    /// Awake fills fuel to this value, and damage drains it.
    /// </summary>
    public float maxFuel = 1000f;
    public float bonusFuelLimit = 250f;
    public float turnTorque = 1;
    public float thrustForce = 1;

    [System.NonSerialized]
    public Rigidbody body;

    [System.NonSerialized]
    public Player player;

    [System.NonSerialized]
    public Style style;

    [System.NonSerialized]
    public int controllerID;

    [System.NonSerialized]
    public float fuel;
    /// <summary>
    /// With the defaults, this turns true once fuel falls to 250 or less out of 1000.
    /// </summary>
    public bool bonusMode { get { return fuel <= bonusFuelLimit; } }

    /// <summary>
    /// Every gun in this list fires together when the ship fires.
    /// </summary>
    public List<Gun> guns;

    [System.NonSerialized]
    public GameObject homingTarget;

    [System.NonSerialized]
    public bool alive = true;

    [System.NonSerialized]
    public bool controlsActive = false;

    protected virtual void Awake()
    {
        body = GetComponent<Rigidbody>();
        fuel = maxFuel;

        // Missiles launched at this ship steer toward this child.
        homingTarget = gameObject.FindChild("HomingTarget");

        Delays.Invoke(ActivateControls, 3.2f);
        Sounds.Play("3-2-1-countdown");
    }

    protected virtual void Start()
    {
    }

    protected virtual void ActivateControls()
    {
        controlsActive = true;
        Sounds.Play("Begin");

    }

    protected virtual void Update()
    {
        if (!controlsActive)
            return;

        // Either shoulder button fires every gun; each gun's own cooldown limits the rate.
        if (ControllerInput.GetButton(controllerID, ControllerInput.Buttons.LB) || ControllerInput.GetButton(controllerID, ControllerInput.Buttons.RB))
        {
            Fire();
        }
    }

    protected virtual void FixedUpdate()
    {
        if (!controlsActive)
            return;

        float x = ControllerInput.GetAxis(controllerID, ControllerInput.Axis.LeftStickX);
        float y = ControllerInput.GetAxis(controllerID, ControllerInput.Axis.LeftStickY);
        float z = ControllerInput.GetAxis(controllerID, ControllerInput.Axis.RightStickY);

        // Translate
        Vector3 direction = new Vector3(x, 0, y);
        // Vertical thrust from the right stick is applied before the zero check, so the ship can
        // climb or sink with the left stick centred.
        body.AddForce(Vector3.up * z * thrustForce);
        float magnitude = direction.magnitude;

        if (magnitude == 0)
            return;

        // Only the direction is kept here; the earlier magnitude scales forward thrust below.
        direction = direction.normalized;

        // Rotate
        Vector3 heading = body.transform.forward;
        // The heading is flattened so that only yaw is compared with the stick direction.
        heading.y = 0;
        Quaternion q = Quaternion.FromToRotation(heading, direction);
        Vector3 axis;
        float angle;
        q.ToAngleAxis(out angle, out axis);
        // ToAngleAxis gives an unsigned angle in degrees, so the turn direction comes from the
        // sign of the dot product with the ship's right vector. Facing +z with the stick at +x
        // gives angle 90 and dot 1, so positive torque about up turns the nose toward +x. A stick
        // directly behind gives dot 0, and Mathf.Sign(0) is 1.
        float dot = Vector3.Dot(direction, body.transform.right);
        body.AddTorque(Vector3.up * angle * turnTorque * Mathf.Sign(dot));

        // Thrust
        body.AddForce(body.transform.forward * magnitude * thrustForce);
    }

    protected virtual void Fire()
    {
        foreach (Gun gun in guns)
        {
            gun.Fire();
        }
    }

    public virtual void TakeDamage(Bullet bullet)
    {
        TakeDamage(bullet.damage);
    }

    public virtual void TakeDamage(float damage)
    {
        // Damage is ignored after the game ends, so the winner cannot die during the end sequence.
        if (Game.inst.gameOver)
            return;

        // Fuel is clamped at 0: a ship with 30 fuel hit for 50 ends at 0 and calls Die.
        fuel = Mathf.Max(fuel - damage, 0);
        Sounds.Play("fire-rapid-2");

        if (fuel <= 0)
            Die();
    }

    protected virtual void Die()
    {
        // More hits can reach Die before Destroy takes effect, so alive makes the explosion and
        // ShipDied happen only once.
        if (!alive)
            return;

        alive = false;

        GameObject explosion = PrefabPool.Create("Prefabs/DeathExplosion", Game.inst.explosions);
        explosion.transform.position = body.transform.position;
        // Removes this ship from Game.ships before the sounds and Destroy, which can end the game.
        Game.inst.ShipDied(this);

        Sounds.Play("KillShot");
        Sounds.Play("ExplosionFX");
        Sounds.Play("ExplosionFX");

        switch (style)
        {
            case Style.Tagine:
                Sounds.Play("damage-metalic-reverb");
                break;
            case Style.Teapot:
                Sounds.Play("damage-clink");
                break;
            case Style.Meteor:
                Sounds.Play("damage-dainty");
                break;
            case Style.Cyberduck:
                Sounds.Play("damage-alien");
                break;
            case Style.SpaceWolf:
                Sounds.Play("wolf-woof");
                break;
            case Style.Worm:
                Sounds.Play("damage-worm");
                break;
        }

        Destroy(gameObject);
    }

    public virtual void SetPlayer(Player player)
    {
        this.player = player;

        MeshRenderer[] meshes = gameObject.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in meshes)
        {
            // Every renderer under the ship gets the same player material; Player.None leaves them
            // unchanged.
            if (player == Player.Red)
                mr.material = Materials.inst.shipRed;
            if (player == Player.Blue)
                mr.material = Materials.inst.shipBlue;
            if (player == Player.Green)
                mr.material = Materials.inst.shipGreen;
            if (player == Player.Yellow)
                mr.material = Materials.inst.shipYellow;
        }

        // The controller number follows the colour, Red 1 through Yellow 4; Player.None keeps the
        // current controllerID.
        switch (player)
        {
            case Player.Red:
                controllerID = 1;

                break;
            case Player.Blue:
                controllerID = 2;

                break;
            case Player.Green:
                controllerID = 3;

                break;
            case Player.Yellow:
                controllerID = 4;
                break;
        }
    }

}
