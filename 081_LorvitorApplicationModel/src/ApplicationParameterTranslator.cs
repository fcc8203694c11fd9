/*
 * Evaluates application parameters by finding which context-specific interface each one implements
 * and passing it the matching parts of a workspace: statistics, recording, periods, subject info,
 * application settings, parameters or an interpreter. Both the object and string paths use the
 * same ordered type switch, so a parameter's inputs depend only on which interface case it reaches
 * first. Optional statsInPeriod and interpreter arguments replace the workspace defaults where a
 * case allows it. The interpreter-only overloads serve callers that have no workspace. They accept
 * interpretable parameters alone.
 */
using Lorvitor.ComponentModel;
using System;

namespace Lorvitor.ApplicationModel
{
    public static class ApplicationParameterTranslator
    {
        /// <summary>
        /// The first case whose interface the parameter implements wins, so a parameter
        /// implementing several of these interfaces is evaluated through the earliest one listed,
        /// and reordering the cases changes results. A null parameter matches no type pattern and
        /// falls to the default throw.
        /// </summary>
        public static object GetValue(IParameter parameter,
            IWorkspace workspace,
            IStatsInPeriod statsInPeriod = null,
            IInterpreter interpreter = null)
        {
            switch (parameter)
            {
                // The interpreter argument replaces the workspace's own interpreter only when it
                // is non-null. The parameter-based case below uses the same fallback.
                case IInterpretableParameter ip:           return ip.GetValue(interpreter ?? workspace.Interpreter);
                case IStatisticsParameter sp:              return sp.GetValue(workspace.Statistics);
                // An explicit period is used when one is given, otherwise the workspace's active
                // statistics period. Example: with statsInPeriod left null, the value is computed
                // from workspace.Statistics.Active.
                case IStatsInPeriodRecordingPeriodsParameter spp:  return spp.GetValue(statsInPeriod ?? workspace.Statistics.Active, workspace.Recording, workspace.Periods);
                // Unlike the case above, statsInPeriod is passed through unchanged, so here it can
                // arrive as null.
                case IStatisticsStatsInBedParameter sip:   return sip.GetValue(workspace.Statistics, statsInPeriod);
                case IStatisticsRecordingPeriodsParameter rpp:     return rpp.GetValue(workspace.Statistics, workspace.Recording, workspace.Periods);
                case ICustomFieldParameter cfp:                    return cfp.GetValue(workspace);
                case IPeriodsParameter pp:                         return pp.GetValue(workspace.Periods);
                case IParametersBasedParameter bp:                 return bp.GetValue(workspace.Application.Parameters, interpreter ?? workspace.Interpreter);
                case IRecordingParameter recp:                     return recp.GetValue(workspace.Recording);
                case IRecordingPeriodsParameter rpp:               return rpp.GetValue(workspace.Recording, workspace.Periods);
                case IRecordingStatisticsParameter rsp:            return rsp.GetValue(workspace.Recording, workspace.Statistics);
                case IRecordingSubjectInfoParameter rsip:          return rsip.GetValue(workspace.Recording, workspace.SubjectInfo);
                case ISettingsParameter ssp:                       return ssp.GetValue(workspace.Application.Settings);
                case ISubjectInfoParameter sip:                    return sip.GetValue(workspace.SubjectInfo);
                case ISubjectInfoSettingsParameter sisp:           return sisp.GetValue(workspace.SubjectInfo, workspace.Application.Settings);
                // Any parameter kind not listed above, including a null parameter, throws
                // ArgumentOutOfRangeException.
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Extension overload for use without a workspace. Only interpretable parameters can be
        /// evaluated this way, and every other kind throws.
        /// </summary>
        public static object GetValue(this IParameter parameter, IInterpreter interpreter)
        {
            switch (parameter)
            {
                case IInterpretableParameter ip: return ip.GetValue(interpreter);
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Mirrors GetValue case for case, with the same order and fallbacks, but asks each
        /// parameter for its string form. The two switches must be kept in step when a parameter
        /// kind is added.
        /// </summary>
        public static string GetValueAsString(IParameter parameter,
            IWorkspace workspace,
            IStatsInPeriod statsInPeriod = null,
            IInterpreter interpreter = null)
        {
            switch (parameter)
            {
                case IInterpretableParameter ip:           return ip.GetValueAsString(interpreter ?? workspace.Interpreter);
                case IStatisticsParameter sp:              return sp.GetValueAsString(workspace.Statistics);
                case IStatsInPeriodRecordingPeriodsParameter spp:  return spp.GetValueAsString(statsInPeriod ?? workspace.Statistics.Active, workspace.Recording, workspace.Periods);
                case IStatisticsStatsInBedParameter sip:   return sip.GetValueAsString(workspace.Statistics, statsInPeriod);
                case IStatisticsRecordingPeriodsParameter rpp:     return rpp.GetValueAsString(workspace.Statistics, workspace.Recording, workspace.Periods);
                case ICustomFieldParameter cfp:                    return cfp.GetValueAsString(workspace);
                case IPeriodsParameter pp:                         return pp.GetValueAsString(workspace.Periods);
                case IParametersBasedParameter bp:                 return bp.GetValueAsString(workspace.Application.Parameters, interpreter ?? workspace.Interpreter);
                case IRecordingParameter recp:                     return recp.GetValueAsString(workspace.Recording);
                case IRecordingPeriodsParameter rpp:               return rpp.GetValueAsString(workspace.Recording, workspace.Periods);
                case IRecordingStatisticsParameter rsp:            return rsp.GetValueAsString(workspace.Recording, workspace.Statistics);
                case IRecordingSubjectInfoParameter rsip:          return rsip.GetValueAsString(workspace.Recording, workspace.SubjectInfo);
                case ISettingsParameter ssp:                       return ssp.GetValueAsString(workspace.Application.Settings);
                case ISubjectInfoParameter sip:                    return sip.GetValueAsString(workspace.SubjectInfo);
                case ISubjectInfoSettingsParameter sisp:           return sisp.GetValueAsString(workspace.SubjectInfo, workspace.Application.Settings);
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// String counterpart of the interpreter-only overload. It is not an extension method.
        /// </summary>
        public static string GetValueAsString(IParameter parameter, IInterpreter interpreter)
        {
            switch (parameter)
            {
                case IInterpretableParameter ip: return ip.GetValueAsString(interpreter);
                default: throw new ArgumentOutOfRangeException();
            }
        }
    }
}
