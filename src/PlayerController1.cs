/*
 * Handles player one in the two-player duel. The W key drives it, GameManager2 holds the shared
 * round state, and PlayerController2 is the opponent whose sprite objects it switches. During a
 * clash it counts presses; otherwise it acts once on the first accepted press, according to
 * gameManager2.state. Across both player classes, EndGame's first argument is true in each branch
 * that shows player one winning and false where player two is shown winning.
 */
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class PlayerController1 : MonoBehaviour
{
    [HideInInspector]
    public float playerClickTime = -1f;
    [HideInInspector]
    public int clashCounter;
    /// <summary>
    /// Set by the first W press handled outside a clash and never cleared in this class.
    /// </summary>
    private bool hasPressed = false;
    private GameManager2 gameManager2;
    private PlayerController2 playerController2;

    [Header("References")]
    public GameObject playerIdle;
    public GameObject playerClash;
    public GameObject playerWin;
    public GameObject playerDeath;
    [Header("Settings")]
    public float minDeathForceX;
    public float maxDeathForceX;
    public float minDeathForceY;
    public float maxDeathForceY;

    // Start is called before the first frame update
    void Start()
    {
        gameManager2 = GameObject.FindFirstObjectByType<GameManager2>();
        // This is null if no PlayerController2 is in the scene when Start runs.
        playerController2 = FindFirstObjectByType<PlayerController2>();
        clashCounter = 0;
        playerIdle.SetActive(true);
        playerClash.SetActive(false);
        playerWin.SetActive(false);
        playerDeath.SetActive(false);
    }

    public void Unalive()
    {
        playerIdle.SetActive(false);
        playerClash.SetActive(false);
        playerWin.SetActive(false);
        playerDeath.SetActive(true);
        Rigidbody2D rb = playerDeath.GetComponent<Rigidbody2D>();
        // A Rigidbody2D is added on the first call when the death object lacks one.
        if (!rb)
        {
            rb = playerDeath.AddComponent<Rigidbody2D>();
        }
        Vector2 force = new Vector2(Random.Range(minDeathForceX, maxDeathForceX), Random.Range(minDeathForceY, maxDeathForceY));
        rb.AddForce(force, ForceMode2D.Impulse);
        // The torque reuses the Y force range.
        rb.AddTorque(Random.Range(minDeathForceY, maxDeathForceY), ForceMode2D.Impulse);
        string[] sounds = {"playerDeath1", "playerDeath2"};
        // The int Random.Range excludes its upper bound, giving a valid index.
        FindFirstObjectByType<AudioManager>().Play(sounds[Random.Range(0, sounds.Length)]);
    }
// Update is called once per frame
    void Update()
    {
        // While clashing, each W press adds one to clashCounter; the latch and inputAccepted are
        // ignored.
        if (gameManager2.isClashing)
        {
            if (Input.GetKeyDown(KeyCode.W))
            {
                clashCounter += 1;
            }
        }
        else
        {
            if (!gameManager2.inputAccepted) { return; }
            if (hasPressed) { return; }
            if (Input.GetKeyDown(KeyCode.W))
            {
                hasPressed = true;

                // A press before the round is a false start, so player two's win sprite is shown.
                if (gameManager2.state == GameManager2.GameState.BEFORE_ROUND)
                {
                    gameManager2.EndGame(false, false);
                    playerIdle.SetActive(false);
                    playerWin.SetActive(false);
                    playerController2.playerIdle.SetActive(false);
                    playerController2.playerClash.SetActive(false);
                    playerController2.playerDeath.SetActive(false);
                    playerController2.playerWin.SetActive(true);
                }
                else if (gameManager2.state == GameManager2.GameState.IN_ROUND)
                {
                    playerClickTime = gameManager2.currentTimer;
                    // True here, matching the player-one win sprite set below.
                    gameManager2.EndGame(true, false);
                    playerIdle.SetActive(false);
                    playerWin.SetActive(true);
                    // A value of 0 or below means no best time yet. Otherwise only a smaller click
                    // time replaces it: a click at 0.30 against a best of 0.25 leaves 0.25.
                    if (GameStats.bestReaction <= 0f)
                    {
                        GameStats.bestReaction = playerClickTime;
                    }
                    else if (playerClickTime < GameStats.bestReaction)
                    {
                        GameStats.bestReaction = playerClickTime;
                    }
                }
                else if (gameManager2.state == GameManager2.GameState.AFTER_ROUND && gameManager2.inputAccepted)
                {
                    print("Clash");
                    playerClickTime = gameManager2.currentTimer;
                    // The clash branch passes true for both arguments and puts both players in
                    // their clash sprites.
                    gameManager2.EndGame(true, true);
                    playerIdle.SetActive(false);
                    playerClash.SetActive(true);
                    playerController2.playerIdle.SetActive(false);
                    playerController2.playerWin.SetActive(false);
                    playerController2.playerClash.SetActive(true);
                    if (GameStats.bestReaction <= 0f)
                    {
                        GameStats.bestReaction = playerClickTime;
                    }
                    else if (playerClickTime < GameStats.bestReaction)
                    {
                        GameStats.bestReaction = playerClickTime;
                    }
                }
            }
        }
    }
}
