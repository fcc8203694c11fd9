/*
 * Holds either a hypoxic burden value or an error message, created only through Valid or Invalid.
 * Valid leaves ErrorMessage empty and Invalid leaves Value null, so IsValid depends only on Value
 * being non-null.
 */
#nullable enable

namespace Lorvitor.DynamicParameters.HypoxicBurden
{
    public class HypoxicBurdenResult
    {
        private readonly string? _value;
        private readonly double? _doubleValue;

        private HypoxicBurdenResult(double? value, string? errorMessage)
        {
            _doubleValue = value;
            _value = errorMessage;
        }
        
        public string? ErrorMessage => _value;
        public double? Value => _doubleValue;
        public bool IsValid => Value != null;

        public static HypoxicBurdenResult Valid(double value)
        {
            return new HypoxicBurdenResult(value, string.Empty);
        }

        public static HypoxicBurdenResult Invalid(string? errorMessage)
        {
            return new HypoxicBurdenResult(null, errorMessage);
        }
    }
}
