/*
 * Plays the clip registered for a SoundType, either once at the saved sound volume or looping at
 * the saved music volume. It does so through AudioSource components it adds to its own object and
 * reuses. Volumes and sensitivity live only in PlayerPrefs, so the getters read them on every call
 * and the value is the same whichever scene's controller reads it. Instance finds the scene's
 * controller on first use and caches it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FPSWeapons
{
    /// <summary>
    /// Plays the clip set for each SoundType and keeps the volumes and sensitivity in PlayerPrefs.
    /// </summary>
    public class SoundController : MonoBehaviour
    {
        private static SoundController _instance;
        public static SoundController Instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = FindObjectOfType<SoundController>();
                }
                return _instance;
            }
        }

        public enum SoundType
        {
            Click,
            MainMenu
        }

        [System.Serializable]
        public class Sound
        {
            public SoundType type;
            public AudioClip clip;
        }

        public List<Sound> sounds;

        /// <summary>
        /// Sources added by PlaySound and PlayMusic, one per clip and loop mode, reused on replay.
        /// </summary>
        List<AudioSource> playing = new List<AudioSource>();

        /// <summary>
        /// Both volumes default to 1 until a value has been saved.
        /// </summary>
        public float soundVolume { get { return PlayerPrefs.GetFloat("SoundVolume", 1); } }
        public float musicVolume { get { return PlayerPrefs.GetFloat("MusicVolume", 1); } }

        public float getSensitivity()
        {
            return PlayerPrefs.GetFloat("Sensitivity", 1);
        }

        public void SetSoundVolume(float volume)
        {
            PlayerPrefs.SetFloat("SoundVolume", volume);
        }

        /// <summary>
        /// Also applies to the music already looping.
        /// </summary>
        public void SetMusicVolume(float volume)
        {
            PlayerPrefs.SetFloat("MusicVolume", volume);
            foreach (AudioSource source in playing)
            {
                // Looping sources are the ones PlayMusic started, so one-shot sounds keep their
                // volume. The null test skips sources already destroyed.
                if (source && source.loop)
                {
                    source.volume = volume;
                }
            }
        }

        public void SetSensitivity(float sensitivity)
        {
            PlayerPrefs.SetFloat("Sensitivity", sensitivity);
        }

        public void PlaySound(SoundType type)
        {
            Play(type, soundVolume, false);
        }

        public void PlayMusic(SoundType type)
        {
            Play(type, musicVolume, true);
        }

        void Play(SoundType type, float volume, bool loop)
        {
            Sound sound = sounds.Find(s => s.type == type);
            // A type that is missing from sounds, or has no clip, is skipped with a warning
            // instead of throwing.
            if (sound == null || !sound.clip)
            {
                Debug.LogWarning("No clip set for " + type);
                return;
            }
            // A source is reused only when both its clip and its loop mode match. The same clip
            // played as music and as a sound therefore gets two sources, and replaying restarts
            // the source from the start.
            AudioSource source = playing.Find(s => s && s.clip == sound.clip && s.loop == loop);
            if (!source)
            {
                source = gameObject.AddComponent<AudioSource>();
                playing.Add(source);
            }
            source.clip = sound.clip;
            source.volume = volume;
            source.loop = loop;
            source.Play();
        }

        /// <summary>
        /// Stops and removes every source, e.g. the music still playing from the last scene.
        /// </summary>
        public void ClearSoundList()
        {
            foreach (AudioSource source in playing)
            {
                if (source)
                {
                    source.Stop();
                    // Destroy removes only the AudioSource component. The list is cleared after
                    // the loop, because the loop can't change the list it iterates.
                    Destroy(source);
                }
            }
            playing.Clear();
        }
    }
}
