/*
 * A ship style that sets its style in Start so Die plays the Cyberduck sound. It also fires while
 * the Space key is held, in addition to the base shoulder buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipCyberduck : Ship
{
    public List<Thruster> thrusters;
    protected override void Start()
    {
        style = Style.Cyberduck;
        base.Start();
    }

    protected override void Update()
    {
        // Space is read from the keyboard rather than from one controller, so every Cyberduck ship
        // fires while it is held.
        if (controlsActive && Input.GetKey(KeyCode.Space))
        {
            Fire();
        }

        base.Update();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

    }

    public override void SetPlayer(Player player)
    {
        base.SetPlayer(player);
    }
}
