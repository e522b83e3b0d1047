/*
 * Moves values between the static GameStats fields and the save file. SavePlayer copies GameStats
 * into these fields and passes the component to SaveSystem, and LoadPlayer copies a loaded
 * PlayerData back into GameStats.
 */
using UnityEngine;

public class SaveStorage : MonoBehaviour
{
    [HideInInspector]
    public int wins_a;
    [HideInInspector]
    public int losses_a;
    [HideInInspector]
    public float bestReaction_a;
    [HideInInspector]
    public float bestClash_a;
    [HideInInspector]
    public bool postProcessing_a;
    [HideInInspector]
    public bool audio_a;
    [HideInInspector]
    public bool fullscreen_a;
    public void SavePlayer()
    {
        wins_a = GameStats.wins;
        losses_a = GameStats.losses;
        bestReaction_a = GameStats.bestReaction;
        bestClash_a = GameStats.bestClash;
        audio_a = GameStats.audio;
        fullscreen_a = GameStats.fullscreen;
        postProcessing_a = GameStats.postProcessing;
        // The fields must be filled first, because SaveSystem builds its PlayerData from them.
        SaveSystem.SavePlayer(this);
    }

    public void LoadPlayer()
    {
        PlayerData data = SaveSystem.LoadPlayer();
        if (data != null)
        {
            GameStats.wins = data.wins_s;
            GameStats.losses = data.losses_s;
            GameStats.bestClash = data.bestClash_s;
            GameStats.bestReaction = data.bestReaction_s;
            GameStats.audio = data.audio_s;
            GameStats.fullscreen = data.fullscreen_s;
            GameStats.postProcessing = data.postProcessing_s;
        }
        else
        {
            // With no readable save, defaults are set and written out, so the next load finds a
            // file. A bestReaction of -1 is the no-record value that the controllers test with <=
            // 0.
            GameStats.wins = 0;
            GameStats.losses = 0;
            GameStats.bestReaction = -1;
            GameStats.bestClash = 0f;
            GameStats.postProcessing = true;
            GameStats.audio = true;
            GameStats.fullscreen = true;
            SavePlayer();
        }
    }
}
