/*
 * Holds static lookup tables for the tool views: recording periods paired with display titles, and
 * three index types each mapped to a display name and to an expression that combines event types.
 * The tables are built by field initializers when the class is first used, and the class has no
 * other logic.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Periods;
using Lorvitor.SignalProcessing;
using System.Collections.Generic;
using static Lorvitor.ComponentModel.FullTypes;

namespace BraneRix.SignalSheets.ToolViews
{
    internal static class ParameterViewUtilities
    {
        /// <summary>
        /// Entries keep the order written here: whole recording, analysis, the three open-ended
        /// periods, then naps 1 through 5, each built by passing its number to NamedPeriods.Nap.
        /// </summary>
        public static List<NamedPeriodWithTitle> NamedPeriodsWithTitle = new List<NamedPeriodWithTitle>
        {
            new NamedPeriodWithTitle { NamedPeriod = NamedPeriods.Signals, Title = Strings.WholeRecording },
            new NamedPeriodWithTitle { NamedPeriod = NamedPeriods.Analysis, Title = Strings.Analysis },
            new NamedPeriodWithTitle { NamedPeriod = NamedPeriods.PrePapOpenEnded, Title = Strings.PrePapPeriod },
            new NamedPeriodWithTitle { NamedPeriod = NamedPeriods.PapOpenEnded, Title = Strings.PAP },
            new NamedPeriodWithTitle { NamedPeriod = NamedPeriods.OptimalPapOpenEnded, Title = Strings.OptimalPeriod },
            new NamedPeriodWithTitle { NamedPeriod = NamedPeriods.Nap(1), Title = Strings.Nap1Period},
            new NamedPeriodWithTitle { NamedPeriod = NamedPeriods.Nap(2), Title = Strings.Nap2Period},
            new NamedPeriodWithTitle { NamedPeriod = NamedPeriods.Nap(3), Title = Strings.Nap3Period},
            new NamedPeriodWithTitle { NamedPeriod = NamedPeriods.Nap(4), Title = Strings.Nap4Period},
            new NamedPeriodWithTitle { NamedPeriod = NamedPeriods.Nap(5), Title = Strings.Nap5Period},
        };

        /// <summary>
        /// Only AHI, RDI and CAI have entries, so using the indexer with any other IndexType throws
        /// KeyNotFoundException.
        /// </summary>
        public static Dictionary<IndexType, string> IndexType2Name = new Dictionary<IndexType, string>
        {
            {IndexType.AHI, Strings.AHI },
            {IndexType.RDI, Strings.RDI },
            {IndexType.CAI, Strings.CAI }
        };

        /// <summary>
        /// Each key's event types are joined with the | operator. RDI holds every AHI type plus
        /// RERA.Default and RERA.Suspected, and CAI holds only Apnea.Central. The keys match those
        /// of IndexType2Name.
        /// </summary>
        public static Dictionary<IndexType, Expression> IndexType2ExpressionDictionary = new Dictionary<IndexType, Expression>
        {
            {IndexType.AHI, Apnea.Default|Apnea.Obstructive|Apnea.Central|Apnea.Mixed| Hypopnea.Default|Hypopnea.Obstructive|Hypopnea.Central},
            {IndexType.RDI, RERA.Default|RERA.Suspected|
                Apnea.Default|Apnea.Obstructive|Apnea.Central|Apnea.Mixed|
                Hypopnea.Default|Hypopnea.Obstructive|Hypopnea.Central},
            { IndexType.CAI, Apnea.Central}
        };
    }

}
