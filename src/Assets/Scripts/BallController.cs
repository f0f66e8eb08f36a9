/*
 * Moves the ball through its Rigidbody2D. It serves the ball left or right at random and bounces
 * it off each paddle at an angle set by where it struck. Each paddle hit raises the speed by
 * incrementSpeedBy, and ResetPos restores startingSpeed. Touching the left or right wall calls
 * GameController.EndRound, which resets positions before StartDirection serves again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallController : MonoBehaviour
{
    public Rigidbody2D rb;

    public float startingSpeed = 15;
    /// <summary>
    /// The current speed, which only ResetPos and Start set back to startingSpeed.
    /// </summary>
    float actualSpeed;
    public float incrementSpeedBy = 0.5f;

    public GameController gameController;
    public AudioSource wallHit;
    public AudioSource paddleHit;


    private void Start()
    {
        actualSpeed = startingSpeed;
    }
    private void Update() { }

    public void ResetPos()
    {
        rb.velocity = new Vector2(0, 0);
        actualSpeed = startingSpeed;
        this.transform.position = new Vector3(0, 0);
    }

    public void StartDirection()
    {
        float randDirection = Random.Range(0f, 1f);

        // A value of exactly 0.5 serves left.
        if (randDirection > 0.5f)
        {
            rb.velocity = Vector2.right * actualSpeed;
        }
        else if (randDirection <= 0.5f)
        {
            rb.velocity = -Vector2.right * actualSpeed;
        }
    }
    /// <summary>
    /// Gives the ball's vertical offset from the paddle centre as a fraction of paddle height, so
    /// it is about ±0.5 at the paddle edges: a ball 0.5 above the centre of a 2-unit paddle gives
    /// 0.25.
    /// </summary>
    private float hitFactor(Vector2 ballPos, Vector2 bumperPos, float bumperHeight)
    {
        return (ballPos.y - bumperPos.y) / bumperHeight;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.name == "LeftBumper")
        {
            paddleHit.Play();
            float hitFactor = this.hitFactor(this.transform.position, col.transform.position, col.collider.bounds.size.y);

            // For example, a hitFactor of 0.25 gives (1, 0.25) normalized ≈ (0.970, 0.243), so the
            // ball leaves to the right and slightly upward at the raised speed.
            Vector2 direction = new Vector2(1, hitFactor).normalized;
            actualSpeed += incrementSpeedBy;
            rb.velocity = direction * actualSpeed;
        }
        if (col.gameObject.name == "RightBumper")
        {
            paddleHit.Play();
            float hitFactor = this.hitFactor(this.transform.position, col.transform.position, col.collider.bounds.size.y);

            Vector2 direction = new Vector2(-1, hitFactor).normalized;
            actualSpeed += incrementSpeedBy;
            rb.velocity = direction * actualSpeed;
        }
        if (col.gameObject.name == "TopWall" || col.gameObject.name == "BottomWall")
        {
            wallHit.Play();
        }

        //Ball in goals zone
        if (col.gameObject.name == "LeftWall")
        {
            gameController.EndRound(false); //right win
        }
        if (col.gameObject.name == "RightWall")
        {
            gameController.EndRound(true); //left win
        }
    }
}
