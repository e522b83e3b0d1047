using UnityEngine;

/// <summary>
/// Referee of the shared-keyboard duel: gives the signal after a random wait, judges an early press,
/// the first strike and a clash between the two players, and saves the records. EndGame's first
/// argument says whether player one won.
/// </summary>
public class GameManager2 : DuelManager
{
    private PlayerController1 player1;
    private PlayerController2 player2;
    private float strikeTime;
    private bool player1StruckFirst;

    protected override void Start()
    {
        player1 = FindFirstObjectByType<PlayerController1>();
        player2 = FindFirstObjectByType<PlayerController2>();
        base.Start();
    }

    // No answer within the clash window: the one struck loses.
    protected override void AfterSignal()
    {
        if (state == GameState.AFTER_ROUND && currentTimer >= strikeTime + clashWindow)
        {
            Finish(player1StruckFirst);
        }
    }

    public void EndGame(bool player1Won, bool clash)
    {
        if (clash)
        {
            StartClash();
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

    protected override void EndClash()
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
