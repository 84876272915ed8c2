/*
 * A ship style that spins randomly from the start and moves by pushing along world axes without
 * turning. It damages other ships it rams, in proportion to its own speed.
 */
using System.Collections.Generic;
using UnityEngine;
using com.draritec.lib;

public class ShipMeteor : Ship
{
    public List<Thruster> thrusters;
    public float hitDamage;

    protected override void Start()
    {
        style = Style.Meteor;
        base.Start();

        // base.Start runs first, then the ship gets a random angular velocity from
        // Maths.RandomFloats3 with bounds -5 and 5.
        body.angularVelocity = Maths.RandomFloats3(-5, 5);
    }

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Replaces the base movement entirely, with no base call, so there is no turning torque. The
    /// left stick maps straight to world x and z, and the right stick to y.
    /// </summary>
    protected override void FixedUpdate()
    {
        if (!controlsActive)
            return;

        float x = ControllerInput.GetAxis(controllerID, ControllerInput.Axis.LeftStickX);
        float y = ControllerInput.GetAxis(controllerID, ControllerInput.Axis.LeftStickY);
        float z = ControllerInput.GetAxis(controllerID, ControllerInput.Axis.RightStickY);
        Vector3 force = new Vector3(x, z, y) * thrustForce;
        body.AddForce(force);
    }

    public override void SetPlayer(Player player)
    {
        base.SetPlayer(player);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // The first contact point is needed below to place the spray effect.
        if (collision.contacts.Length <= 0)
            return;

        if (collision.collider.gameObject.layer != Layers.inst.ships)
            return;

        Ship otherShip = collision.collider.GetComponentInParent<Ship>();
        // Damage scales with this ship's speed up to 30: at 15 it deals half of hitDamage, and at
        // 30 or more it deals all of it.
        float velocityRatio = Mathf.Clamp01(body.velocity.magnitude / 30f);
        otherShip.TakeDamage(hitDamage * velocityRatio);

        GameObject spray = PrefabPool.Create("Prefabs/Explosion", Game.inst.explosions);
        spray.transform.position = collision.contacts[0].point;
        spray.transform.forward = collision.contacts[0].normal;
        Sounds.Play("ExplosionFX");
    }
}
