/*
 * Button handlers write the chosen mode into StaticDifficulty, which BumperController reads when
 * the game scene starts. Other buttons load scene index 1 or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public GameObject startGame;
    public GameObject closeGame;
    public GameObject twoPlayerSelectBtn;
    public GameObject easyBtn;
    public GameObject mediumBtn;
    public GameObject hardBtn;
    GameObject selectedBtn;

    void Start()
    {
        // Easy is the mode used if no mode button is pressed.
        OnClickEasy();
    }

    public void OnClickTwoPlayer()
    {
        // Disabled means no AI, so the right paddle reads its own input axis.
        StaticDifficulty.Difficulty = Difficulty.Disabled;
    }

    public void OnClickEasy()
    {
        StaticDifficulty.Difficulty = Difficulty.Easy;
    }

    public void OnClickMedium()
    {
        StaticDifficulty.Difficulty = Difficulty.Medium;
    }
    public void OnClickHard()
    {
        StaticDifficulty.Difficulty = Difficulty.Hard;
    }
    public void OnClickStartGame()
    {
        SceneManager.LoadScene(1);
    }

    public void OnClickCloseGame()
    {
        Application.Quit();
    }
}
