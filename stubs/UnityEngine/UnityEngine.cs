// A plain stand-in for the Unity engine, which cannot run here: only the members that
// FuzzyEngine calls. It plays no sound and runs no frames.
using System;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only a null reference converts to false here, while Unity also gives false for a
        /// destroyed object.
        /// </summary>
        public static implicit operator bool(Object lObject)
        {
            return !ReferenceEquals(lObject, null);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class MonoBehaviour : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Object
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; }
        public float pitch { get; set; }
        public bool isPlaying { get; private set; }

        private bool m_Paused;

        public void Play()
        {
            isPlaying = true;
        }

        /// <summary>
        /// The delay is ignored and playing starts at once, while Unity starts after lDelay
        /// seconds.
        /// </summary>
        public void PlayDelayed(float lDelay)
        {
            Play();
        }

        public void Pause()
        {
            m_Paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = isPlaying || m_Paused;
        }

        public void Stop()
        {
            isPlaying = m_Paused = false;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Settable here, so tests can move time, while Unity's Time.time is read-only.
        /// </summary>
        public static float time { get; set; }
    }

    public static class Mathf
    {
        public static float Abs(float lValue)
        {
            return Math.Abs(lValue);
        }

        public static float Sign(float lValue)
        {
            return lValue >= 0 ? 1 : -1;
        }

        public static float Clamp(float lValue, float lMin, float lMax)
        {
            return Math.Clamp(lValue, lMin, lMax);
        }
    }

    public static class Random
    {
        public static int Range(int lMin, int lMax)
        {
            return System.Random.Shared.Next(lMin, lMax);
        }
    }

    public static class Debug
    {
        public static void LogError(object lMessage)
        {
            Console.Error.WriteLine(lMessage);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float lMin, float lMax)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
