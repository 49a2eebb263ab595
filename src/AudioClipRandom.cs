/*
 * Picks one of several nested clip assets at random on each read and returns that asset's clip,
 * logging an error and returning a clip with no audio when the list is empty or the pick is null.
 */
using FuzzyEngine.Validation;
using UnityEngine;

namespace FuzzyEngine.Audio
{
    [CreateAssetMenu(fileName = "AudioClipRandom", menuName = "FuzzyEngine/Audio/Audio Clip Random")]
    public class AudioClipRandom : AudioClipBase
    {
        public override Clip clip
        {
            get
            {
                if (m_Clips == null || m_Clips.Length == 0)
                {
                    Debug.LogError("AudioClipRandom: Tried to retrieve audio clip but clip list was empty.");
                    return new Clip(null, 1,1);    
                }
                
                // The int overload excludes the maximum, so the index runs from 0 to Length - 1.
                int lIndex = Random.Range(0, m_Clips.Length);
                AudioClipBase lClip = m_Clips[lIndex];

                if (!lClip)
                {
                    Debug.LogError("AudioClipRandom: Tried to retrieve audio clip but found null clip.");
                    return new Clip(null, 1,1);
                }

                return lClip.clip;
            }
        }

        [NotNull(Field = true, Elements = true)]
        [MinSize(1)]
        [Validate]
        [SerializeField] AudioClipBase[] m_Clips;
    }
}
