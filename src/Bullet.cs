/*
 * A projectile that removes itself after a set lifetime or on hitting a ship. Ground hits spawn
 * sparks and leave it alive; ship hits once Time.time reaches activeAt spawn an explosion, pass
 * the bullet to the Ship's TakeDamage and remove it.
 */
using System;
using UnityEngine;
using com.draritec.lib;


public class Bullet : MonoBehaviour
{
    [NonSerialized]
    public Rigidbody body;
    [NonSerialized]
    public float damage;
    /// <summary>
    /// Time.time before which ship hits are ignored; ground sparks ignore it.
    /// </summary>
    [NonSerialized]
    public float activeAt;

    void Awake()
    {
        body = GetComponent<Rigidbody>();
    }



    void Start()
    {
    }



    public void SetExpiry(float lifetime)
    {
        Delays.Invoke(RemoveSelf, lifetime);
    }



    void RemoveSelf()
    {
        // Same delegate that SetExpiry scheduled, so a removal on hit also clears the timed call.
        Delays.Forget(RemoveSelf);

        if (gameObject == null)
            return;

        Destroy(gameObject);
    }



    void OnCollisionEnter(Collision collision)
    {
        if (gameObject == null)
            return;

        // contacts[0] is read below, so collisions without contacts are skipped.
        if (collision.contacts.Length <= 0)
            return;
        
        if (collision.collider.gameObject.layer == Layers.inst.ground)
        {
            var sparks = PrefabPool.Create("Prefabs/Sparks", Game.inst.explosions);
            sparks.transform.position = collision.contacts[0].point;
            sparks.transform.forward = collision.contacts[0].normal;
        }
        else if (Time.time >= activeAt)
            if (collision.collider.gameObject.layer == Layers.inst.ships)
            {
                var explosion = PrefabPool.Create("Prefabs/Explosion", Game.inst.explosions);
                explosion.transform.position = collision.contacts[0].point;
                explosion.transform.forward = collision.contacts[0].normal;

                collision.collider.gameObject.GetComponentInParent<Ship>().TakeDamage(this);

                RemoveSelf();
            }
    }
}
