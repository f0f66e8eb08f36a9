// The start: plays Unity's part. Builds the MainMenu and Game scenes from the scripts, loads the menu,
// then runs the commands read from standard input and prints what the screen shows when it changes.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Clears the list before adding, so that calling this again does not add the scenes twice. The
    /// order gives the build indices: MainMenu is 0, which Main loads, and Game is 1.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes.Clear();
        // The menu scene holds one object, named "MainMenu", carrying the MainMenuManager. Main
        // finds the menu by that name.
        SceneManager.scenes.Add(("MainMenu", () => Add<MainMenuManager>("MainMenu")));
        SceneManager.scenes.Add(("Game", BuildGame));
    }

    /// <summary>
    /// Puts each component on its own new object, named so that Find and Screen can reach it by
    /// name.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// The collider is centred on the position. For example, TopWall at y 5.5 with height 1 spans y
    /// 5.0 to 6.0.
    /// </summary>
    static GameObject Box(string name, float x, float y, float width, float height)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(x, y);
        box.AddComponent<Collider2D>().size = new Vector2(width, height);
        return box;
    }

    /// <summary>
    /// The counter and its text sit on separate objects. Screen reads the text from the object
    /// named with "Text" added.
    /// </summary>
    static ScoreCounter Score(string name)
    {
        var score = Add<ScoreCounter>(name);
        score.text = Add<TextMeshProUGUI>(name + "Text");
        return score;
    }

    static void BuildGame()
    {
        Box("TopWall", 0, 5.5f, 20, 1);
        Box("BottomWall", 0, -5.5f, 20, 1);
        Box("LeftWall", -10, 0, 1, 12);
        Box("RightWall", 10, 0, 1, 12);
        var ballBox = Box("Ball", 0, 0, 0.3f, 0.3f);
        // The BallController, the Rigidbody2D and the collider share one object, so the physics
        // step finds the ball's own box and sends its collisions to this script.
        var ball = ballBox.AddComponent<BallController>();
        ball.rb = ballBox.AddComponent<Rigidbody2D>();
        ball.wallHit = Add<AudioSource>("WallHit");
        ball.paddleHit = Add<AudioSource>("PaddleHit");
        var screenMessage = Add<ScreenMessage>("ScreenMessage");
        screenMessage.message = Add<TextMeshProUGUI>("Message");
        screenMessage.overlayBackground = Add<Image>("Overlay");
        screenMessage.playAgain = new GameObject("PlayAgain");
        var game = Add<GameController>("GameController");
        game.leftBumper = Box("LeftBumper", -8, 0, 0.3f, 2.5f).AddComponent<BumperController>();
        game.rightBumper = Box("RightBumper", 8, 0, 0.3f, 2.5f).AddComponent<BumperController>();
        game.ball = ball;
        game.leftScore = Score("LeftScore");
        game.rightScore = Score("RightScore");
        game.screenMessage = screenMessage;
        game.targetScore = 5;
        // The two-way link is set last, once the controller exists.
        ball.gameController = game;
    }

    /// <summary>
    /// If no object has the name, GameObject.Find gives null and GetComponent then throws.
    /// </summary>
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // What the screen shows: the menu's difficulty, or the scores, the message and the play-again button.
    public static string Screen()
    {
        if (SceneManager.GetActiveScene().name == "MainMenu") { return "menu: " + StaticDifficulty.Difficulty; }
        var message = Find<TextMeshProUGUI>("Message");
        // Gives, for example, "1 - 0  PLAYER 1 SCORES". The message is added only while it is
        // enabled, and the button mark only while PlayAgain is active.
        return Find<TextMeshProUGUI>("LeftScoreText").text + " - " + Find<TextMeshProUGUI>("RightScoreText").text
            + (message.enabled ? "  " + message.text : "")
            + (GameObject.Find("PlayAgain").activeSelf ? "  [PLAY AGAIN]" : "");
    }
}

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        string shown = null, line;
        // Runs one 1/60 s frame and prints the time and screen only when the screen text has
        // changed. Because shown starts null, the first frame always prints.
        void Frame()
        {
            Engine.Frame(1 / 60f);
            if (Scenes.Screen() != shown) { Console.WriteLine($"{Time.time:0.00}s  {shown = Scenes.Screen()}"); }
        }
        Frame();
        // Stops at the end of input or once the game has called Application.Quit.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ');
            if (words[0] == "wait")
            {
                // For example, "wait 3" runs 180 frames, or fewer if the game quits during them.
                for (int i = 0; i < float.Parse(words[1]) * 60 && !Application.hasQuit; i++) { Frame(); }
            }
            else if (words.Length > 1) { Input.axes[words[0]] = float.Parse(words[1]); }
            else if (words[0] == "PlayAgain")
            {
                // Outside the game scene PlayAgain is missing, so ?. gives null and the check
                // fails instead of throwing.
                if (GameObject.Find("PlayAgain")?.activeSelf == true) { Scenes.Find<GameController>("GameController").RestartScene(); }
            }
            else
            {
                var menu = GameObject.Find("MainMenu")?.GetComponent<MainMenuManager>();
                // Any other word becomes a call to the public method "OnClick" plus that word. A
                // name with no such method, or any word outside the menu scene, does nothing but
                // cost a frame.
                if (menu != null) { typeof(MainMenuManager).GetMethod("OnClick" + words[0])?.Invoke(menu, null); }
            }
            // Every command is followed by one frame, so its effect is printed straight away.
            Frame();
        }
    }
}
