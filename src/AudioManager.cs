using UnityEngine;

/// <summary>
/// Plays the scene's named clips. Each entry gets an AudioSource of its own on Awake, set from the
/// entry's clip, pitch, volume and loop.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public Sounds[] sounds;

    void Awake()
    {
        foreach (Sounds s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.pitch = s.pitch;
            s.source.volume = s.volume;
            s.source.loop = s.loop;
        }
    }

    public void Play(string name)
    {
        Sounds s = System.Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogError("Sound " + name + " not found");
            return;
        }
        s.source.Play();
    }
}
