/*
 * Runs a character along movementDirection each frame, with a speed that ramps from startSpeed
 * toward topSpeed, and lets a UI button trigger an impulse jump. While the character is not
 * jumping and sits at or below characterHeight above the ground from Globals.SampleHeight, it is
 * snapped to that height. The playback speed of the run animation follows the movement speed.
 */
using UnityEngine;


public class JERunningManController : MonoBehaviour
{
    public GameObject runningMan;

    public AnimationClip runClip;
    AnimationState runState;

    public AnimationClip[] jumpClip;

    public Rigidbody body;
    bool jumped = false;

    public Vector3 movementDirection = new Vector3(1.0f, 0.0f, 0.0f);
    public float startSpeed = 1.0f;

    public ButtonClicked buttonJump;

    private float speed;
    public float speedIncrease = 0.01f;
    public float characterHeight = 1.5f;
    public float topSpeed = 0.5f;
    public float jumpForce = 100.0f;
    public float jumpAgainTimeout = 0.5f;
    float lastJumpTime = 0.0f;

    public float animationSpeed = 2.0f;

    void Start()
    {

        speed = startSpeed;

        GetComponent<Animation>().CrossFade(runClip.name, 0.0f);
        runState = GetComponent<Animation>()[runClip.name];
    }

    void Update()
    {
        bool tapped = false;

        // A click made during a jump is left set, so it fires on the first frame after landing.
        if (buttonJump.isClicked && (!jumped))
        {
            tapped = true;
            lastJumpTime = 0.0f;
            buttonJump.isClicked = false;
        }

        lastJumpTime += Time.deltaTime;

        if (jumped == false && tapped)
        {
            jumped = true;
            body.AddForce(new Vector3(0.0f, jumpForce, 0.0f), ForceMode.Impulse);
        }

        // At or below the height the snap puts the character at (characterHeight above the sampled
        // ground) counts as falling, which also serves as landing after a jump.
        bool fall = Globals.SampleHeight(runningMan.transform.position) + characterHeight >= runningMan.transform.position.y;

        if (fall)
        {
            // The timeout keeps jumped set right after takeoff, while the body is still near the
            // ground, so the height snap does not cancel the jump.
            if (lastJumpTime > jumpAgainTimeout)
                jumped = false;
        }

        if (!jumped && fall)
        {
            Vector3 p = runningMan.transform.position;
            p.y = characterHeight + Globals.SampleHeight(runningMan.transform.position);
            runningMan.transform.position = p;
        }

        // Position advances by speed per frame, not scaled by deltaTime, while the speed ramp is
        // per second.
        runningMan.transform.position += movementDirection * speed;
        speed += speedIncrease * Time.deltaTime;
        if (speed > topSpeed)
        {
            speed = topSpeed;
        }

        // For example, speed 0.5 with animationSpeed 2 plays the run clip at 0.25.
        runState.speed = speed / animationSpeed;
    }
}
