// Plain stand-in for the Unity engine: AudioClip and AudioSource (only what the game calls).
using System;

namespace UnityEngine
{
    /// <summary>A sound asset; only its name matters here.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>Prints what it would play instead of playing it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            isPlaying = true;
            Console.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Playing {0} (volume {1})", clip.name, volume));
        }

        public void Stop()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Console.WriteLine("Stopped " + (clip != null ? clip.name : ""));
            }
        }
    }
}
