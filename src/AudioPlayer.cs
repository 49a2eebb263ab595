/*
 * Plays clip assets through an assigned AudioSource, mixing its own volume and pitch with those of
 * the clip. Each Play or PlayDelayed call reads the asset's clip property afresh, so random or
 * pitch-shifting assets advance once per play. It keeps that clip's volume and pitch so later
 * changes to the player's own volume or pitch can be combined with them without reading the asset
 * again.
 */
using FuzzyEngine.Validation;
using UnityEngine;

namespace FuzzyEngine.Audio
{
    public class AudioPlayer : MonoBehaviour
    {
        /// <summary>
        /// These hold the last clip's volume and pitch for the setters below to recombine; they
        /// stay 1 until a clip is set.
        /// </summary>
        private float m_ClipVolume = 1;
        private float m_ClipPitch = 1;

        [SerializeField, Range(0, 1f)] private float m_Volume = 1;
        [SerializeField, Range(-3, 3f)] private float m_Pitch = 1;

        public float volume
        {
            get { return m_Volume; }
            set 
            {
                m_Volume = value;
                if (!m_AudioSource) return;
                m_AudioSource.volume = m_Volume * m_ClipVolume;
            }
        }

        public float pitch
        {
            get { return m_Pitch; }
            set
            {
                m_Pitch = value;
                if (!m_AudioSource) return;
                // The player's pitch acts as an offset from 1, so a player pitch of 1.2 with a
                // clip pitch of 0.9 gives 1.1, clamped to -3..3.
                m_AudioSource.pitch = Mathf.Clamp(m_Pitch - 1 + m_ClipPitch, -3, 3);
            }
        }

        void Awake()
        {
            if (m_PlayOnAwake)
            {
                Play();
            }
        }

        void SetClip()
        {
            if (!m_AudioSource) return;

            if (!m_AudioClip)
            {
                Debug.LogError("AudioSource2D: Could not play as no audio clip is set.");
                return;
            }

            Clip lClip = m_AudioClip.clip;            
            
            m_AudioSource.clip = lClip.audioClip;
            m_AudioSource.volume = m_Volume * lClip.volume;
            m_AudioSource.pitch = Mathf.Clamp(m_Pitch - 1 + lClip.pitch,-3, 3);

            m_ClipVolume = lClip.volume;
            m_ClipPitch = lClip.pitch;
        }

        public void Play()
        {
            if (!m_AudioSource) return;
            SetClip();
            // SetClip may leave the source empty, such as when a random asset returns a clip with
            // no audio.
            if (!m_AudioSource.clip) return;
            m_AudioSource.Play();
        }

        public void PlayDelayed(float lDelay)
        {
            if (!m_AudioSource) return;
            SetClip();
            if (!m_AudioSource.clip) return;
            m_AudioSource.PlayDelayed(lDelay);
        }

        public void Pause()
        {
            if (!m_AudioSource) return;
            m_AudioSource.Pause();
        }
        
        public void UnPause()
        {
            if (!m_AudioSource) return;
            m_AudioSource.UnPause();
        }

        public void Stop()
        {
            if (!m_AudioSource) return;
            m_AudioSource.Stop();
        }

        [SerializeField] private AudioSource m_AudioSource;
        [SerializeField] private AudioClipBase m_AudioClip;
        [SerializeField] private bool m_PlayOnAwake;
    }
}
