/*
 * Plays whole single-player rounds with fixed timings, in 10 ms frames, with W presses fed through
 * Engine.Press. Each test checks poses, GameStats and the save file. NewRound empties the scene,
 * but GameStats and the save folder carry over between rounds of one test. That is how wins count
 * 1, 2, 3, and how the best reaction and best clash are kept across rounds.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SingleDuelTests : SceneTest
{
    GameObject[] player, enemy;
    GameManager manager;

    // The single-player scene with fixed settings: signal at 1 s, the enemy strikes 0.5 s later,
    // a 0.3 s clash window, a 1 s clash in which the enemy taps 3 times.
    void NewRound()
    {
        Engine.Clear();
        GameObject[][] sides = Scenes.Single();
        (player, enemy) = (sides[0], sides[1]);
        // The settings are set before any frame runs, because the managers' Start draws the wait
        // and the enemy reaction from them in the first frame.
        manager = Object.FindFirstObjectByType<GameManager>();
        (manager.minWaitTime, manager.maxWaitTime, manager.minEnemyReaction, manager.maxEnemyReaction) = (1f, 1f, 0.5f, 0.5f);
        (manager.clashWindow, manager.clashTime, manager.minEnemyTaps, manager.maxEnemyTaps) = (0.3f, 1f, 3, 3);
        Frames(0.1f);
    }

    void UntilSignal()
    {
        NewRound();
        FramesUntilSignal(manager);
    }

    float WinAfter(float seconds)
    {
        UntilSignal();
        Frames(seconds);
        // Press runs the frame in which W lands. After 0.2 s of frames plus that frame, the
        // reaction is expected between 0.2 and 0.22 s.
        Press(KeyCode.W);
        Assert.False(manager.inputAccepted);
        Assert.True(player[Win].activeSelf && enemy[Death].activeSelf && !enemy[Idle].activeSelf);
        // SaveRecords is queued with a zero delay after this frame's invokes have run, so it runs
        // only in the next frame. The file read below depends on that frame.
        Engine.RunFrame(0.01f);
        return Object.FindFirstObjectByType<PlayerController>().playerClickTime;
    }

    void AssertLost(int losses)
    {
        Assert.False(manager.inputAccepted || manager.isClashing);
        Assert.Equal(losses, GameStats.losses);
        Assert.True(player[Death].activeSelf && !player[Idle].activeSelf && !player[Clash].activeSelf);
        Assert.True(enemy[Win].activeSelf && !enemy[Idle].activeSelf && !enemy[Clash].activeSelf);
    }

    [Fact]
    public void PressAfterSignalWinsAndKeepsTheFastestReaction()
    {
        float first = WinAfter(0.2f);
        Assert.Equal((1, first), (GameStats.wins, GameStats.bestReaction));
        Assert.InRange(first, 0.2f, 0.22f);
        Assert.Equal(first, JsonUtility.FromJson<PlayerData>(File.ReadAllText(Path.Combine(saveFolder, "save.sv"))).bestReaction_s);

        // At about 0.3 s this round is slower, so the best reaction stays the first one; the 0.1 s
        // round then replaces it.
        WinAfter(0.3f);
        Assert.Equal((2, first), (GameStats.wins, GameStats.bestReaction));

        float fastest = WinAfter(0.1f);
        Assert.Equal((3, fastest), (GameStats.wins, GameStats.bestReaction));
    }

    [Fact]
    public void PressBeforeSignalLoses()
    {
        NewRound();
        // The press comes before the 1 s signal, so it loses at once.
        Press(KeyCode.W);

        AssertLost(1);
        // The death pose's body has mass 1, so its velocity equals the impulse. It must fall
        // within the death-force ranges Scenes.Fighter set: x 2–5, y 3–6, with a torque of 3–6.
        Rigidbody2D body = player[Death].GetComponent<Rigidbody2D>();
        Assert.InRange(body.velocity.x, 2f, 5f);
        Assert.InRange(body.velocity.y, 3f, 6f);
        Assert.InRange(body.angularVelocity, 3f, 6f);
        Assert.Single(Object.FindFirstObjectByType<AudioManager>().sounds, s => s.source.isPlaying);
    }

    [Fact]
    public void NoPressLosesOnceTheEnemyStrikesAndTheWindowPasses()
    {
        UntilSignal();
        Frames(0.5f);
        // The enemy strikes 0.5 s after the signal and shows its win pose. Input stays open for
        // the 0.3 s clash window.
        Assert.True(manager.inputAccepted && enemy[Win].activeSelf && player[Idle].activeSelf);

        // 0.85 s is past 0.5 + 0.3, so the player loses.
        Frames(0.35f);
        AssertLost(1);
    }

    void ClashWith(int taps)
    {
        UntilSignal();
        // A press at about 0.55 s falls inside the 0.5 to 0.8 s window, so it answers the strike
        // with a clash.
        Frames(0.55f);
        Press(KeyCode.W);
        Assert.True(manager.isClashing && player[Clash].activeSelf && enemy[Clash].activeSelf);
        for (int i = 0; i < taps; i++)
        {
            Press(KeyCode.W);
        }
        // One second covers the 1 s clash. The enemy's taps come from Range(3, 4), which is always
        // 3, so 4 taps win and 2 lose.
        Frames(1f);
    }

    [Fact]
    public void ClashGoesToMoreTapsAndKeepsTheBestClash()
    {
        ClashWith(4);
        Assert.True(player[Win].activeSelf && !player[Clash].activeSelf && enemy[Death].activeSelf && !enemy[Clash].activeSelf);
        Assert.Equal((1, 4f), (GameStats.wins, GameStats.bestClash));

        ClashWith(2);
        // Losses are 1 here because the first round of this test was won.
        AssertLost(1);
        Assert.Equal(4f, GameStats.bestClash);
    }
}
