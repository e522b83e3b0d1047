/*
 * Inspector-editable settings for one named audio clip, with its AudioSource assigned at runtime.
 */
using UnityEngine;

[System.Serializable]
public class Sounds
{
    public string name;

    public AudioClip clip;

    [Range(0.1f, 3f)]
    public float pitch;
    [Range(0f, 1f)]
    public float volume;

    public bool loop;

    [HideInInspector]
    public AudioSource source;
}
