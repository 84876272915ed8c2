/*
 * Holds the four player colour materials set in the inspector; Ship.SetPlayer reads them through
 * inst, which Awake assigns.
 */
using UnityEngine;

public class Materials : MonoBehaviour
{
    public static Materials inst;

    public Material shipRed;
    public Material shipGreen;
    public Material shipYellow;
    public Material shipBlue;

    void Awake()
    {
        inst = this;
    }

}
