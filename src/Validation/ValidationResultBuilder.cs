namespace FuzzyEngine.Validation
{
    /// <summary>
    /// Gathers the messages of a validation.
    /// </summary>
    public class ValidationResultBuilder
    {
    }
}
