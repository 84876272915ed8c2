/*
 * A Bullet that pushes itself forward on every physics step and turns to face the target that
 * Game.CreateMissile may have given it.
 */
using UnityEngine;

public class Missile : Bullet
{
    [System.NonSerialized]
    public Transform target;

    public float missileSpeed;

    void Start()
    {
    }

    private void FixedUpdate()
    {
        // LookAt runs after this, so the force uses the facing from the previous step. A null
        // target leaves the missile on its current heading.
        body.AddForce(transform.forward * missileSpeed);

        if (target == null)
            return;

        transform.LookAt(target.position);
    }
}
