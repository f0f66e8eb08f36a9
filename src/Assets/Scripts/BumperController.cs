/*
 * Moves a paddle vertically each frame. A paddle on the positive-x side is driven by AI, chasing
 * the ball's y position, unless the mode is Disabled; otherwise movement comes from an input axis.
 * The role is fixed once in Start from the sign of the paddle's x position. Movement is multiplied
 * by inputDisabler, so the paddle stays still until GameController enables it through
 * DisableEnableInput. After each move the y position is clamped to ±yRange.
 */
using UnityEngine;

public class BumperController : MonoBehaviour
{
    private float speed = 20;
    private float yRange = 3.65f;
    private string inputAxis;
    /// <summary>
    /// 0 freezes movement and 1 allows it; it defaults to 0 until enabled.
    /// </summary>
    private int inputDisabler;

    private GameObject ball;
    private bool AIEnabled;

    void Start()
    {
        if(this.transform.position.x > 0) {
            if(StaticDifficulty.Difficulty == Difficulty.Disabled) {
                inputAxis = "RightBumperVert";
            } else {
                AIEnabled = true;
                ball = GameObject.Find("Ball");
                if(ball == null) {
                    throw new System.Exception("AI Bumper can't find ball.");
                }

                switch (StaticDifficulty.Difficulty)
                {
                    // From the base speed of 20, Easy gives 5, Medium about 6.67 and Hard 10.
                    case Difficulty.Easy:
                        speed /= 4;
                        break;

                    case Difficulty.Medium:
                        speed /= 3;
                        break;

                    case Difficulty.Hard:
                        speed /= 2;
                        break;

                    default:
                        break;
                }
            }
        } else if(this.transform.position.x < 0) {
            inputAxis = "LeftBumperVert";
        }
    }
    void Update()
    {
        Vector3 deltaPosition;
        if(AIEnabled) {
            var dy = ball.transform.position.y - this.transform.position.y;
            if(dy > 0) {
                // The gap used is capped at 4. With speed 5, a gap of 10 moves the paddle 20
                // units/s, while a gap of 0.1 moves it only 0.5 units/s, so it slows as it nears
                // the ball.
                deltaPosition = Vector3.up * Time.deltaTime * Mathf.Min(dy, 4) * speed * inputDisabler;
            } else if(dy < 0) {
                deltaPosition = -Vector3.up * Time.deltaTime * Mathf.Min(-dy, 4) * speed * inputDisabler;
            } else {
                deltaPosition = new Vector3(0, 0);
            }
        } else {
            deltaPosition = Vector3.up * Time.deltaTime * Input.GetAxis(inputAxis) * speed * inputDisabler;
        }
        this.transform.Translate(deltaPosition);
        // Clamping after Translate keeps the paddle within ±3.65 whatever the step size.
        this.transform.position = new Vector3(this.transform.position.x,
            Mathf.Clamp(this.transform.position.y, -yRange, yRange));
    }

    public void ResetPos()
    {
        this.transform.position = new Vector3(this.transform.position.x, 0);
    }

    public void DisableEnableInput(bool option)
    {
        if (!option) { inputDisabler = 0; }
        else { inputDisabler = 1; }
    }
}
