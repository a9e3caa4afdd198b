/*
 * Holds the sound list and plays clips by name from anywhere through a static instance that
 * survives scene loads. Awake keeps only the first manager, and gives each Sound its own
 * AudioSource on this object, copying clip, volume, pitch and loop. Play finds a Sound by name and
 * starts its source.
 */
using UnityEngine.Audio;
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public Sound[] sounds;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else
        {
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so returning here keeps a duplicate
            // from adding AudioSources before it goes.
            return;
        }

        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void Play(string name)
    {
        // Takes the first Sound whose name matches exactly, so a later entry with the same name is
        // never played.
        Sound s = Array.Find(sounds, sound => sound.name == name);

        if (s == null)
        {
            Debug.LogWarning("Sound: " + name + " not found!");
            return;
        }
        s.source.Play();
    }
}
