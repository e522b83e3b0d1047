/*
 * Plays two-player rounds with fixed timings, W for player one and P for player two. The tests
 * cover a first strike left unanswered, a press before the signal, and a clash settled by taps.
 * NewRound empties the scene each time, and the settings are set before the first frame reads
 * them.
 */
using UnityEngine;
using Xunit;

public class VersusDuelTests : SceneTest
{
    GameObject[] player1, player2;
    GameManager2 manager;

    // The two-player scene with fixed settings: signal at 1 s, a 0.3 s clash window, a 1 s clash.
    void NewRound()
    {
        Engine.Clear();
        GameObject[][] sides = Scenes.Versus();
        (player1, player2) = (sides[0], sides[1]);
        manager = Object.FindFirstObjectByType<GameManager2>();
        (manager.minWaitTime, manager.maxWaitTime, manager.clashWindow, manager.clashTime) = (1f, 1f, 0.3f, 1f);
        Frames(0.1f);
    }

    void UntilSignal()
    {
        NewRound();
        FramesUntilSignal(manager);
    }

    [Fact]
    public void PlayerTwoFirstWithNoAnswerWins()
    {
        UntilSignal();
        Frames(0.2f);
        // P at 0.2 s is a first strike. The referee records the strike time and waits the 0.3 s
        // window, so player one can still answer and is still idle.
        Press(KeyCode.P);
        Assert.True(manager.inputAccepted && player1[Idle].activeSelf);

        // At 0.55 s the window that began at 0.2 s has passed, and the struck player one loses.
        Frames(0.35f);
        Assert.False(manager.inputAccepted);
        Assert.True(player2[Win].activeSelf && player1[Death].activeSelf && !player1[Idle].activeSelf);
        Assert.Equal(Object.FindFirstObjectByType<PlayerController2>().playerClickTime, GameStats.bestReaction);
    }

    [Fact]
    public void EarlyPressLosesAtOnce()
    {
        NewRound();
        // W before the signal ends the round at once, against player one.
        Press(KeyCode.W);
        Assert.False(manager.inputAccepted);
        Assert.True(player1[Death].activeSelf && player2[Win].activeSelf && !player2[Idle].activeSelf);

        Frames(1f);
        // With input no longer accepted, a later P changes no pose and records no reaction.
        Press(KeyCode.P);
        Assert.True(player1[Death].activeSelf && player2[Win].activeSelf);
        Assert.Equal(-1f, Object.FindFirstObjectByType<PlayerController2>().playerClickTime);
    }

    [Theory]
    [InlineData(3, 5, false)]
    [InlineData(4, 4, true)]
    public void ClashGoesToMoreTapsAndATieToTheFirstStrike(int taps1, int taps2, bool player1Wins)
    {
        UntilSignal();
        // P comes one frame after W, well inside the window, so it starts a clash; player one
        // struck first.
        Press(KeyCode.W);
        Press(KeyCode.P);
        Assert.True(manager.isClashing && player1[Clash].activeSelf && player2[Clash].activeSelf);
        // Both keys can land in the same frame. With (3, 5) player two has more taps and wins;
        // with (4, 4) the tie goes to player one, who struck first.
        for (int i = 0; i < 5; i++)
        {
            if (i < taps1)
            {
                Engine.Press(KeyCode.W);
            }
            if (i < taps2)
            {
                Engine.Press(KeyCode.P);
            }
            Engine.RunFrame(0.01f);
        }
        Frames(1f);

        (GameObject[] winner, GameObject[] loser) = player1Wins ? (player1, player2) : (player2, player1);
        Assert.True(winner[Win].activeSelf && !winner[Clash].activeSelf && loser[Death].activeSelf && !loser[Clash].activeSelf);
        Assert.Equal(System.Math.Max(taps1, taps2), GameStats.bestClash);
    }
}
