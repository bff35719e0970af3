/*
 * Defines a generic rule that pairs a boolean Check on a value with a settable message string.
 */
namespace IXLANO.GALTAZO.Terminal.Validations
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }
        bool Check(T value);
    }
}
