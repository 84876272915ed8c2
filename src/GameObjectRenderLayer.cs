/*
 * Empty MonoBehaviour that adds no fields, state or behaviour to its GameObject.
 */
using UnityEngine;

public class GameObjectRenderLayer : MonoBehaviour {

}
