/*
 * Looks up the Ships, Bullets and Ground layer indices once in Awake and keeps them, with
 * single-bit masks, on the static inst for other classes.
 */
using UnityEngine;

public class Layers : MonoBehaviour 
{
    public static Layers inst;

    [System.NonSerialized]
    public int ships;

    [System.NonSerialized]
    public int bullets;

    [System.NonSerialized]
    public int ground;

    [System.NonSerialized]
    public LayerMask shipsMask;

    [System.NonSerialized]
    public LayerMask bulletsMask;

    [System.NonSerialized]
    public LayerMask groundMask;

    void Awake()
    {
        inst = this;
        ships = LayerMask.NameToLayer("Ships");
        bullets = LayerMask.NameToLayer("Bullets");
        ground = LayerMask.NameToLayer("Ground");

        // Each mask has only its layer's bit set: layer 8 gives 1 << 8 = 256. Masks can be ORed
        // together for a raycast.
        shipsMask = (1 << ships);
        bulletsMask = (1 << bullets);
        groundMask = (1 << ground);
    }

}
