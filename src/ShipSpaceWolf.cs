/*
 * A ship style that keeps all the base movement and firing; setting style in Start lets Ship.Die
 * play the wolf sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipSpaceWolf : Ship
{
    public List<Thruster> thrusters;
    protected override void Start()
    {
        style = Style.SpaceWolf;
        base.Start();
    }

    protected override void Update()
    {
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
