using UnityEngine;

/// <summary>
/// Referee of the single-player duel: gives the signal after a random wait, lets the enemy strike
/// after its reaction time, judges the player's press or clash, and saves the records.
/// </summary>
public class GameManager : DuelManager
{
    [Header("Enemy")]
    public float minEnemyReaction = 0.3f;
    public float maxEnemyReaction = 0.6f;
    public int minEnemyTaps = 10;
    public int maxEnemyTaps = 20;

    private PlayerController player;
    private EnemyController enemy;
    private float enemyReactionTime;
    private int enemyTaps;

    protected override void Start()
    {
        player = FindFirstObjectByType<PlayerController>();
        enemy = FindFirstObjectByType<EnemyController>();
        base.Start();
        enemyReactionTime = Random.Range(minEnemyReaction, maxEnemyReaction);
    }

    // The enemy strikes first; a W press within the clash window answers it with a clash.
    protected override void AfterSignal()
    {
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

    public void EndGame(bool won, bool clash)
    {
        if (clash)
        {
            StartClash();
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

    protected override void EndClash()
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
