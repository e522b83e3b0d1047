/*
 * Runs the single-player side of a reaction duel. It swaps between idle, clash, win and death
 * sprite objects, reads the W key each frame and reports the result to the GameManager. Update
 * first checks gameManager.isClashing and then gameManager.state, so the GameManager's state
 * decides what a press means. It also switches the EnemyController's sprite objects directly and
 * updates GameStats.bestReaction after a timed press. Unalive is public and plays the death throw
 * and sound; nothing in this class calls it.
 */
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set by the first W press handled outside a clash. Nothing in this class clears it, so each
    /// instance acts on at most one such press.
    /// </summary>
    private bool hasPressed = false;
    
    [HideInInspector]
    public float playerClickTime = -1f;
    [HideInInspector]
    public int clashCounter;
    private GameManager gameManager;

    private EnemyController enemyController;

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
        gameManager = GameObject.FindFirstObjectByType<GameManager>();
        clashCounter = 0;
        // The enemy lookup runs 0.01 s after Start instead of now, so enemyController is null
        // until then.
        Invoke("RegisterEnemy", 0.01f);
        // Only the idle object starts active; the four pose objects are switched as a set so that
        // one pose shows.
        playerIdle.SetActive(true);
        playerClash.SetActive(false);
        playerWin.SetActive(false);
        playerDeath.SetActive(false);
    }

    void RegisterEnemy()
    {
        enemyController = GameObject.FindFirstObjectByType<EnemyController>();
    }
    public void Unalive()
    {
        playerIdle.SetActive(false);
        playerClash.SetActive(false);
        playerWin.SetActive(false);
        playerDeath.SetActive(true);
        Rigidbody2D rb = playerDeath.GetComponent<Rigidbody2D>();
        // A Rigidbody2D is added only when the death object has none, so later calls reuse it.
        if (!rb)
        {
            rb = playerDeath.AddComponent<Rigidbody2D>();
        }
        // Each component is drawn on its own. For example, X in 2..5 and Y in 4..8 might give the
        // impulse (3.1, 6.4).
        Vector2 force = new Vector2(Random.Range(minDeathForceX, maxDeathForceX), Random.Range(minDeathForceY, maxDeathForceY));
        rb.AddForce(force, ForceMode2D.Impulse);
        // The torque is drawn from the Y force range; it has no range of its own.
        rb.AddTorque(Random.Range(minDeathForceY, maxDeathForceY), ForceMode2D.Impulse);
        string[] sounds = {"playerDeath1", "playerDeath2"};
        // The int overload of Random.Range excludes its upper bound, so (0, sounds.Length) picks
        // any one of the clip names.
        FindFirstObjectByType<AudioManager>().Play(sounds[Random.Range(0, sounds.Length)]);
    }
    // Update is called once per frame
    void Update()
    {
        // During a clash every W press counts, with no hasPressed latch and no inputAccepted
        // check.
        if (gameManager.isClashing)
        {
            if (Input.GetKeyDown(KeyCode.W))
            {
                clashCounter += 1;
            }
        }
        else
        {
            if (!gameManager.inputAccepted) { return; }
            if (hasPressed) { return; }
            if (Input.GetKeyDown(KeyCode.W))
            {
                hasPressed = true;

                // A press before the round starts gives EndGame false and shows the enemy's win
                // sprite.
                if (gameManager.state == GameManager.GameState.BEFORE_ROUND)
                {
                    gameManager.EndGame(false, false);
                    playerIdle.SetActive(false);
                    playerWin.SetActive(false);
                    enemyController.enemyIdle.SetActive(false);
                    enemyController.enemyClash.SetActive(false);
                    enemyController.enemyDeath.SetActive(false);
                    enemyController.enemyWin.SetActive(true);
                }
                else if (gameManager.state == GameManager.GameState.IN_ROUND)
                {
                    playerClickTime = gameManager.currentTimer;
                    gameManager.EndGame(true, false);
                    playerIdle.SetActive(false);
                    playerClash.SetActive(false);
                    playerWin.SetActive(true);
                    playerDeath.SetActive(false);
                    // A best of 0 or less means no record yet (LoadPlayer's default is -1), so the
                    // first time is stored as it is. After that only a lower time replaces it:
                    // with a best of 0.42, a click at 0.31 stores 0.31, while a click at 0.50
                    // keeps 0.42.
                    if (GameStats.bestReaction <= 0f)
                    {
                        GameStats.bestReaction = playerClickTime;
                    }
                    else if (playerClickTime < GameStats.bestReaction)
                    {
                        GameStats.bestReaction = playerClickTime;
                    }
                }
                else if (gameManager.state == GameManager.GameState.AFTER_ROUND && gameManager.inputAccepted)
                {
                    print("Clash");
                    playerClickTime = gameManager.currentTimer;
                    // Only this branch passes true as the second argument, and both sides switch
                    // to their clash sprites.
                    gameManager.EndGame(true, true);
                    playerIdle.SetActive(false);
                    playerClash.SetActive(true);
                    enemyController.enemyIdle.SetActive(false);
                    enemyController.enemyWin.SetActive(false);
                    enemyController.enemyClash.SetActive(true);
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
