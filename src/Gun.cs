/*
 * Base weapon: Fire spawns a bullet through Game.CreateBullet and then refuses further shots until
 * coolDown seconds have passed.
 */
using com.draritec.lib;
using UnityEngine;

public class Gun : MonoBehaviour
{
    public float shotSpeed = 25f;
    public float coolDown = 0.1f;
    public float shotLife = 2F;
    public float damage = 10f;
    [System.NonSerialized]
    public Ship ship;

    /// <summary>
    /// Starts at 0, so the first Fire always shoots; a coolDown of 0.1 allows up to ten shots a
    /// second.
    /// </summary>
    protected float readyAt = 0;

    void Start()
    {
        ship = GetComponentInParent<Ship>();
    }

    public virtual void Fire()
    {
        if (Time.time < readyAt)
            return;

        Game.inst.CreateBullet(this);
        readyAt = Time.time + coolDown;
    }

}
