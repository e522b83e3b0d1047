using UnityEngine;

/// <summary>
/// What both duels' referees share: the random wait before the signal, the timer since the signal,
/// and the clash countdown. Each referee judges what happens after the signal and at the clash's end.
/// </summary>
public abstract class DuelManager : MonoBehaviour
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

    protected SaveStorage saveStorage;
    private float waitTime;
    // Seconds into the wait, then into the clash.
    private float timer;

    // Start is called before the first frame update
    protected virtual void Start()
    {
        saveStorage = FindFirstObjectByType<SaveStorage>();
        saveStorage.LoadPlayer();
        state = GameState.BEFORE_ROUND;
        inputAccepted = true;
        waitTime = Random.Range(minWaitTime, maxWaitTime);
    }

    // Update is called once per frame
    protected void Update()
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
            AfterSignal();
        }
    }

    protected void StartClash()
    {
        isClashing = true;
        timer = 0f;
    }

    /// <summary>
    /// Judges a frame after the signal while input is still accepted.
    /// </summary>
    protected abstract void AfterSignal();

    protected abstract void EndClash();
}
