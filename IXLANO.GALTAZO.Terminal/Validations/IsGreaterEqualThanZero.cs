namespace IXLANO.GALTAZO.Terminal.Validations
{
    /// <summary>
    /// Fails when the value is empty, not a number or less than 0; zero itself passes.
    /// </summary>
    public class IsGreaterEqualThanZero<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            return NumberRule.TryGetNumber(value, out double number) && number >= 0;
        }
    }
}
