/*
 * Defines a fixed set of period templates, each pairing a NamedPeriod value with a display name
 * and a description from the shared string resources. ListStatPeriodTemplates gathers them into
 * one cached array, and AsDescription searches that array to map a NamedPeriod back to its
 * template.
 */
namespace Lorvitor.ParameterLibrary.Periods
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using System.Linq;

    public static class NamedPeriodTemplates
    {
        /// <summary>
        /// Cache for ListStatPeriodTemplates, null until the first call, after which that same
        /// array is returned on every later call.
        /// </summary>
        private static NamedPeriodTemplate[] templates;
        public static readonly NamedPeriodTemplate Sleep = new NamedPeriodTemplate(NamedPeriods.Sleep, Strings.CategorySleep, Strings.SleepPeriodDescription);
        public static readonly NamedPeriodTemplate SleepOnsetToWake = new NamedPeriodTemplate(NamedPeriods.SleepOnsetToWake, Strings.SleepOnsetToWakePeriod, Strings.SleepOnsetToWakePeriodDescription);
        public static readonly NamedPeriodTemplate SleepOnsetToEnd = new NamedPeriodTemplate(NamedPeriods.SleepOnsetToEnd, Strings.SleepOnsetToEndPeriod, Strings.SleepOnsetToEndPeriodDescription);
        public static readonly NamedPeriodTemplate Analysis = new NamedPeriodTemplate(NamedPeriods.Analysis, Strings.Analysis, Strings.AnalysisPeriodDescription);
        public static readonly NamedPeriodTemplate PrePap = new NamedPeriodTemplate(NamedPeriods.PrePap, Strings.PrePapPeriod, Strings.PrePapPeriodDescription);
        public static readonly NamedPeriodTemplate Pap = new NamedPeriodTemplate(NamedPeriods.Pap, Strings.PAP, Strings.PapPeriodDescription);
        public static readonly NamedPeriodTemplate OptimalPap = new NamedPeriodTemplate(NamedPeriods.OptimalPap, Strings.OptimalPeriod, Strings.OptimalPeriodDescription);
        /// <summary>
        /// The five nap templates differ only in the index passed to NamedPeriods.Nap, 1 through 5,
        /// and in their matching strings.
        /// </summary>
        public static readonly NamedPeriodTemplate Nap1 = new NamedPeriodTemplate(NamedPeriods.Nap(1), Strings.Nap1Period, Strings.Nap1PeriodDescription);
        public static readonly NamedPeriodTemplate Nap2 = new NamedPeriodTemplate(NamedPeriods.Nap(2), Strings.Nap2Period, Strings.Nap2PeriodDescription);
        public static readonly NamedPeriodTemplate Nap3 = new NamedPeriodTemplate(NamedPeriods.Nap(3), Strings.Nap3Period, Strings.Nap3PeriodDescription);
        public static readonly NamedPeriodTemplate Nap4 = new NamedPeriodTemplate(NamedPeriods.Nap(4), Strings.Nap4Period, Strings.Nap4PeriodDescription);
        public static readonly NamedPeriodTemplate Nap5 = new NamedPeriodTemplate(NamedPeriods.Nap(5), Strings.Nap5Period, Strings.Nap5PeriodDescription);

        /// <summary>
        /// Linear search comparing each template's Period with ==, returning the first match in
        /// list order, or the default value when none matches, which callers must handle.
        /// </summary>
        public static NamedPeriodTemplate AsDescription(this NamedPeriod named) =>
            ListStatPeriodTemplates().FirstOrDefault(x => x.Period == named);

        /// <summary>
        /// This order is the order callers see and the order AsDescription searches; Analysis comes
        /// first here, unlike in the field declarations.
        /// </summary>
        public static NamedPeriodTemplate[] ListStatPeriodTemplates() =>
            templates ?? (templates = new NamedPeriodTemplate[] { Analysis, Sleep, SleepOnsetToWake, SleepOnsetToEnd, PrePap, Pap, OptimalPap, Nap1, Nap2, Nap3, Nap4, Nap5 });
    }
}
