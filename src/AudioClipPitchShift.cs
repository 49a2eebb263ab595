/*
 * Returns one audio clip whose pitch climbs by a fixed step each time the clip property is read in
 * quick succession, and falls back to the base pitch after a pause. Each read compares Time.time
 * with the previous read, so reading the property counts as a play and changes state.
 */
using System;
using FuzzyEngine.Validation;
using UnityEngine;

namespace FuzzyEngine.Audio
{
    [CreateAssetMenu(fileName = "AudioClipBasic", menuName = "FuzzyEngine/Audio/Audio Clip Pitch Shift")]
    public class AudioClipPitchShift : AudioClipBase
    {
        public override Clip clip
        {
            get
            {
                float lNow = Time.time;
                float lDelta = lNow - m_LastPlayTime;
                m_LastPlayTime = lNow;

                if (lDelta > m_Timeout)
                {
                    // timed out, reset back to base.
                    m_PitchOffset = 0;   
                }
                else
                {
                    m_PitchOffset += m_PitchShift;
                    if (Mathf.Abs(m_PitchOffset) > Mathf.Abs(m_PitchShiftRange))
                    {
                        // Caps the offset at the range, on the side the step points to: step 0.05
                        // with range 1 gives offsets 0.05, 0.10 and so on up to 1.0, then stays at
                        // 1.0.
                        m_PitchOffset = Mathf.Sign(m_PitchShift) * Mathf.Abs(m_PitchShiftRange);
                    }
                }
                
                return new Clip(m_Clip, m_Volume, m_BasePitch + m_PitchOffset);
            }
        }
        
        [NotNull] [SerializeField] private AudioClip m_Clip;
        
        [GteFloat(0), LteFloat(1)]
        [SerializeField] private float m_Volume = 1;
        
        [GteFloat(-3), LteFloat(3)] 
        [SerializeField] private float m_BasePitch = 1;
        [SerializeField] private float m_PitchShift = 0.05f;
        [GteFloat(0), LteFloat(6)] 
        [SerializeField] [Range(0, 6)] private float m_PitchShiftRange = 1;

        [GtFloat(0)]
        [SerializeField] private float m_Timeout = 1;

        // 1 hr ago so trigger the first play
        [NonSerialized] private float m_LastPlayTime = -3600;
        [NonSerialized] private float m_PitchOffset = 0;
    }
}
