/*
 * Handles player two in the two-player duel with the P key, mirroring PlayerController1 with the
 * roles swapped. It reads the round state from GameManager2 and switches PlayerController1's
 * sprite objects when its own press ends the round. Presses during a clash add to clashCounter;
 * otherwise only the first accepted press is acted on. For a false start and for a timed win, the
 * values passed to EndGame are the reverse of player one's, while the clash call is the same.
 */
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class PlayerController2 : MonoBehaviour
{
    /// <summary>
    /// Set by the first P press handled outside a clash and never cleared in this class, so later
    /// presses return early.
    /// </summary>
    private bool hasPressed = false;
    [HideInInspector]
    public float playerClickTime = -1f;
    [HideInInspector]
    public int clashCounter;
    private GameManager2 gameManager2;
    private PlayerController1 playerController1;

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

    void Start()
    {
        gameManager2 = GameObject.FindFirstObjectByType<GameManager2>();
        // This is null if no PlayerController1 exists when Start runs. Update uses it to switch
        // player one's sprites when P ends the round.
        playerController1 = FindFirstObjectByType<PlayerController1>();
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
        // Creates the Rigidbody2D on first use so the death object can be thrown.
        if (!rb)
        {
            rb = playerDeath.AddComponent<Rigidbody2D>();
        }
        Vector2 force = new Vector2(Random.Range(minDeathForceX, maxDeathForceX), Random.Range(minDeathForceY, maxDeathForceY));
        rb.AddForce(force, ForceMode2D.Impulse);
        // The torque uses the Y force range.
        rb.AddTorque(Random.Range(minDeathForceY, maxDeathForceY), ForceMode2D.Impulse);
        string[] sounds = {"playerDeath1", "playerDeath2"};
        // The int Random.Range picks a valid index.
        FindFirstObjectByType<AudioManager>().Play(sounds[Random.Range(0, sounds.Length)]);
    }
    // Update is called once per frame
    void Update()
    {
        if (gameManager2.isClashing)
        {
            // Player two listens for P, while PlayerController1 listens for W.
            if (Input.GetKeyDown(KeyCode.P))
            {
                clashCounter += 1;
            }
        }
        else
        {
            if (!gameManager2.inputAccepted) { return; }
            if (hasPressed) { return; }
            if (Input.GetKeyDown(KeyCode.P))
            {
                hasPressed = true;

                // A false start by player two passes true, the value player one passes for its own
                // timed win, and shows player one's win sprite.
                if (gameManager2.state == GameManager2.GameState.BEFORE_ROUND)
                {
                    gameManager2.EndGame(true, false);
                    playerIdle.SetActive(false);
                    playerWin.SetActive(false);
                    playerClash.SetActive(false);
                    playerController1.playerIdle.SetActive(false);
                    playerController1.playerClash.SetActive(false);
                    playerController1.playerDeath.SetActive(false);
                    playerController1.playerWin.SetActive(true);
                }
                else if (gameManager2.state == GameManager2.GameState.IN_ROUND)
                {
                    playerClickTime = gameManager2.currentTimer;
                    // False here, the reverse of player one's timed-win call, because player two
                    // wins.
                    gameManager2.EndGame(false, false);
                    playerIdle.SetActive(false);
                    playerWin.SetActive(true);
                    // GameStats.bestReaction is one record shared with player one's presses. A
                    // value of 0 or below means no record yet; with a best of 0.40, a click at
                    // 0.35 stores 0.35.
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
                    // The same clash call as player one, and both sides switch to their clash
                    // sprites.
                    gameManager2.EndGame(true, true);
                    playerIdle.SetActive(false);
                    playerClash.SetActive(true);
                    playerController1.playerIdle.SetActive(false);
                    playerController1.playerWin.SetActive(false);
                    playerController1.playerClash.SetActive(true);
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
