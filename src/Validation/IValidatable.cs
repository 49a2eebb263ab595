/*
 * ValidationResultBuilder.Validate calls this after checking the object's field rules.
 */
namespace FuzzyEngine.Validation
{
    public interface IValidatable
    {
        void Validate(ValidationResultBuilder lResultBuilder);
    }
}
