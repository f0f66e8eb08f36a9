using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so that the tests run one at a time over the stand-in's static state.
public class PongTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test has a fresh log.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public PongTests()
    {
        Console.SetOut(output);
        Input.axes.Clear();
        Application.hasQuit = false;
        Scenes.Register();
    }

    /// <summary>
    /// Feeds the commands, one per line, as standard input. Returns everything printed so far,
    /// including sounds and script prints.
    /// </summary>
    string Start(string commands)
    {
        Console.SetIn(new StringReader(commands));
        Program.Main();
        return output.ToString();
    }

    /// <summary>
    /// Sets the difficulty first, then loads build index 1, the Game scene, skipping the menu.
    /// </summary>
    static void Game(Difficulty difficulty)
    {
        StaticDifficulty.Difficulty = difficulty;
        SceneManager.LoadScene(1);
    }

    static void Run(float seconds)
    {
        // Runs seconds times 60 frames; for example, 0.5 gives 30.
        for (int i = 0; i < seconds * 60; i++) { Engine.Frame(1 / 60f); }
    }

    static Rigidbody2D Ball => Scenes.Find<Rigidbody2D>("Ball");

    static float Y(string name) => GameObject.Find(name).transform.position.y;

    static void Shoot(float x, float y, float vx, float vy)
    {
        // Places the ball and sets its velocity directly, overriding whatever the serve gave it.
        Ball.transform.position = new Vector3(x, y);
        Ball.velocity = new Vector2(vx, vy);
    }

    static float Speed => MathF.Sqrt(Ball.velocity.x * Ball.velocity.x + Ball.velocity.y * Ball.velocity.y);

    [Fact]
    public void MenuChoiceSetsDifficulty()
    {
        // Newlines become spaces so that one pattern can check the order of menu states across the
        // printed lines.
        Assert.Matches("menu: Easy.*menu: Disabled.*menu: Medium.*menu: Hard.*menu: Easy", Start("TwoPlayer\nMedium\nHard\nEasy\n").Replace("\n", " "));
    }

    [Fact]
    public void StartGameCarriesDifficulty()
    {
        Assert.Contains("Set Difficulty is Medium", Start("Medium\nStartGame\n"));
    }

    [Fact]
    public void CloseGameQuits()
    {
        // CloseGame quits, so the main loop ends and StartGame is never read.
        Assert.DoesNotContain("Set Difficulty", Start("CloseGame\nwait 5\nStartGame\n"));
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void OpeningGreetsThenServes()
    {
        Game(Difficulty.Disabled);
        Input.axes["LeftBumperVert"] = 1;
        Run(0.5f);
        Assert.Equal("0 - 0  SCORE 5 TO WIN", Scenes.Screen());
        Run(1);
        Assert.Equal("0 - 0  GOOD LUCK", Scenes.Screen());
        // At 0.5 + 1 + 1.45 = 2.95 s no message shows, the ball is still and the held axis has not
        // moved the bumper. After 0.2 s more the ball is moving at 15 and the bumper has moved.
        Run(1.45f);
        Assert.Equal("0 - 0", Scenes.Screen());
        Assert.Equal(0, Y("LeftBumper"));
        Assert.Equal(0, Speed);
        Run(0.2f);
        Assert.Equal(15, Math.Abs(Ball.velocity.x));
        Assert.True(Y("LeftBumper") > 0);
    }

    [Fact]
    public void PlayerBumpersFollowInputWithinRangeAndRestBetweenRounds()
    {
        Game(Difficulty.Disabled);
        Run(3.2f);
        Shoot(0, 0, 0, 0);
        Input.axes["LeftBumperVert"] = 1;
        Input.axes["RightBumperVert"] = -1;
        Run(0.5f);
        // Half a second of full input brings each player bumper to the ±3.65 limit and no further.
        Assert.Equal(3.65f, Y("LeftBumper"));
        Assert.Equal(-3.65f, Y("RightBumper"));
        Scenes.Find<GameController>("GameController").EndRound(true);
        Run(0.5f);
        Assert.Equal(0, Y("LeftBumper"));
        Assert.Equal(0, Y("RightBumper"));
    }

    [Theory]
    [InlineData(Difficulty.Easy, 4)]
    [InlineData(Difficulty.Medium, 3)]
    [InlineData(Difficulty.Hard, 2)]
    public void AIBumperFollowsBallAtItsSpeed(Difficulty difficulty, float divisor)
    {
        Game(difficulty);
        Run(3.2f);
        Shoot(0, 3, 0, 0);
        Run(1 / 60f);
        // For Easy, 3 * 20 / 4 / 60 = 0.25 after one frame. The left bumper, with no input, stays
        // at 0.
        Assert.Equal(3 * 20 / divisor / 60, Y("RightBumper"), 4);
        Assert.Equal(0, Y("LeftBumper"));
    }

    [Fact]
    public void AIBumperNeedsBall()
    {
        Game(Difficulty.Easy);
        GameObject.Find("Ball").name = "Gone";
        // Renaming the ball makes the lookup fail. Send invokes with DoNotWrapExceptions, so Run
        // sees the script's own Exception.
        Assert.Equal("AI Bumper can't find ball.", Assert.Throws<Exception>(() => Run(0.1f)).Message);
    }

    [Fact]
    public void BallBouncesOffBumpersByWhereItHitsAndOffWalls()
    {
        Game(Difficulty.Disabled);
        Run(3.2f);
        // The ball meets the left bumper 0.5 above its centre. It leaves up and to the right, with
        // speed rising to 15.5 and then to 16 after the second hit.
        Shoot(-7, 0.5f, -15, 0);
        Run(0.2f);
        Assert.True(Ball.velocity.x > 0 && Ball.velocity.y > 0);
        Assert.Equal(15.5f, Speed, 3);
        Assert.Contains("sound PaddleHit", output.ToString());
        Shoot(7, -0.5f, 15, 0);
        Run(0.2f);
        Assert.True(Ball.velocity.x < 0 && Ball.velocity.y < 0);
        Assert.Equal(16, Speed, 3);
        Shoot(0, 4, 0, 15);
        Run(0.2f);
        Assert.True(Ball.velocity.y < 0);
        Assert.Contains("sound WallHit", output.ToString());
    }

    [Fact]
    public void ScoringResetsAndStartsNextRound()
    {
        Game(Difficulty.Disabled);
        Run(3.2f);
        Shoot(9, 0, 15, 0);
        Run(0.1f);
        // A ball sent into the right wall scores for player 1. The ball stops at the centre, then
        // is served again 1 s later.
        Assert.Equal("1 - 0  PLAYER 1 SCORES", Scenes.Screen());
        Assert.Equal(0, Speed);
        Assert.Equal(0, Ball.transform.position.x);
        Run(1);
        Assert.Equal("1 - 0", Scenes.Screen());
        Assert.Equal(15, Speed);
    }

    [Fact]
    public void FiveGoalsWinWithNoNewRound()
    {
        Game(Difficulty.Disabled);
        Run(3.2f);
        for (int i = 0; i < 5; i++)
        {
            // Each goal into the left wall scores for player 2. Five goals of 1.2 s each reach the
            // target of 5.
            Shoot(-9, 0, -15, 0);
            Run(1.2f);
        }
        Assert.Equal("0 - 5  PLAYER 2 WINS!  [PLAY AGAIN]", Scenes.Screen());
        Assert.Equal(0, Speed);
    }

    [Fact]
    public void PlayAgainRestartsWithSameDifficulty()
    {
        // The log shows the win, the restart at the same difficulty and a fresh 0 - 0 opening.
        Assert.Matches("0 - 5  PLAYER 2 WINS!  \\[PLAY AGAIN\\] Set Difficulty is Disabled \\S+  0 - 0  SCORE 5 TO WIN",
            Start("TwoPlayer\nStartGame\nwait 3\nLeftBumperVert 1\nwait 25\nPlayAgain\nwait 1\n").Replace("\n", " "));
    }
}
