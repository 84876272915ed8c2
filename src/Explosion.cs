/*
 * Destroys its object once its particle system's duration has passed, dropping that pending call
 * if destroyed sooner.
 */
using UnityEngine;
using com.draritec.lib;


public class Explosion : MonoBehaviour
{
    void Start()
    {
        Delays.Invoke(RemoveSelf, GetComponent<ParticleSystem>().duration);
    }


    void OnDestroy()
    {
        Delays.Forget(RemoveSelf);
    }


    void RemoveSelf()
    {
        Destroy(gameObject);
    }
}
