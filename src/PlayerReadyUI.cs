/*
 * Readiness screen for four players. Each frame, a player counts as ready only while holding A on
 * their controller or their number key, and the matching segment's "Selected" child is shown or
 * hidden to match. When all four hold at once, PLAYER_READY is sent, and GameOverUI answers it by
 * loading ship selection.
 */
using UnityEngine;
using com.draritec.lib;

public class PlayerReadyUI : MonoBehaviour
{
    private bool player1Ready = false;
    private bool player2Ready = false;
    private bool player3Ready = false;
    private bool player4Ready = false;
    public GameObject[] playerSegments;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Readiness follows the held button, not a toggle, so releasing it clears the player on
        // the next frame.
        if (ControllerInput.GetButton(1, ControllerInput.Buttons.A) || Input.GetKey(KeyCode.Alpha1))
        {
            player1Ready = true;
            UpdateUI(1, true);
            // The check runs after each ready player, using the other flags from earlier checks.
            // The event can therefore be sent several times in one frame and again on every frame
            // the four keep holding.
            CheckPlayersReady();
        }
        else
        {
            player1Ready = false;
            UpdateUI(1, false);
        }

        if (ControllerInput.GetButton(2, ControllerInput.Buttons.A) || Input.GetKey(KeyCode.Alpha2))
        {
            player2Ready = true;
            UpdateUI(2, true);
            CheckPlayersReady();
        }
        else
        {
            player2Ready = false;
            UpdateUI(2, false);
        }

        if (ControllerInput.GetButton(3, ControllerInput.Buttons.A) || Input.GetKey(KeyCode.Alpha3))
        {
            player3Ready = true;
            UpdateUI(3, true);
            CheckPlayersReady();
        }
        else
        {
            player3Ready = false;
            UpdateUI(3, false);
        }

        if (ControllerInput.GetButton(4, ControllerInput.Buttons.A) || Input.GetKey(KeyCode.Alpha4))
        {
            player4Ready = true;
            UpdateUI(4, true);
            CheckPlayersReady();
        }
        else
        {
            player4Ready = false;
            UpdateUI(4, false);
        }
    }

    void CheckPlayersReady()
    {
        if (player1Ready && player2Ready && player3Ready && player4Ready)
        {
            Events.Send("PLAYER_READY");
        }
    }

    void UpdateUI(int playerNum, bool isReady)
    {
        // Indexed by playerNum - 1, so playerSegments needs at least four entries, each with a
        // child named "Selected".
        GameObject interfaceState = playerSegments[playerNum - 1].FindChild("Selected");
        interfaceState.SetActive(isReady);

    }
}
