/*
 * Bundles an audio clip with the volume and pitch to play it at, as a read-only value filled in
 * once by the constructor.
 */
using FuzzyEngine.Validation;
using UnityEngine;

namespace FuzzyEngine.Audio
{
    public struct Clip
    {
        /// <summary>
        /// A default Clip has no audio, a volume of 0 and a pitch of 0.
        /// </summary>
        public Clip(AudioClip lClip, float lVolume, float lPitch)
        {
            m_Clip = lClip;
            m_Volume = lVolume;
            m_Pitch = lPitch;
        }
        
        public AudioClip audioClip { get { return m_Clip; } }
        public float volume { get { return m_Volume; } }
        public float pitch { get { return m_Pitch; } }
        
        [NotNull]
        [SerializeField]
        private AudioClip m_Clip;
        
        [GteFloat(0), LteFloat(1)]
        [SerializeField]
        private float m_Volume;
        
        [GteFloat(-3), LteFloat(3)]
        [SerializeField]
        private float m_Pitch;
    }
}
