namespace FuzzyEngine.Validation
{
    /// <summary>
    /// An object that adds its own checks when it is validated.
    /// </summary>
    public interface IValidatable
    {
        void Validate(ValidationResultBuilder lResultBuilder);
    }
}
