/*
 * Picks a fixed set of named parameters from a parameter collection, pairs each with a string
 * value, and writes PAP models as XML. GetPapParameters looks up each configured name and logs,
 * rather than fails, when one is absent. GetPapParameterValues turns each parameter into a value
 * string through the given function, producing the pairs that PapParameterModel holds. ToXml wraps
 * all models in one PAPData element, grouping them by PapType under an element named by Plural(),
 * and each model writes its own element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using log4net;
using Lorvitor.CommonStrings.PAP;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.Statistics.PAP.ParameterExport
{
    public static class PapParametersHelper
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PapParametersHelper));

        /// <summary>
        /// The order of this array sets the order of the list GetPapParameters returns.
        /// </summary>
        private static readonly string[] PapParameters =
        {
            PhysiologicalParameterNames.TotalSleepTime, PhysiologicalParameterNames.NumberOfAwakenings, PhysiologicalParameterNames.WAKEDurationInMinutes,
            PhysiologicalParameterNames.StageNREMDurationInMinutes, PhysiologicalParameterNames.StageREMDurationInMinutes,
            PhysiologicalParameterNames.WASOInMinutes, PhysiologicalParameterNames.RemLatencyInMinutes, PhysiologicalParameterNames.PercentageWAKEDurationInSleepPeriod,
            PhysiologicalParameterNames.PercentageStageNREMDurationInSleepPeriod, PhysiologicalParameterNames.PercentageStageNREM1DurationInSleepPeriod,
            PhysiologicalParameterNames.PercentageStageNREM2DurationInSleepPeriod, PhysiologicalParameterNames.PercentageStageNREM3DurationInSleepPeriod,
            PhysiologicalParameterNames.PercentageStageREMDurationInSleepPeriod, PhysiologicalParameterNames.TotalRecordingTime,
            PhysiologicalParameterNames.EcgQualityIndex, PhysiologicalParameterNames.Rp2RaRatio, PhysiologicalParameterNames.EcgSignalQualityRatio,
            PhysiologicalParameterNames.LfHfRatio, PhysiologicalParameterNames.AbsoluteHF, PhysiologicalParameterNames.AbsoluteLF, PhysiologicalParameterNames.NormalizedHF,
            PhysiologicalParameterNames.NormalizedLF, PhysiologicalParameterNames.IBI, PhysiologicalParameterNames.Cvi, PhysiologicalParameterNames.ECGQuality,
            PhysiologicalParameterNames.RespirationQuality, PhysiologicalParameterNames.BodyMovementQuality
        };

        public static List<IParameter> GetPapParameters(IParameters parameters)
        {
            var paramList = new List<IParameter>();
            foreach (var name in PapParameters)
            {
                var parameter = parameters.Get(name);
                // A missing name is only logged and skipped, so the result can hold fewer entries
                // than PapParameters, or none at all.
                if (parameter != null)
                {
                    paramList.Add(parameter);
                }
                else
                {
                    Log.Error($"Parameter {name} not found. Please check the configuration file.");
                }
            }
            return paramList;
        }

        public static List<(string, IParameter)> GetPapParameterValues(IEnumerable<IParameter> parameters, Func<IParameter, string> parameterToValueFunc)
        {
            var results = new List<(string, IParameter)>();
            foreach (var parameter in parameters)
            {
                string stringValue;
                try
                {
                    stringValue = parameterToValueFunc(parameter);
                }
                catch (Exception e)
                {
                    // A throwing conversion does not stop the loop: the parameter is kept with the
                    // value "na", so every input yields exactly one pair, in input order.
                    stringValue = "na";
                    Log.Error($"parameter {parameter.GetExportId()} is invalid", e);
                }

                results.Add((stringValue, parameter));
            }

            return results;
        }

        public static void ToXml(IEnumerable<PapParameterModel> summaries, XmlTextWriter writer)
        {
            // Null or empty input writes nothing, not even an empty PAPData element.
            if (summaries == null || !summaries.Any()) return;
            // GroupBy keeps keys in order of first appearance and models in input order within
            // each group; for types A, B, A, group A holds two models and is written before group
            // B.
            var grouped = summaries.GroupBy(summary => summary.PapType);
            writer.WriteStartElement("PAPData");

            foreach (var group in grouped)
            {
                if (!group.Any()) continue;
                // All models of one type sit under a single element whose name comes from the type
                // via Plural().
                writer.WriteStartElement(group.Key.Plural());
                foreach (var statistics in group)
                {
                    statistics.ToXml(writer);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
