using UnityEngine;

/// <summary>
/// Referee of the single-player duel: gives the signal after a random wait, lets the enemy strike
/// after its reaction time, judges the player's press or clash, and saves the records.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum GameState { BEFORE_ROUND, IN_ROUND, AFTER_ROUND }

    [HideInInspector]
    public GameState state;
    [HideInInspector]
    public bool inputAccepted;
    [HideInInspector]
    public bool isClashing;
    /// <summary>
    /// Seconds since the signal.
    /// </summary>
    [HideInInspector]
    public float currentTimer;

    [Header("Settings")]
    public float minWaitTime = 2f;
    public float maxWaitTime = 5f;
    public float minEnemyReaction = 0.3f;
    public float maxEnemyReaction = 0.6f;
    public float clashWindow = 0.3f;
    public float clashTime = 3f;
    public int minEnemyTaps = 10;
    public int maxEnemyTaps = 20;

    private PlayerController player;
    private EnemyController enemy;
    private SaveStorage saveStorage;
    private float waitTime;
    private float enemyReactionTime;
    private int enemyTaps;
    // Seconds into the wait, then into the clash.
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        player = FindFirstObjectByType<PlayerController>();
        enemy = FindFirstObjectByType<EnemyController>();
        saveStorage = FindFirstObjectByType<SaveStorage>();
        saveStorage.LoadPlayer();
        state = GameState.BEFORE_ROUND;
        inputAccepted = true;
        waitTime = Random.Range(minWaitTime, maxWaitTime);
        enemyReactionTime = Random.Range(minEnemyReaction, maxEnemyReaction);
    }

    // Update is called once per frame
    void Update()
    {
        if (isClashing)
        {
            timer += Time.deltaTime;
            if (timer >= clashTime)
            {
                EndClash();
            }
        }
        else if (inputAccepted && state == GameState.BEFORE_ROUND)
        {
            timer += Time.deltaTime;
            if (timer >= waitTime)
            {
                state = GameState.IN_ROUND;
                currentTimer = 0f;
            }
        }
        else if (inputAccepted)
        {
            currentTimer += Time.deltaTime;
            // The enemy strikes first; a W press within the clash window answers it with a clash.
            if (state == GameState.IN_ROUND && currentTimer >= enemyReactionTime)
            {
                state = GameState.AFTER_ROUND;
                ShowEnemy(enemy.enemyWin);
            }
            else if (state == GameState.AFTER_ROUND && currentTimer >= enemyReactionTime + clashWindow)
            {
                PlayerLoses();
            }
        }
    }

    public void EndGame(bool won, bool clash)
    {
        if (clash)
        {
            isClashing = true;
            timer = 0f;
            enemyTaps = Random.Range(minEnemyTaps, maxEnemyTaps + 1);
        }
        else if (won)
        {
            PlayerWins();
        }
        else
        {
            PlayerLoses();
        }
    }

    void EndClash()
    {
        isClashing = false;
        GameStats.bestClash = Mathf.Max(GameStats.bestClash, player.clashCounter);
        if (player.clashCounter > enemyTaps)
        {
            player.playerClash.SetActive(false);
            player.playerWin.SetActive(true);
            PlayerWins();
        }
        else
        {
            PlayerLoses();
        }
    }

    void PlayerWins()
    {
        inputAccepted = false;
        state = GameState.AFTER_ROUND;
        GameStats.wins += 1;
        ShowEnemy(enemy.enemyDeath);
        Invoke("SaveRecords", 0f);
    }

    void PlayerLoses()
    {
        inputAccepted = false;
        state = GameState.AFTER_ROUND;
        GameStats.losses += 1;
        player.Unalive();
        ShowEnemy(enemy.enemyWin);
        Invoke("SaveRecords", 0f);
    }

    // Saved a frame later, so a best reaction that PlayerController records after EndGame is kept.
    void SaveRecords()
    {
        saveStorage.SavePlayer();
    }

    void ShowEnemy(GameObject pose)
    {
        enemy.enemyIdle.SetActive(false);
        enemy.enemyClash.SetActive(false);
        enemy.enemyWin.SetActive(false);
        enemy.enemyDeath.SetActive(false);
        pose.SetActive(true);
    }
}
