using UnityEngine;

/// <summary>
/// Referee of the shared-keyboard duel: gives the signal after a random wait, judges an early press,
/// the first strike and a clash between the two players, and saves the records. EndGame's first
/// argument says whether player one won.
/// </summary>
public class GameManager2 : MonoBehaviour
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
    public float clashWindow = 0.3f;
    public float clashTime = 3f;

    private PlayerController1 player1;
    private PlayerController2 player2;
    private SaveStorage saveStorage;
    private float waitTime;
    private float strikeTime;
    private bool player1StruckFirst;
    // Seconds into the wait, then into the clash.
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        player1 = FindFirstObjectByType<PlayerController1>();
        player2 = FindFirstObjectByType<PlayerController2>();
        saveStorage = FindFirstObjectByType<SaveStorage>();
        saveStorage.LoadPlayer();
        state = GameState.BEFORE_ROUND;
        inputAccepted = true;
        waitTime = Random.Range(minWaitTime, maxWaitTime);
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
            // No answer within the clash window: the one struck loses.
            if (state == GameState.AFTER_ROUND && currentTimer >= strikeTime + clashWindow)
            {
                Finish(player1StruckFirst);
            }
        }
    }

    public void EndGame(bool player1Won, bool clash)
    {
        if (clash)
        {
            isClashing = true;
            timer = 0f;
        }
        else if (state == GameState.BEFORE_ROUND)
        {
            Finish(player1Won);
        }
        else
        {
            // The first strike: the other player may still answer within the clash window.
            state = GameState.AFTER_ROUND;
            strikeTime = currentTimer;
            player1StruckFirst = player1Won;
        }
    }

    void EndClash()
    {
        isClashing = false;
        GameStats.bestClash = Mathf.Max(GameStats.bestClash, Mathf.Max(player1.clashCounter, player2.clashCounter));
        // A tie goes to the one who struck first.
        bool player1Won = player1.clashCounter > player2.clashCounter
            || (player1.clashCounter == player2.clashCounter && player1StruckFirst);
        if (player1Won)
        {
            player1.playerClash.SetActive(false);
            player1.playerWin.SetActive(true);
        }
        else
        {
            player2.playerClash.SetActive(false);
            player2.playerWin.SetActive(true);
        }
        Finish(player1Won);
    }

    void Finish(bool player1Won)
    {
        inputAccepted = false;
        state = GameState.AFTER_ROUND;
        if (player1Won)
        {
            player2.Unalive();
        }
        else
        {
            player1.Unalive();
        }
        saveStorage.SavePlayer();
    }
}
