/*
 * Shows and hides the message text, its background overlay and the play-again object.
 * GameController waits on the Greeting coroutine for two seconds before the first round.
 * RoundStart hides all three, and PlayerWins shows all three.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ScreenMessage : MonoBehaviour
{
    public TextMeshProUGUI message;
    public Image overlayBackground;

    public GameObject playAgain;

    void Start()
    {
        RoundStart();
    }

    void Update() { }

    public void PlayerWins(int player)
    {
        message.enabled = true;
        overlayBackground.enabled = true;
        message.text = "PLAYER " + player + " WINS!";

        playAgain.SetActive(true);
    }

    /// <summary>
    /// Leaves the overlay hidden, unlike PlayerWins.
    /// </summary>
    public void PlayerScores(int player){
        message.enabled = true;
        message.text = "PLAYER " + player + " SCORES";
    }

    // score to win
    public IEnumerator Greeting(int scoreToWin)
    {
        message.enabled = true;

        message.text = "SCORE " + scoreToWin + " TO WIN";
        // Each greeting line stays on screen for one second.
        yield return new WaitForSeconds(1);

        message.text = "GOOD LUCK";
        yield return new WaitForSeconds(1);       
    }

    public void RoundStart()
    {
        message.enabled = false;

        playAgain.SetActive(false);

        overlayBackground.enabled = false;
    }
}
