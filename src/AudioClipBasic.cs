/*
 * Supplies one audio clip with a fixed volume and pitch, both set in the inspector and kept within
 * 0..1 and -3..3, as a new Clip value on each read.
 */
using FuzzyEngine.Validation;
using UnityEngine;

namespace FuzzyEngine.Audio
{
    [CreateAssetMenu(fileName = "AudioClipBasic", menuName = "FuzzyEngine/Audio/Audio Clip Basic")]
    public class AudioClipBasic : AudioClipBase
    {
        public override Clip clip
        {
            get { return new Clip(m_Clip, m_Volume, m_Pitch); }
        }
        
        [NotNull] [SerializeField] private AudioClip m_Clip;
        
        [GteFloat(0), LteFloat(1)]
        [SerializeField] [Range(0, 1)] private float m_Volume = 1;
        [GteFloat(-3), LteFloat(3)] 
        [SerializeField] [Range(-3, 3)] private float m_Pitch = 1;
    }
}
