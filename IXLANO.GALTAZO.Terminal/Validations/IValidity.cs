/*
 * Exposes one read-write IsValid flag, with no logic deciding its value.
 */
namespace IXLANO.GALTAZO.Terminal.Validations
{
    public interface IValidity
    {
        bool IsValid { get; set; }
    }
}
