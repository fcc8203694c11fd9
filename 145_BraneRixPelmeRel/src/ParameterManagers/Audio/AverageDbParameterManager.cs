/*
 * Supplies the audio parameter for average snoring loudness. It reads the application parameter
 * "SnoringAverageDb" and translates it with the current interpreter. The result is empty when the
 * parameter is missing or its value is NaN. Otherwise the value is shown as a whole number,
 * truncated toward zero.
 */
using BraneRix.PelmeRel.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.PelmeRel.ParameterManagers.Audio
{
    public class AverageDbParameterManager : ParameterManagerBase
    {
        public override string Identifier => "AverageDbParameter";

        public override string Label => Lorvitor.CommonStrings.Strings.AverageDB;

        protected override string ToolTip => Lorvitor.CommonStrings.Strings.AverageDBExplained;

        protected override ParameterCategory Category => ParameterCategory.Audio;

        protected override string CalculateValue(SleepPlotInfo info)
        {
            IParameter snoringAverageDb = info.Workspace.Application.Parameters.Get("SnoringAverageDb");
            if (snoringAverageDb == null)
            {
                return string.Empty;
            }
            
            // A null translation becomes NaN, so null and NaN share the empty-string path.
            double value = (double?) ApplicationParameterTranslator.GetValue(snoringAverageDb, info.Interpreter) ?? double.NaN;
            
            // The int cast truncates, so 42.9 shows as "42" and -0.5 shows as "0".
            return !double.IsNaN(value) ? ((int) value).ToString() : string.Empty;
        }
    }
}
