using FuzzyEngine.Validation;

namespace FuzzyEngine.Audio
{
    /// <summary>
    /// Assets that hand out a Clip. Subclasses may compute a fresh Clip on each read.
    /// </summary>
    public abstract class AudioClipBase : ScriptableObjectResettable, IValidatable
    {
        /// <summary>
        /// The actual audio clip with things like volume etc applied to them.
        /// </summary>
        public abstract Clip clip { get; }

        public virtual void Validate(ValidationResultBuilder lResultBuilder) {}
    }
}
