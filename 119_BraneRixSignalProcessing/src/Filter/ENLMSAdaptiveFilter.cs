using System;

namespace BraneRix.SignalProcessing.Filter
{
    public class ENLMSAdaptiveFilter : LMSAdaptiveFilter
    {
        private readonly double _stepSizeModifier;

        public ENLMSAdaptiveFilter(int filterSize, double stepSize, double stepSizeModifier, double forgettingFactor) : base(filterSize, stepSize, forgettingFactor)
        {
            // A positive _stepSizeModifier keeps the denominator above zero when the error is zero.
            if (stepSizeModifier <= 0)
            {
                throw new ArgumentException();
            }

            this._stepSizeModifier = stepSizeModifier;
        }

        protected override double GetNormalizationValue(double errorValue)
        {
            // Shrinks as the error grows: with _stepSizeModifier = 1, error 0 gives 1 and error 1 gives 0.5.
            return 1.0 / (_stepSizeModifier + Math.Pow(errorValue, 2));
        }
    }
}
