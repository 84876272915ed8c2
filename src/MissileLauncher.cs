/*
 * A Gun whose Fire spawns a missile through Game.CreateMissile, homing when isHoming is set, under
 * the same cooldown rule as Gun.
 */
using com.draritec.lib;
using UnityEngine;

public class MissileLauncher : Gun
{
    public bool isHoming = true;

    void Start()
    {
        ship = GetComponentInParent<Ship>();
    }

    public override void Fire()
    {
        if (Time.time < readyAt)
            return;

        Game.inst.CreateMissile(this, isHoming);
        readyAt = Time.time + coolDown;
    }
}
