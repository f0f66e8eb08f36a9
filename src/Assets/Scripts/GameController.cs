/*
 * Runs a match. On Start it zeroes both scores, waits for the greeting, then starts the first
 * round. BallController reports each goal through EndRound, which freezes and recentres the
 * paddles and ball, credits the scorer, and either announces a winner or schedules the next round.
 * StartRound waits, hides the message, re-enables paddle input and serves. RestartScene reloads
 * the active scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public BumperController leftBumper;
    public BumperController rightBumper;
    public BallController ball;
    public ScoreCounter leftScore;
    public ScoreCounter rightScore;
    public ScreenMessage screenMessage;
    public int targetScore;

    void Start()
    {

        print("Set Difficulty is " + StaticDifficulty.Difficulty.ToString());
        if (leftBumper == null)
        {
            print("Cant find Left Bumper Controller");
        }
        if (rightBumper == null)
        {
            print("Cant find Right Bumper Controller");
        }
        if (ball == null)
        {
            print("Cant find Ball Controller");
        }
        if (leftScore == null)
        {
            print("Cant find Left Score");
        }
        if (rightScore == null)
        {
            print("Cant find Right Score");
        }
        leftScore.InitScore();
        rightScore.InitScore();

        StartCoroutine(StartGame());
    }
    void Update() { }
    IEnumerator StartGame()
    {
        yield return StartCoroutine(screenMessage.Greeting(targetScore));
        yield return StartCoroutine(StartRound());
    }

    public void EndRound(bool leftSideWin)
    {
        // Input is re-enabled only inside StartRound, so the paddles stay frozen while the score
        // message shows and after a win.
        ResetPositions();

        if (leftSideWin)
        {
            leftScore.IncrementScore();
            screenMessage.PlayerScores(1);
        }
        else
        {
            rightScore.IncrementScore();
            screenMessage.PlayerScores(2);
        }

        // The test is for equality, so the match ends on the goal that brings a side to exactly
        // targetScore.
        if (leftScore.GetCount == targetScore)
        {
            screenMessage.PlayerWins(1);
        }
        else if (rightScore.GetCount == targetScore)
        {
            screenMessage.PlayerWins(2);
        }
        else
        {
            StartCoroutine(StartRound());
        }
    }


    IEnumerator StartRound()
    {
        // The score message stays up for 0.8 s, then the overlay is hidden 0.2 s before the serve.
        yield return new WaitForSeconds(0.8f);
        screenMessage.RoundStart();
        yield return new WaitForSeconds(0.2f);
        DisableEnableInput(true);
        ball.StartDirection();
    }

    private void ResetPositions()
    {
        DisableEnableInput(false);
        leftBumper.ResetPos();
        rightBumper.ResetPos();
        ball.ResetPos();
    }
    void DisableEnableInput(bool option)
    {
        leftBumper.DisableEnableInput(option);
        rightBumper.DisableEnableInput(option);
    }

    public void RestartScene()
    {
        Scene scene = SceneManager.GetActiveScene();
        SceneManager.LoadScene(scene.name);
    }
}
