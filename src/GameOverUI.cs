/*
 * Loads the ship selection scene when PLAYER_READY arrives. OnDestroy removes the listener so it
 * cannot fire after the scene is gone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using com.draritec.lib;

public class GameOverUI : MonoBehaviour
{
    void Start()
    {
        Events.Listen("PLAYER_READY", OnPlayersReady);
    }

    void Update()
    {
    }

    void OnPlayersReady()
    {
        Events.Send("transition_pre_scene_change");
        SceneManager.LoadScene("ShipSelect");
    }

    public void OnDestroy()
    {
        Events.Forget("PLAYER_READY", OnPlayersReady);
    }
}
