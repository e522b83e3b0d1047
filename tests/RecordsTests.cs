/*
 * Checks that SaveStorage writes GameStats to the save file and reads it back, and what a load
 * does when the file is absent or not JSON. It also checks two engine behaviours: AudioManager
 * playing one clip by name, and an inactive object being neither found nor updated. Each test
 * starts from the empty scene and the private save folder that SceneTest sets up, so "save.sv"
 * lands in saveFolder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RecordsTests : SceneTest
{
    [Fact]
    public void SavedRecordsLoadBack()
    {
        SaveStorage storage = new GameObject("Save").AddComponent<SaveStorage>();
        (GameStats.wins, GameStats.losses, GameStats.bestReaction, GameStats.bestClash) = (4, 2, 0.25f, 17f);
        (GameStats.postProcessing, GameStats.audio, GameStats.fullscreen) = (false, true, false);
        storage.SavePlayer();
        (GameStats.wins, GameStats.losses, GameStats.bestReaction, GameStats.bestClash) = (0, 0, 0f, 0f);
        (GameStats.postProcessing, GameStats.audio, GameStats.fullscreen) = (true, false, true);

        storage.LoadPlayer();

        Assert.Equal((4, 2, 0.25f, 17f), (GameStats.wins, GameStats.losses, GameStats.bestReaction, GameStats.bestClash));
        Assert.Equal((false, true, false), (GameStats.postProcessing, GameStats.audio, GameStats.fullscreen));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("not json {")]
    public void MissingOrBrokenSaveLoadsDefaults(string saveText)
    {
        string save = Path.Combine(saveFolder, "save.sv");
        // With null no save file exists; otherwise the file holds text that is not valid JSON.
        // Both cases are expected to end in the same defaults.
        if (saveText != null)
        {
            File.WriteAllText(save, saveText);
        }
        (GameStats.wins, GameStats.bestReaction, GameStats.postProcessing) = (9, 0.3f, false);

        new GameObject("Save").AddComponent<SaveStorage>().LoadPlayer();

        // The defaults: no wins, losses or clash, a best reaction of -1 (0 or below means none
        // recorded), and all three settings on.
        Assert.Equal((0, 0, -1f, 0f), (GameStats.wins, GameStats.losses, GameStats.bestReaction, GameStats.bestClash));
        Assert.Equal((true, true, true), (GameStats.postProcessing, GameStats.audio, GameStats.fullscreen));
        // The load also writes the defaults back to the file, with the reaction under the key
        // bestReaction_s.
        Assert.Contains("\"bestReaction_s\":-1", File.ReadAllText(save));
    }

    [Fact]
    public void AudioManagerPlaysOnlyTheNamedSound()
    {
        Scenes.Single();
        // Awake runs in this first frame and gives each Sounds entry its AudioSource; before it,
        // every source is null.
        Engine.RunFrame(0.01f);
        AudioManager audio = Object.FindFirstObjectByType<AudioManager>();

        // An unknown name logs an error and plays nothing.
        audio.Play("missing");
        audio.Play("playerDeath2");

        Assert.Equal(new[] { false, true }, audio.sounds.Select(s => s.source.isPlaying));
        Assert.Equal("playerDeath2", audio.sounds[1].source.clip.name);
    }

    [Fact]
    public void DisabledObjectIsNeitherFoundNorUpdated()
    {
        Scenes.Single();
        GameManager manager = Object.FindFirstObjectByType<GameManager>();
        (manager.minWaitTime, manager.maxWaitTime) = (1f, 1f);
        // Added before the first frame, this behaviour starts in the same batch as the scene's
        // behaviours.
        ObjectBehaviour behaviour = manager.gameObject.AddComponent<ObjectBehaviour>();
        Engine.RunFrame(0.01f);

        behaviour.Disable();
        // Two seconds passes the fixed 1 s wait, yet the state must stay BEFORE_ROUND, because
        // RunFrame skips Update on inactive objects.
        Frames(2f);

        Assert.False(manager.gameObject.activeSelf);
        Assert.Null(Object.FindFirstObjectByType<GameManager>());
        Assert.Equal(GameManager.GameState.BEFORE_ROUND, manager.state);
    }
}
