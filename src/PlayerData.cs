/*
 * A serializable snapshot of the saved stats and settings, filled from a SaveStorage's fields and
 * written or read as JSON by SaveSystem.
 */
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
[System.Serializable]
public class PlayerData
{
    public int wins_s;
    public int losses_s;
    public float bestReaction_s;
    public float bestClash_s;
    public bool postProcessing_s;
    public bool audio_s;
    public bool fullscreen_s;
    /// <summary>
    /// Copies each _a field into the _s field of the same name; saveStorage must not be null.
    /// </summary>
    public PlayerData(SaveStorage saveStorage)
    {
        wins_s = saveStorage.wins_a;
        losses_s = saveStorage.losses_a;
        bestReaction_s = saveStorage.bestReaction_a;
        bestClash_s = saveStorage.bestClash_a;
        postProcessing_s = saveStorage.postProcessing_a;
        audio_s = saveStorage.audio_a;
        fullscreen_s = saveStorage.fullscreen_a;
    }
}
