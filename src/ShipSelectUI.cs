/*
 * Drives ship selection: players join or leave with A or the number keys 1 to 4, and Start or
 * Return begins once at least two have joined. Starting picks a random style for each joined
 * player, stops their tumblers and writes the styles into App, with None for empty slots. Team
 * names then scroll after the longest tumble plus one second, and teams are announced by voice
 * three seconds later. The announcement plays a queue of clips one after another through the
 * Sounds callback and loads the Game scene when the queue empties. Start or Return during the
 * announcement skips straight to loading.
 */
using System;
using System.Collections.Generic;
using com.draritec.lib;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShipSelectUI : MonoBehaviour
{
    [SerializeField]
    List<UIShipSelectPlayer> players;

    [SerializeField]
    SkyBoxes skybox;

    /// <summary>
    /// ToggleSpinning keeps this in step with the joined flags; OnPlayersReady requires at least
    /// two.
    /// </summary>
    int playersJoined;
    /// <summary>
    /// Set once the draw begins; it locks joining and keeps OnPlayersReady from running twice.
    /// </summary>
    bool starting;
    /// <summary>
    /// Set in AnnounceTeams so that Start or Return can cut the voice-over short and load the game.
    /// </summary>
    bool isAnnouncing;

    [SerializeField] Image beginText;

    List<String> voQueue;
    /// <summary>
    /// Index into players for the next ship name clip, advanced past players who have not joined.
    /// </summary>
    int shipSoundCount;

    void Start()
    {
        App.Init();
        Sounds.Play("Title");
        Sounds.Play("ChooseShip");
        skybox.ChangeSkybox();
    }

    void Update()
    {
        for (int i = 1; i <= 4; i++)
        {
            if (ControllerInput.GetButtonDown(i, ControllerInput.Buttons.A))
            {
                // Controller i maps to players[i - 1], so controller 1 drives the first slot.
                ToggleSpinning(i - 1);
            }

            if (ControllerInput.GetButtonDown(i, ControllerInput.Buttons.Start))
            {
                // Both checks run on the same press. Before the draw, the first check starts it;
                // during the announcement, the second loads the game; between the two, the press
                // does nothing.
                if (!starting)
                    OnPlayersReady();

                if (isAnnouncing)
                    LoadGameScene();
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
            ToggleSpinning(0);
        if (Input.GetKeyDown(KeyCode.Alpha2))
            ToggleSpinning(1);
        if (Input.GetKeyDown(KeyCode.Alpha3))
            ToggleSpinning(2);
        if (Input.GetKeyDown(KeyCode.Alpha4))
            ToggleSpinning(3);

        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (!starting)
                OnPlayersReady();

            if (isAnnouncing)
                LoadGameScene();
        }
    }

    void ToggleSpinning(int playerNum)
    {
        // Joining is frozen once the draw starts, so playersJoined matches the styles chosen.
        if (starting)
            return;

        if (!players[playerNum].joined)
        {
            players[playerNum].AddPlayer();
            playersJoined++;
        }
        else
        {
            playersJoined--;
            players[playerNum].RemovePlayer();
        }
    }

    void OnPlayersReady()
    {
        if (playersJoined <= 1)
        {
            return;
        }

        if (starting)
            return;

        starting = true;
        beginText.DOFade(0f, 0.5f);

        float maxDuration = 0;
        for (int i = 0; i < players.Count; i++)
        {
            if (!players[i].joined)
            {
                if (i == 0)
                    App.styleA = Ship.Style.None;
                if (i == 1)
                    App.styleB = Ship.Style.None;
                if (i == 2)
                    App.styleC = Ship.Style.None;
                if (i == 3)
                    App.styleD = Ship.Style.None;
                continue;
            }
            float duration = UnityEngine.Random.Range(0.5f, 2f);
            // Random.Range with ints excludes the upper bound, and Style has 9 values, so choice
            // runs from 3 to 8, Teapot to Meteor. Unknown, None and Block are never drawn.
            int choice = UnityEngine.Random.Range(3, Enum.GetValues(typeof(Ship.Style)).Length);
            // Style runs 0 to 8 with no gaps, so the position choice is also the numeric value
            // passed to the tumbler.
            players[i].style = (Ship.Style)Enum.GetValues(typeof(Ship.Style)).GetValue(choice);

            if (i == 0)
                App.styleA = players[i].style;
            if (i == 1)
                App.styleB = players[i].style;
            if (i == 2)
                App.styleC = players[i].style;
            if (i == 3)
                App.styleD = players[i].style;

            // Team names start one second after the slowest tumbler: durations of 0.7 and 1.8 give
            // 2.8 s.
            maxDuration = Mathf.Max(maxDuration, duration);
            players[i].StopShipTumbler(choice, duration);
        }

        Delays.Invoke(StartTeamNames, maxDuration + 1f);
    }

    void StartTeamNames()
    {
        for (int i = 0; i < players.Count; i++)
        {
            // Each slot gets a different argument, 20 to 23 for four slots.
            players[i].StartTeamNameScroll(20 + i);
        }

        Delays.Invoke(AnnounceTeams, 3f);
    }

    void AnnounceTeams()
    {
        isAnnouncing = true;
        // All four teams are copied, whether or not the slot joined.
        App.teamA = players[0].team;
        App.teamB = players[1].team;
        App.teamC = players[2].team;
        App.teamD = players[3].team;

        voQueue = new List<String>();
        voQueue.Add("TeamVO");
        for (int i = 0; i < players.Count; i++)
        {
            if (!players[i].joined)
            {
                continue;
            }

            string shipName = string.Empty;
            switch (players[i].style)
            {
                case Ship.Style.Cyberduck:
                    shipName = "Duck";
                    break;
                case Ship.Style.Meteor:
                    shipName = "Meteor";
                    break;
                case Ship.Style.SpaceWolf:
                    shipName = "Wolf";
                    break;
                case Ship.Style.Tagine:
                    shipName = "Tagine";
                    break;
                case Ship.Style.Teapot:
                    shipName = "Teapot";
                    break;
                case Ship.Style.Worm:
                    shipName = "Worm";
                    break;
            }

            // Each joined player adds a team clip, "FlyingVO", a ship name and "VersusVO". With
            // two players, once the trailing VersusVO is removed, the queue is TeamVO, team,
            // FlyingVO, ship, VersusVO, team, FlyingVO, ship.
            voQueue.Add(players[i].team.sound);
            voQueue.Add("FlyingVO");
            voQueue.Add(shipName);
            voQueue.Add("VersusVO");
        }

        // Remove the last "Versus VO".
        voQueue.RemoveAt(voQueue.Count - 1);

        // Reset ship voice counter.
        shipSoundCount = 0;

        PlayNextVO();
    }

    void PlayNextVO()
    {
        if (voQueue.Count <= 0)
        {
            LoadGameScene();
            return;
        }

        Debug.Log("PlayNextVO " + voQueue[0]);

        // Ship name clips come in the same order as the joined players, so the counter skipping
        // unjoined slots lands on the player each name belongs to.
        if (voQueue[0] == "Duck" || 
            voQueue[0] == "Tagine" || 
            voQueue[0] == "Teapot" || 
            voQueue[0] == "Worm" ||
            voQueue[0] == "Wolf" ||
            voQueue[0] == "Meteor")
        {
            // only highlight and change the team color if it's a ship that's playing the VO.
            while (!players[shipSoundCount].joined)
                shipSoundCount++;
            players[shipSoundCount].HighlightSelectedShip();
            shipSoundCount++;
        }

        // Plays the head clip and passes PlayNextVO to Sounds.Play so the queue advances through
        // that callback; the entry is removed after the call.
        Sounds.Play(voQueue[0], 1f, false, PlayNextVO);
        voQueue.RemoveAt(0);
    }

    void LoadGameScene()
    {
        Events.Send("transition_pre_scene_change");
        SceneManager.LoadScene("Game");
    }

    public void OnDestroy()
    {
        Sounds.Stop("Voice");
        // Cancels a pending load so it does not run after this scene is torn down.
        Delays.Forget(LoadGameScene);
    }
}
