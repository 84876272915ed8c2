/*
 * Hitscan weapon. Instead of spawning bullets, Fire casts a 500-unit ray along the launcher's
 * forward axis against ships and ground. The LineRenderer draws the beam from the muzzle to the
 * hit point, or to full range if nothing is hit, and a ship that is hit takes damage directly.
 * Fire sets the firing flag and LateUpdate clears it, so the beam shows only on frames where Fire
 * got past the cooldown.
 */
using com.draritec.lib;
using UnityEngine;

public class LaserLauncher : Gun
{
    LineRenderer lineRenderer;

    /// <summary>
    /// Replaces Gun.Start, so it also has to set ship itself.
    /// </summary>
    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        ship = GetComponentInParent<Ship>();
    }

    bool firing;

    void Update()
    {
        lineRenderer.enabled = firing;
    }

    void LateUpdate()
    {
        firing = false;
    }

    public override void Fire()
    {
        if (Time.time < readyAt)
            return;

        firing = true;

        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, transform.position + transform.forward * 500f);
        RaycastHit hitInfo;
        // The mask limits the ray to the Ships and Ground layers, so bullets and missiles in
        // flight do not block the beam.
        if (Physics.Raycast(transform.position, transform.forward, out hitInfo, 500f, Layers.inst.shipsMask | Layers.inst.groundMask))
        {
            lineRenderer.SetPosition(1, hitInfo.point);

            if (hitInfo.collider.gameObject.layer == Layers.inst.ground)
            {
                // Puff of sparks
                GameObject sparks = PrefabPool.Create("Prefabs/Sparks", Game.inst.explosions);
                sparks.transform.position = hitInfo.point;
                sparks.transform.forward = hitInfo.normal;
                return;
            }
            else if (hitInfo.collider.gameObject.layer == Layers.inst.ships)
            {
                // Puff of smoke
                GameObject smoke = PrefabPool.Create("Prefabs/Explosion", Game.inst.explosions);
                smoke.transform.position = hitInfo.point;
                smoke.transform.forward = hitInfo.normal;

                // And deal damage
                Ship hitShip = hitInfo.collider.gameObject.GetComponentInParent<Ship>();
                hitShip.TakeDamage(damage);
            }
        }

        readyAt = Time.time + coolDown;
    }
}
