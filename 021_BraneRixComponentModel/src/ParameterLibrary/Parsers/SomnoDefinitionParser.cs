/*
 * Turns definition strings into workspace parameters. A definition is either an ESStatInfoUtils_
 * call or a Format(...) wrapper around a remLogicStats expression. Parse tries the
 * ESStatInfoUtils_ lookup first and then unwraps Format. ConvertToParameter then tries
 * patient-info lookups, followed by an ordered list of regex parsers; each parser returns null or
 * a MethodModel with marker, signal and period arguments and conditions. Shared helpers turn
 * sleep-stage, position, marker-type and PLM codes into filter sets and PeriodInEvents conditions.
 * The finished model gets a duration format and is wrapped with the injected managers; any
 * exception in parsing yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BraneRix.ParameterLibrary.Models;
using Methods = BraneRix.ParameterLibrary.Models.Methods;
using Conditions = BraneRix.ParameterLibrary.Models.Conditions;
using Formats = BraneRix.ParameterLibrary.Models.Formats;

// Argument and method kinds under the parameter library's names: ArgType RawSignal->Signal, Rate->Value,
// MethodModelType Duration/Count->Period/Marker, MethodOutputType Seconds->Duration.
namespace BraneRix.ComponentModel.ParameterLibrary.Parsers
{
    /// <summary>
    /// Parses a definition string into an IWorkspaceParameter. Each call builds its regexes and
    /// models from scratch, and the only state kept between calls is read-only after construction.
    /// </summary>
    internal class SomnoDefinitionParser : IParameterDefinitionParser
    {
        /// <summary>
        /// Captures an ESStatInfoUtils_ function name, an argument list without parentheses or
        /// commas, and an optional quoted suffix after a comma. ParseEsStatInfo reads only the
        /// function group.
        /// </summary>
        private const string EsStatInfoPattern =
            @"(?<function>ESStatInfoUtils_(\w|\d)+)\((?<content>[^(\)|,)]+)(\s*,\s*\""(?<format>)[^\""]+\"")?\)";

        /// <summary>
        /// Maps a source function name to the name of an existing parameter fetched through
        /// IParameters.Get. The ESStatInfoUtils_ keys serve ParseEsStatInfo, whose function group
        /// always carries that prefix. Every key can serve PatientInfoParameter, which looks up the
        /// whole text after "remLogicStats.PatientInfo.", so keys such as "FullName(True)" must
        /// match that text exactly, parentheses included.
        /// </summary>
        private readonly Dictionary<string, string> _esStatFunctionMap;
        /// <summary>
        /// Passed on unchanged to CustomWorkspaceParameter.From for every method-based parameter.
        /// </summary>
        private readonly IEventManager _eventManager;
        private readonly ISignalTypeManager _signalTypeManager;

        public SomnoDefinitionParser(IEventManager eventManager, ISignalTypeManager signalTypeManager)
        {
            _esStatFunctionMap = new Dictionary<string, string>();
            _esStatFunctionMap["ESStatInfoUtils_GenderAsText"] = "SubjectGender";
            _esStatFunctionMap["ESStatInfoUtils_PatientHeight"] = "SubjectHeight";
            _esStatFunctionMap["ESStatInfoUtils_PatientWeight"] = "SubjectWeight";
            _esStatFunctionMap["Age"] = "SubjectAge";
            _esStatFunctionMap["BMI"] = "SubjectBMI";
            _esStatFunctionMap["City"] = "SubjectCity";
            _esStatFunctionMap["DateOfBirth"] = "SubjectDOB";
            _esStatFunctionMap["Email"] = "SubjectEmail";
            // The two FullName keys differ only in their parenthesised flag and resolve to
            // different parameters.
            _esStatFunctionMap["FullName(False)"] = "SubjectName";
            _esStatFunctionMap["FullName(True)"] = "SubjectNameUS";
            _esStatFunctionMap["HomePhone"] = "SubjectPhone";
            _esStatFunctionMap["ID"] = "SubjectID";
            _esStatFunctionMap["State"] = "SubjectState";
            _eventManager = eventManager;
            _signalTypeManager = signalTypeManager;
        }

        #region IParameterDefinitionParser Members

        /// <summary>
        /// Returns the first successful interpretation: an ESStatInfoUtils_ lookup, and otherwise a
        /// Format(...) expression. It returns null when neither applies or when anything throws,
        /// including index errors from parsers that read fixed argument positions.
        /// </summary>
        public IWorkspaceParameter Parse(IParameters parameters, string definition)
        {
            IWorkspaceParameter parameter = null;
            try
            {
                parameter = ParseEsStatInfo(parameters, definition);
                // ParseFormat runs only when the ESStatInfoUtils_ lookup found nothing, so a
                // definition that matches both forms resolves through the lookup.
                parameter = parameter ?? ParseFormat(parameters, definition);
            }
            catch
            {
            }
            // If ParseFormat throws, parameter is still the null from the first step, so every
            // failure path returns null.
            return parameter;
        }

        /// <summary>
        /// Extracts the inner expression of a trailing Format(...) call and hands it to
        /// ConvertToParameter. Definitions that do not end with ")" are rejected.
        /// </summary>
        private IWorkspaceParameter ParseFormat(IParameters parameters, string definition)
        {
            // RightToLeft makes the engine try the optional ", "fmt"" suffix before the greedy
            // function group, so the suffix stays out of the function. The greedy group also
            // reaches back to the leftmost "Format(". Example:
            // Format(remLogicStats.Sleep.Duration(kAll, kPosAll, kFromSleepOnset), "0.0") gives
            // function = remLogicStats.Sleep.Duration(kAll, kPosAll, kFromSleepOnset).
            var formatFinder = new Regex(@"Format\((?<function>.+)(\,\s*\""(?<format>[^\""]+)\"")?\)$",
                                         RegexOptions.RightToLeft);
            var match = formatFinder.Match(definition);
            if (!match.Success) return null;
            var fn = match.Groups["function"].Value;
            return ConvertToParameter(parameters, fn);
        }

        /// <summary>
        /// Resolves an inner expression. Patient-info names map directly to existing parameters;
        /// anything else goes through the parser list, and the first non-null MethodModel is
        /// formatted and wrapped.
        /// </summary>
        private IWorkspaceParameter ConvertToParameter(IParameters parameters, string functionDef)
        {
            var globalOrCustomFunction = PatientInfoParameter(parameters, functionDef);
            if (globalOrCustomFunction != null)
                return globalOrCustomFunction;

            // The order matters wherever patterns overlap. SaO2StatsMethod takes two-argument SaO2
            // calls before SaO2DurationRangeStatsMethod sees four-argument ones. LmStatsMethod
            // matches any PLM.X(...) ending in ")" but returns null unless X is LM, which leaves
            // later PLM parsers a turn.
            var functionParsers = new[]
                                      {
                                          new Func<string, MethodModel>(SleepStatsMethod),
                                          new Func<string, MethodModel>(ArousalStatsMethod),
                                          new Func<string, MethodModel>(RespGeneralStatsMethod),
                                          new Func<string, MethodModel>(DesatStatsMethod),
                                          new Func<string, MethodModel>(DesatStatsExtendedMethod),
                                          new Func<string, MethodModel>(DesatRelationStatsMethod),
                                          new Func<string, MethodModel>(SaO2StatsMethod),
                                          new Func<string, MethodModel>(SaO2DurationRangeStatsMethod),
                                          new Func<string, MethodModel>(Co2StatsMethod),
                                          new Func<string, MethodModel>(HeartRateStatsMethod),
                                          new Func<string, MethodModel>(LmStatsMethod),
                                          new Func<string, MethodModel>(LmInfoStatsMethod),
                                          new Func<string, MethodModel>(PlmInfoStatsMethod),
                                          new Func<string, MethodModel>(PlmIndexMethod),
                                          new Func<string, MethodModel>(PlmLmIndexMethod),
                                          new Func<string, MethodModel>(PlmLmAssociationMethod),
                                      };

            // Select is lazy, so FirstOrDefault stops at the first non-null result and the
            // remaining parsers are never called.
            var method = functionParsers
                .Select(m => m(functionDef))
                .Where(p => p != null)
                .FirstOrDefault();

            if (method == null)
                return null;

            return AsFormattedParameter(method);
        }

        /// <summary>
        /// Picks the display format from the model's type and output. A Duration output is shown in
        /// minutes for Period and Marker models and in seconds for Signal models; other
        /// combinations keep their default format.
        /// </summary>
        private IWorkspaceParameter AsFormattedParameter(MethodModel method)
        {
            if (method.Type == MethodModelType.Period && method.OutputType == MethodOutputType.Duration)
                method.Arguments.SetFormat<Formats.MinutesFormat>();
            else if (method.Type == MethodModelType.Marker && method.OutputType == MethodOutputType.Duration)
                method.Arguments.SetFormat<Formats.MinutesFormat>();
            else if (method.Type == MethodModelType.Signal && method.OutputType == MethodOutputType.Duration)
                method.Arguments.SetFormat<Formats.SecondsFormat>();

            return CustomWorkspaceParameter.From(method, _eventManager, _signalTypeManager);
        }

        /// <summary>
        /// Handles remLogicStats.PLM.LMAssociation(association, connection, sleep, position) and
        /// counts limb-movement markers. Fewer than four arguments makes the indexing throw, which
        /// Parse turns into null.
        /// </summary>
        private MethodModel PlmLmAssociationMethod(string functionDef)
        {
            var findPlmLmAssociation = new Regex(@"remLogicStats\.PLM\.LMAssociation\((?<args>[^\)]+)\)");
            var match = findPlmLmAssociation.Match(functionDef);
            if (!match.Success) return null;

            var method = new Methods.MarkerCount();
            method.Arguments.Set(new MethodArgument(method.Uid, "m1", MethodArgument.ArgType.Marker, FullTypes.LimbMovement.Default.AsFilterDefinition()));
            // Splits on commas and trims each piece. "kPLMAll, WithPLM, kREM, kPosAll" becomes
            // four codes, read here by fixed position.
            var args = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
            var plmAssociation = args[0];
            var plmConnection = args[1];
            var sleepArg = args[2];
            var positionArg = args[3];

            // The association conditions are added before the period and PeriodInEvents
            // conditions, so they come first in the model's condition list.
            ApplyPlmAssociation(method, plmAssociation);
            ApplyMarkerSleepStagePositionAndPlmConnection(method, sleepArg, positionArg, plmConnection);

            return method;
        }

        /// <summary>
        /// Handles remLogicStats.PLM.LMInfo(sleep, connection, position, association).Property over
        /// limb-movement markers. Number, Mean, Min and Max select count, average, shortest and
        /// longest duration; any other property returns null.
        /// </summary>
        private MethodModel LmInfoStatsMethod(string functionDef)
        {
            var findPlmIndex = new Regex(@"remLogicStats\.PLM\.LMInfo\((?<args>[^\)]+)\)\.(?<method>.+)$");
            var match = findPlmIndex.Match(functionDef);
            if (!match.Success) return null;

            MethodModel method = null;
            var argsMethod = match.Groups["method"].Value;
            switch (argsMethod)
            {
                case "Number":
                    method = new Methods.MarkerCount();
                    break;
                case "Mean":
                    method = new Methods.MarkerAverageDuration();
                    break;
                case "Min":
                    method = new Methods.MarkerShortestDuration();
                    break;
                case "Max":
                    method = new Methods.MarkerLongestDuration();
                    break;
            }

            if (method == null) return null;
            method.Arguments.Set(new MethodArgument(method.Uid, "m1", MethodArgument.ArgType.Marker, FullTypes.LimbMovement.Default.AsFilterDefinition()));

            // The argument order differs from LMAssociation and LMIndex: sleep is first,
            // connection second, position third and association fourth.
            var args = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
            var plmAssociation = args[3];
            var plmConnection = args[1];
            var sleepArg = args[0];
            var positionArg = args[2];

            ApplyPlmAssociation(method, plmAssociation);
            ApplyMarkerSleepStagePositionAndPlmConnection(method, sleepArg, positionArg, plmConnection);

            return method;
        }

        /// <summary>
        /// Reorders the arguments into the (position, sleep) order that
        /// ApplyMarkerSleepStageAndPosition expects. Only the exact code "WithPLM" adds periodic
        /// limb movement as an extra PeriodInEvents filter set; any other connection code adds
        /// nothing.
        /// </summary>
        private static void ApplyMarkerSleepStagePositionAndPlmConnection(MethodModel method, string sleepArg, string positionArg, string plmConnection)
        {
            if (plmConnection == "WithPLM")
                ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg, FullTypes.LimbMovement.Periodic);
            else
                ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
        }

        /// <summary>
        /// Adds the conditions for a PLM association code. kPLMWithArousal requires a following
        /// arousal marker, and kPLMFollowingApnea requires a preceding apnea marker.
        /// kPLMNoAssociation requires both the absence of a following arousal and the absence of a
        /// preceding apnea. kPLMAll and unknown codes add no condition.
        /// </summary>
        private static void ApplyPlmAssociation(MethodModel method, string association)
        {
            switch (association)
            {
                case "kPLMAll":
                    break;
                case "kPLMWithArousal":
                    var conIsFollowedBy = method.Conditions.ActivateNew<Conditions.MarkerIsFollowedBy>();
                    method.Arguments.Set(new MethodArgument(conIsFollowedBy, "m1", MethodArgument.ArgType.Marker, Types.Arousal.AsFilterDefinition()));
                    // Each condition created here gets the same fixed "10" as its s1 argument.
                    method.Arguments.Set(new MethodArgument(conIsFollowedBy, "s1", MethodArgument.ArgType.Signal, "10"));
                    break;
                case "kPLMFollowingApnea":
                    var conIsPrecededBy = method.Conditions.ActivateNew<Conditions.MarkerIsPrecededBy>();
                    method.Arguments.Set(new MethodArgument(conIsPrecededBy, "m1", MethodArgument.ArgType.Marker, Types.Apnea.AsFilterDefinition()));
                    method.Arguments.Set(new MethodArgument(conIsPrecededBy, "s1", MethodArgument.ArgType.Signal, "10"));
                    break;
                case "kPLMNoAssociation":
                    var conIsNotFollowedBy = method.Conditions.ActivateNew<Conditions.MarkerIsNotFollowedBy>();
                    method.Arguments.Set(new MethodArgument(conIsNotFollowedBy, "m1", MethodArgument.ArgType.Marker, Types.Arousal.AsFilterDefinition()));
                    method.Arguments.Set(new MethodArgument(conIsNotFollowedBy, "s1", MethodArgument.ArgType.Signal, "10"));

                    // Two separate conditions are activated, so both negative tests apply to the
                    // same marker.
                    var conIsNotPrecededBy = method.Conditions.ActivateNew<Conditions.MarkerIsNotPrecededBy>();
                    method.Arguments.Set(new MethodArgument(conIsNotPrecededBy, "m1", MethodArgument.ArgType.Marker, Types.Apnea.AsFilterDefinition()));
                    method.Arguments.Set(new MethodArgument(conIsNotPrecededBy, "s1", MethodArgument.ArgType.Signal, "10"));
                    break;
            }
        }

        /// <summary>
        /// Handles remLogicStats.PLM.LMIndex(sleep, position, connection, association) as limb
        /// movements per hour. Any argument count other than four returns null.
        /// </summary>
        private MethodModel PlmLmIndexMethod(string functionDef)
        {
            var findPeriodicBreathingIndex = new Regex(@"remLogicStats\.PLM\.LMIndex\((?<args>[^\)]+)\)$");
            var match = findPeriodicBreathingIndex.Match(functionDef);
            if (!match.Success) return null;

            var method = new Methods.MarkerCountPerHour();
            method.Arguments.Set(new MethodArgument(method.Uid, "m1", MethodArgument.ArgType.Marker, FullTypes.LimbMovement.Default.AsFilterDefinition()));
            var args = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
            if (args.Length != 4) return null;
            var sleepArg = args[0];
            var positionArg = args[1];
            var plmConnection = args[2];
            var plmAssociation = args[3];

            ApplyPlmAssociation(method, plmAssociation);
            ApplyMarkerSleepStagePositionAndPlmConnection(method, sleepArg, positionArg, plmConnection);

            return method;
        }

        /// <summary>
        /// Handles remLogicStats.PLM.PLMIndex(sleep, position) as periodic limb movements per hour.
        /// Arguments after the second are ignored, and fewer than two throw, which Parse turns into
        /// null.
        /// </summary>
        private MethodModel PlmIndexMethod(string functionDef)
        {
            var findPeriodicBreathingIndex = new Regex(@"remLogicStats\.PLM\.PLMIndex\((?<args>[^\)]+)\)$");
            var match = findPeriodicBreathingIndex.Match(functionDef);
            if (!match.Success) return null;

            var method = new Methods.MarkerCountPerHour();
            method.Arguments.Set(new MethodArgument(method.Uid, "m1", MethodArgument.ArgType.Marker, FullTypes.LimbMovement.Periodic.AsFilterDefinition()));
            var args = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
            var sleepArg = args[0];
            var positionArg = args[1];

            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
            return method;
        }

        /// <summary>
        /// Same property switch as LmInfoStatsMethod, but over periodic limb-movement markers and
        /// with only sleep and position arguments. No association or connection step is applied.
        /// </summary>
        private MethodModel PlmInfoStatsMethod(string functionDef)
        {
            var findPlmIndex = new Regex(@"remLogicStats\.PLM\.PLMInfo\((?<args>[^\)]+)\)\.(?<method>.+)$");
            var match = findPlmIndex.Match(functionDef);
            if (!match.Success) return null;

            MethodModel method = null;
            var argsMethod = match.Groups["method"].Value;
            switch (argsMethod)
            {
                case "Number":
                    method = new Methods.MarkerCount();
                    break;
                case "Mean":
                    method = new Methods.MarkerAverageDuration();
                    break;
                case "Min":
                    method = new Methods.MarkerShortestDuration();
                    break;
                case "Max":
                    method = new Methods.MarkerLongestDuration();
                    break;
            }

            if (method == null) return null;
            method.Arguments.Set(new MethodArgument(method.Uid, "m1", MethodArgument.ArgType.Marker, FullTypes.LimbMovement.Periodic.AsFilterDefinition()));

            var args = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
            var sleepArg = args[0];
            var positionArg = args[1];

            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
            return method;
        }

        /// <summary>
        /// Covers only remLogicStats.PLM.LM(sleep, connection, position) with exactly three
        /// arguments, counting limb movements. Other PLM method names match the pattern but return
        /// null so that later parsers can claim them.
        /// </summary>
        private MethodModel LmStatsMethod(string functionDef)
        {
            // The dot after remLogicStats is unescaped here and matches any character. The pattern
            // still requires the expression to end right after the argument list.
            var findLmStats = new Regex(@"remLogicStats.PLM\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            var match = findLmStats.Match(functionDef);
            if (!match.Success) return null;

            var methodArgs = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
            MethodModel method = null;
            switch (match.Groups["method"].Value)
            {
                case "LM":
                    if (methodArgs.Length != 3) return null;
                    method = new Methods.MarkerCount();
                    method.Arguments.Set(new MethodArgument(method.Uid, "m1", MethodArgument.ArgType.Marker, FullTypes.LimbMovement.Default.AsFilterDefinition()));
                    var sleepArg = methodArgs[0];
                    var plmConnection = methodArgs[1];
                    var positionArg = methodArgs[2];

                    // The connection check is the same as in
                    // ApplyMarkerSleepStagePositionAndPlmConnection, written inline.
                    if (plmConnection == "WithPLM")
                        ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg, FullTypes.LimbMovement.Periodic);
                    else
                        ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);

                    break;
            }

            if (method == null)
                return null;

            return method;
        }

        /// <summary>
        /// Handles remLogicStats.HeartRateStatistics.Max/Min/Average(sleep, position) as a maximum,
        /// minimum or average over the "HeartRate" signal. The argument count is checked before the
        /// method name.
        /// </summary>
        private MethodModel HeartRateStatsMethod(string functionDef)
        {
            var findHeartRateStats = new Regex(@"remLogicStats\.HeartRateStatistics\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            var match = findHeartRateStats.Match(functionDef);
            if (!match.Success) return null;

            var methodArgs = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
            if (methodArgs.Length != 2) return null;
            var sleepArg = methodArgs[0];
            var positionArg = methodArgs[1];
            MethodModel method = null;
            switch (match.Groups["method"].Value)
            {
                case "Max":
                    method = new Methods.SignalMaximumValue();
                    break;
                case "Min":
                    method = new Methods.SignalMinimumValue();
                    break;
                case "Average":
                    method = new Methods.SignalAverageValue();
                    break;
            }

            if (method == null) return null;
            method.Arguments.Set(new MethodArgument(method.Uid, "s1", MethodArgument.ArgType.Signal, "HeartRate"));
            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);

            return method;
        }

        /// <summary>
        /// Same shape as HeartRateStatsMethod for the "CO2" signal, using the names Highest, Lowest
        /// and Mean.
        /// </summary>
        private MethodModel Co2StatsMethod(string functionDef)
        {
            var findCo2Stats = new Regex(@"remLogicStats\.CO2\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            var match = findCo2Stats.Match(functionDef);
            if (!match.Success) return null;

            var methodArgs = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
            if (methodArgs.Length != 2) return null;
            var sleepArg = methodArgs[0];
            var positionArg = methodArgs[1];
            MethodModel method = null;
            switch (match.Groups["method"].Value)
            {
                case "Highest":
                    method = new Methods.SignalMaximumValue();
                    break;
                case "Lowest":
                    method = new Methods.SignalMinimumValue();
                    break;
                case "Mean":
                    method = new Methods.SignalAverageValue();
                    break;
            }

            if (method == null) return null;
            method.Arguments.Set(new MethodArgument(method.Uid, "s1", MethodArgument.ArgType.Signal, "CO2"));
            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);

            return method;
        }

        /// <summary>
        /// Handles four-argument remLogicStats.SaO2 calls (low, high, sleep, position) as the total
        /// time the "Saturation" signal spends within the range. The method name is not checked.
        /// Example: SaO2.X(80, 89, kSleep, kPosAll) gives values at least 80 and at most 89, the
        /// Sleep period and one position condition.
        /// </summary>
        private MethodModel SaO2DurationRangeStatsMethod(string functionDef)
        {
            // A trailing "/ n" after the call is accepted by the pattern.
            var findSaO2DurationRangeStats = new Regex(@"remLogicStats\.SaO2\.(?<method>[^\(]+)\((?<args>[^\)]+)\)(\s*\/\s*(?<den>\d+))?$");
            var match = findSaO2DurationRangeStats.Match(functionDef);
            if (!match.Success) return null;

            var methodArgs = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
            if (methodArgs.Length != 4) return null;
            var a = methodArgs[0];
            var b = methodArgs[1];
            var sleepArg = methodArgs[2];
            var positionArg = methodArgs[3];
            var method = new Methods.SignalTotalDuration();
            method.Arguments.Set(new MethodArgument(method.Uid, "s1", MethodArgument.ArgType.Signal, "Saturation"));

            // The two bounds are separate conditions, each with its own v1 argument, and the
            // values are passed through as the raw strings from the definition.
            var greaterOrEqual = method.Conditions.ActivateNew<Conditions.SignalValuesGreaterOrEqual>();
            method.Arguments.Set(new MethodArgument(greaterOrEqual, "v1", MethodArgument.ArgType.Value, a));

            var lessOrEqual = method.Conditions.ActivateNew<Conditions.SignalValuesLessOrEqual>();
            method.Arguments.Set(new MethodArgument(lessOrEqual, "v1", MethodArgument.ArgType.Value, b));

            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);

            return method;
        }

        /// <summary>
        /// Two-argument SaO2 calls with Mean, Lowest or Highest map to the average, minimum or
        /// maximum of "Saturation". Four-argument calls fail the count check and fall through to
        /// SaO2DurationRangeStatsMethod.
        /// </summary>
        private MethodModel SaO2StatsMethod(string functionDef)
        {
            var findSaO2Stats = new Regex(@"remLogicStats\.SaO2\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            var match = findSaO2Stats.Match(functionDef);
            if (!match.Success) return null;

            var methodArgs = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
            if (methodArgs.Length != 2) return null;
            var sleepArg = methodArgs[0];
            var positionArg = methodArgs[1];
            MethodModel method = null;
            switch (match.Groups["method"].Value)
            {
                case "Mean":
                    method = new Methods.SignalAverageValue();
                    break;
                case "Lowest":
                    method = new Methods.SignalMinimumValue();
                    break;
                case "Highest":
                    method = new Methods.SignalMaximumValue();
                    break;
            }

            if (method == null) return null;
            method.Arguments.Set(new MethodArgument(method.Uid, "s1", MethodArgument.ArgType.Signal, "Saturation"));
            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);

            return method;
        }

        /// <summary>
        /// Handles remLogicStats.DesatStatistics.Name(sleep, position) over saturation-drop markers
        /// and the "Saturation" signal. AverageFall, LowestFall and AverageAbsFall select
        /// epoch-based methods, and LowestAbsFall returns null.
        /// </summary>
        private MethodModel DesatStatsMethod(string functionDef)
        {
            var findDesatStats = new Regex(@"remLogicStats\.DesatStatistics\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            var match = findDesatStats.Match(functionDef);
            if (!match.Success) return null;

            var methodArgs = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
            if (methodArgs.Length != 2) return null;
            var sleepArg = methodArgs[0];
            var positionArg = methodArgs[1];
            MethodModel method = null;
            switch (match.Groups["method"].Value)
            {
                case "AverageFall":
                    method = new Methods.SignalEpochAverageDrop();
                    break;
                case "LowestFall":
                    method = new Methods.SignalEpochMinDrop();
                    break;
                case "AverageAbsFall":
                    method = new Methods.SignalEpochAverageMin();
                    break;
                case "LowestAbsFall":
                    method = new Methods.SignalMinimumValue();
                    break;
            }

            if (match.Groups["method"].Value == "LowestAbsFall")
                return null;

            method.Arguments.Set(new MethodArgument(method.Uid, "m1", MethodArgument.ArgType.Marker, FullTypes.OxygenSaturation.Drop.AsFilterDefinition()));
            method.Arguments.Set(new MethodArgument(method.Uid, "s1", MethodArgument.ArgType.Signal, "Saturation"));
            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);

            return method;
        }

        /// <summary>
        /// Handles DesatStatistics.Fall|AbsFall(low, high, sleep, position).Duration|Count|Index
        /// over saturation-drop markers. Fall bounds the size of the drop, and AbsFall bounds the
        /// minimum value reached. Example: Fall(4, 10, kREM, kPosAll).Index gives markers per hour
        /// with MarkerDropAtLeast 4 and MarkerDropUpTo 10.
        /// </summary>
        private MethodModel DesatStatsExtendedMethod(string functionDef)
        {
            // The dots around DesatStatistics are unescaped. The trailing .Property keeps this
            // pattern apart from DesatStatsMethod, whose pattern must end at ")".
            var findDesatStatsExtended = new Regex(@"remLogicStats.DesatStatistics.(?<method>[^\(]+)\((?<args>[^\)]+)\)\.(?<property>.+)$");
            var match = findDesatStatsExtended.Match(functionDef);
            if (!match.Success) return null;

            var methodArgs = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
            if (methodArgs.Length != 4) return null;
            var a = methodArgs[0];
            var b = methodArgs[1];
            var sleepArg = methodArgs[2];
            var positionArg = methodArgs[3];

            MethodModel method = null;
            switch (match.Groups["property"].Value)
            {
                case "Duration":
                    method = new Methods.MarkerTotalDuration();
                    break;
                case "Count":
                    method = new Methods.MarkerCount();
                    break;
                case "Index":
                    method = new Methods.MarkerCountPerHour();
                    break;
            }
            if (method == null) return null;
            // Period and position are applied before m1 is set. A method name other than Fall or
            // AbsFall still returns null below, after the model has been built.
            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
            method.Arguments.Set(new MethodArgument(method.Uid, "m1", MethodArgument.ArgType.Marker, FullTypes.OxygenSaturation.Drop.AsFilterDefinition()));

            if (match.Groups["method"].Value == "AbsFall")
            {
                var conMin = method.Conditions.ActivateNew<Conditions.MarkerMinValueAtLeast>();
                method.Arguments.Set(new MethodArgument(conMin, "v1", MethodArgument.ArgType.Value, a));
                var conMax = method.Conditions.ActivateNew<Conditions.MarkerMinValueUpTo>();
                method.Arguments.Set(new MethodArgument(conMax, "v1", MethodArgument.ArgType.Value, b));
            }
            else if (match.Groups["method"].Value == "Fall")
            {
                var conMin = method.Conditions.ActivateNew<Conditions.MarkerDropAtLeast>();
                method.Arguments.Set(new MethodArgument(conMin, "v1", MethodArgument.ArgType.Value, a));
                var conMax = method.Conditions.ActivateNew<Conditions.MarkerDropUpTo>();
                method.Arguments.Set(new MethodArgument(conMax, "v1", MethodArgument.ArgType.Value, b));
            }
            else
            {
                return null;
            }

            return method;
        }

        /// <summary>
        /// Handles remLogicStats.Resp.DesatRelation(markerType, ...).Fall|AbsFall(low,
        /// high).Property, counting desaturations preceded by the given marker type. Only the
        /// property Number produces a method; every other property returns null.
        /// </summary>
        private MethodModel DesatRelationStatsMethod(string functionDef)
        {
            var findDesatRelationStats = new Regex(@"remLogicStats\.Resp\.DesatRelation\((?<relationArgs>[^\)]+)\)\.(?<method>[^\(]+)\((?<args>[^\)]+)\)\.(?<property>.+)$");
            var match = findDesatRelationStats.Match(functionDef);
            if (!match.Success) return null;

            var somnoArgs = SomnoArgs.FromMarkerTypeArgs(match.Groups["relationArgs"].Value);
            if (somnoArgs == null || somnoArgs.MarkerTypeArg == null) return null;
            // The sleep and position values are read crosswise here and swapped back by the
            // argument order of the call below. SomnoArgs.PositionArg therefore reaches the
            // position parameter, and SleepArg reaches the sleep parameter.
            var sleepArg = somnoArgs.PositionArg;
            var positionArg = somnoArgs.SleepArg;
            var markerTypeArg = somnoArgs.MarkerTypeArg;
            MethodModel method = null;
            switch (match.Groups["property"].Value)
            {
                case "Number":
                    method = new Methods.MarkerCount();
                    break;
                case "Mean":
                case "Min":
                case "Max":
                    break;
            }
            if (method == null) return null;

            ApplyMarkerSleepStageAndPosition(method, sleepArg, positionArg);
            method.Arguments.Set(new MethodArgument(method.Uid, "m1", MethodArgument.ArgType.Marker, FullTypes.OxygenSaturation.Drop.AsFilterDefinition()));

            // The preceding marker type can expand to several filters, for example kApneaHypopnea
            // gives apnea and hypopnea, and all of them go into a single m1 argument.
            var preceededByCondition = method.Conditions.ActivateNew<Conditions.MarkerIsPrecededBy>();
            method.Arguments.Set(new MethodArgument(preceededByCondition, "m1", MethodArgument.ArgType.Marker,
                                               MarkerFilters(markerTypeArg).Select(
                                                   filter => filter.AsFilterDefinition()).ToArray()));
            method.Arguments.Set(new MethodArgument(preceededByCondition, "s1", MethodArgument.ArgType.Signal, "10"));

            // Only AbsFall adds value bounds, and it needs exactly two inner arguments. Any other
            // inner method keeps the unbounded count.
            if (match.Groups["method"].Value == "AbsFall")
            {
                var mmArgs = match.Groups["args"].Value.Split(new[] { ',' }).Select(arg => arg.Trim()).ToArray();
                if (mmArgs.Length != 2) return null;
                var a = mmArgs[0];
                var b = mmArgs[1];

                var conMin = method.Conditions.ActivateNew<Conditions.MarkerMinValueAtLeast>();
                method.Arguments.Set(new MethodArgument(conMin, "v1", MethodArgument.ArgType.Value, a));
                var conMax = method.Conditions.ActivateNew<Conditions.MarkerMinValueUpTo>();
                method.Arguments.Set(new MethodArgument(conMax, "v1", MethodArgument.ArgType.Value, b));
            }
            return method;
        }

        /// <summary>
        /// Sets the p1 period and the PeriodInEvents conditions. With kSleep, the Sleep period is
        /// used and no sleep-stage filter is added. Any other code uses the Analysis period plus
        /// that code's stage filters. Example: kREM and kPosSupine give p1 = Analysis with
        /// conditions [Supine] then [REM], followed by any extra sets such as periodic limb
        /// movement.
        /// </summary>
        private static void ApplyMarkerSleepStageAndPosition(MethodModel method, string positionArg, string sleepArg,
                                                           params IFilterDef[] extraPeriodArgs)
        {
            var otherPeriodArgs = new List<IFilterDef>();
            if (sleepArg == "kSleep")
                AddSleepPeriod(method);
            else
            {
                AddAnalysisPeriod(method);
                otherPeriodArgs.AddRange(SleepFilters(sleepArg));
            }

            AddPeriodInEventsConditions(method, PositionFilters(positionArg), otherPeriodArgs, extraPeriodArgs);
        }

        /// <summary>
        /// Dispatches remLogicStats.Resp.Name(args) calls. The marker methods read their marker
        /// type from the arguments, and the legacy index and count names fix the marker type code
        /// themselves. IndexTime measures the total duration of the selected period.
        /// DesatStatistics and DesatRelation are handed to their own parsers with the full
        /// expression.
        /// </summary>
        private MethodModel RespGeneralStatsMethod(string functionDef)
        {
            var findRespGeneralStatsMethod = new Regex(@"remLogicStats\.Resp\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            var match = findRespGeneralStatsMethod.Match(functionDef);
            if (!match.Success) return null;

            var method = match.Groups["method"].Value;
            var args = match.Groups["args"].Value;

            switch (method)
            {
                case "Count":
                    var methodCount = new Methods.MarkerCount();
                    return CreateMarkerWorkspaceMethod(methodCount, SomnoArgs.FromMarkerTypeArgs(args));
                case "Index":
                    var methodIndex = new Methods.MarkerCountPerHour();
                    return CreateMarkerWorkspaceMethod(methodIndex, SomnoArgs.FromMarkerTypeArgs(args));
                case "LongestDuration":
                    var methodLongest = new Methods.MarkerLongestDuration();
                    return CreateMarkerWorkspaceMethod(methodLongest, SomnoArgs.FromMarkerTypeArgs(args));
                case "ShortestDuration":
                    var methodShortest = new Methods.MarkerShortestDuration();
                    return CreateMarkerWorkspaceMethod(methodShortest, SomnoArgs.FromMarkerTypeArgs(args));
                case "MeanDuration":
                    var methodMean = new Methods.MarkerAverageDuration();
                    return CreateMarkerWorkspaceMethod(methodMean, SomnoArgs.FromMarkerTypeArgs(args));
                case "IndexTime":
                    var methodTotalDuration = new Methods.PeriodTotalDuration();
                    var somnoArgs = SomnoArgs.FromSleepArgs(args);
                    ApplyMarkerSleepStageAndPosition(methodTotalDuration, somnoArgs.PositionArg, somnoArgs.SleepArg);
                    return methodTotalDuration;
                // Only these legacy cases force a marker code; AHI, for example, always uses
                // kApneaHypopnea whatever the arguments contain.
                case "AHI":
                    var methodAHI = new Methods.MarkerCountPerHour();
                    var legacyArgsAHI = SomnoArgs.FromLegacyRespArgs(args, "kApneaHypopnea");
                    return CreateMarkerWorkspaceMethod(methodAHI, legacyArgsAHI);
                case "AI":
                    var methodAI = new Methods.MarkerCountPerHour();
                    var legacyArgsAI = SomnoArgs.FromLegacyRespArgs(args, "kApneaAll");
                    return CreateMarkerWorkspaceMethod(methodAI, legacyArgsAI);
                case "HI":
                    var methodHI = new Methods.MarkerCountPerHour();
                    var legacyArgsHI = SomnoArgs.FromLegacyRespArgs(args, "kHypopnea");
                    return CreateMarkerWorkspaceMethod(methodHI, legacyArgsHI);
                case "GeneralApneas":
                    var methodGeneralApneas = new Methods.MarkerCount();
                    var legacyArgsGeneralApneas = SomnoArgs.FromLegacyRespArgs(args, "kApneaGeneral");
                    return CreateMarkerWorkspaceMethod(methodGeneralApneas, legacyArgsGeneralApneas);
                case "ObstructiveApneas":
                    var methodObstructiveApneas = new Methods.MarkerCount();
                    var legacyArgsObstructiveApneas = SomnoArgs.FromLegacyRespArgs(args, "kApneaObstructive");
                    return CreateMarkerWorkspaceMethod(methodObstructiveApneas, legacyArgsObstructiveApneas);
                case "CentralApneas":
                    var methodCentralApneas = new Methods.MarkerCount();
                    var legacyArgsCentralApneas = SomnoArgs.FromLegacyRespArgs(args, "kApneaCentral");
                    return CreateMarkerWorkspaceMethod(methodCentralApneas, legacyArgsCentralApneas);
                case "MixedApneas":
                    var methodMixedApneas = new Methods.MarkerCount();
                    var legacyArgsMixedApneas = SomnoArgs.FromLegacyRespArgs(args, "kApneaMixed");
                    return CreateMarkerWorkspaceMethod(methodMixedApneas, legacyArgsMixedApneas);
                case "Hypopneas":
                    var methodHypopneas = new Methods.MarkerCount();
                    var legacyArgsHypopneas = SomnoArgs.FromLegacyRespArgs(args, "kHypopnea");
                    return CreateMarkerWorkspaceMethod(methodHypopneas, legacyArgsHypopneas);
                case "DesatStatistics":
                    return DesatStatsExtendedMethod(functionDef);
                case "DesatRelation":
                    return DesatRelationStatsMethod(functionDef);
            }

            return null;
        }

        /// <summary>
        /// Only Arousal.Count(markerType, ...) is supported, which counts markers of the given
        /// arousal type.
        /// </summary>
        private MethodModel ArousalStatsMethod(string functionDef)
        {
            var findArousalStatsMethod = new Regex(@"remLogicStats\.Arousal\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            var match = findArousalStatsMethod.Match(functionDef);
            if (!match.Success) return null;

            var method = match.Groups["method"].Value;
            var args = match.Groups["args"].Value;

            switch (method)
            {
                case "Count":
                    var methodCount = new Methods.MarkerCount();
                    return CreateMarkerWorkspaceMethod(methodCount, SomnoArgs.FromMarkerTypeArgs(args));
            }

            return null;
        }

        /// <summary>
        /// Only Sleep.Duration(...) is supported; its period, sleep and position codes are
        /// interpreted by CreateSleepWorkspaceMethod.
        /// </summary>
        private MethodModel SleepStatsMethod(string functionDef)
        {
            var findSleepStatsMethod = new Regex(@"remLogicStats\.Sleep\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            var match = findSleepStatsMethod.Match(functionDef);
            if (!match.Success) return null;

            var method = match.Groups["method"].Value;
            var args = match.Groups["args"].Value;

            switch (method)
            {
                case "Duration":
                    return CreateSleepWorkspaceMethod(functionDef, new Methods.PeriodTotalDuration(),
                                                      SomnoArgs.FromSleepArgs(args));
            }
            return null;
        }

        /// <summary>
        /// Fills m1 with the marker filters for the parsed type code, then applies period and
        /// position. It returns null when the arguments are missing or the code yields no filters.
        /// </summary>
        private MethodModel CreateMarkerWorkspaceMethod(MethodModel method, SomnoArgs args)
        {
            if (args == null || args.MarkerTypeArg == null)
                return null;

            var markerFilters = MarkerFilters(args.MarkerTypeArg);
            if (!markerFilters.Any())
                return null;

            method.Arguments.Set(
                new MethodArgument(
                    method.Uid,
                    "m1",
                    MethodArgument.ArgType.Marker,
                    markerFilters.Select(fd => fd.AsFilterDefinition()).ToArray()
                    )
                );

            ApplyMarkerSleepStageAndPosition(method, args.PositionArg, args.SleepArg);
            return method;
        }

        /// <summary>
        /// Adds one PeriodInEvents condition per non-empty filter set; the filters inside a set
        /// share a single m1 argument. Empty sets, which come from unknown codes, are skipped, so
        /// an unknown code silently drops that constraint.
        /// </summary>
        private static void AddPeriodInEventsConditions(MethodModel method, params IEnumerable<IFilterDef>[] filterSets)
        {
            foreach (var fset in filterSets.Where(fset => fset.Any()))
            {
                var condMarkerInPeriod = method.Conditions.ActivateNew<Conditions.PeriodInEvents>();
                method.Arguments.Set(new MethodArgument(condMarkerInPeriod, "m1", MethodArgument.ArgType.Marker,
                                                   fset.Select(arg => arg.AsFilterDefinition()).ToArray()));
            }
        }

        /// <summary>
        /// Both period helpers write p1. When both are called on one model, the later call wins,
        /// assuming Arguments.Set replaces an existing argument of the same name.
        /// </summary>
        private static void AddAnalysisPeriod(MethodModel method)
        {
            method.Arguments.Set(new MethodArgument(method.Uid, "p1", MethodArgument.ArgType.Period,
                                                    BraneRix.ParameterLibrary.Periods.NamedPeriods.Analysis.Name));
        }

        private static void AddSleepPeriod(MethodModel method)
        {
            method.Arguments.Set(new MethodArgument(method.Uid, "p1", MethodArgument.ArgType.Period, BraneRix.ParameterLibrary.Periods.NamedPeriods.Sleep.Name));
        }

        /// <summary>
        /// Chooses the period from the period code. kFromAnalysisStart selects Analysis and
        /// kFromSleepOnset selects Sleep; any other code returns null.
        /// </summary>
        private MethodModel CreateSleepWorkspaceMethod(string name, MethodModel method, SomnoArgs args)
        {
            if (args == null) return null;
            switch (args.PeriodArg)
            {
                case "kFromAnalysisStart":
                    AddAnalysisPeriod(method);
                    break;
                case "kFromSleepOnset":
                    AddSleepPeriod(method);
                    break;
                default:
                    return null;
            }

            var positionFilters = new List<IFilterDef>(PositionFilters(args.PositionArg));

            var sleepFilters = new List<IFilterDef>();
            // The sleep filter is left out only for kAll combined with kFromSleepOnset. Every
            // other combination, including kAll from analysis start, adds a condition.
            if (args.SleepArg != "kAll" || args.PeriodArg != "kFromSleepOnset")
                sleepFilters.AddRange(SleepFilters(args.SleepArg));

            // Unlike ApplyMarkerSleepStageAndPosition, this method adds the sleep set before the
            // position set.
            AddPeriodInEventsConditions(method, sleepFilters, positionFilters);
            return method;
        }

        /// <summary>
        /// Maps a marker type code to filter definitions. Most codes give one filter,
        /// kApneaHypopnea gives two and unknown codes give none. kArousalCustom and kArousalGeneral
        /// map to the same filter.
        /// </summary>
        private static IEnumerable<IFilterDef> MarkerFilters(string markerTypeArg)
        {
            switch (markerTypeArg)
            {
                case "kArousalAll":
                    yield return Types.Arousal;
                    break;

                case "kArousalCustom":
                    yield return FullTypes.Arousal.Default;
                    break;

                case "kArousalRERA":
                    yield return FullTypes.RERA.Default;
                    break;

                case "kArousalLimbMovement":
                    yield return FullTypes.Arousal.LimbMovement;
                    break;

                case "kArousalSpontaneous":
                    yield return FullTypes.Arousal.Spontaneous;
                    break;

                case "kArousalRespiratory":
                    yield return FullTypes.Arousal.Respiratory;
                    break;

                case "kArousalGeneral":
                    yield return FullTypes.Arousal.Default;
                    break;

                case "kArousalApnea":
                    yield return FullTypes.Arousal.Apnea;
                    break;

                case "kArousalHypopnea":
                    yield return FullTypes.Arousal.Hypopnea;
                    break;

                case "kArousalPLM":
                    yield return FullTypes.Arousal.PLM;
                    break;

                case "kArousalSnore":
                    yield return FullTypes.Arousal.Snore;
                    break;

                case "kApneaObstructive":
                    yield return FullTypes.Apnea.Obstructive;
                    break;

                case "kApneaCentral":
                    yield return FullTypes.Apnea.Central;
                    break;

                case "kApneaMixed":
                    yield return FullTypes.Apnea.Mixed;
                    break;

                case "kApneaGeneral":
                    yield return FullTypes.Apnea.Default;
                    break;

                case "kHypopnea":
                    yield return Types.Hypopnea;
                    break;

                case "kApneaAll":
                    yield return Types.Apnea;
                    break;

                case "kApneaHypopnea":
                    yield return Types.Apnea;
                    yield return Types.Hypopnea;
                    break;
            }
        }

        /// <summary>
        /// Maps a sleep code to stage filters. kSWS yields S3 and S4, kNREM yields S1 to S4 and
        /// kSleep adds REM to those. kS0 maps to Wake, and unknown codes yield nothing.
        /// </summary>
        private static IEnumerable<IFilterDef> SleepFilters(string sleepArg)
        {
            switch (sleepArg)
            {
                case "kAll":
                    yield return Types.Sleep;
                    break;

                case "kREM":
                    yield return FullTypes.Sleep.REM;
                    break;

                case "kS0":
                    yield return FullTypes.Sleep.Wake;
                    break;

                case "kS1":
                    yield return FullTypes.Sleep.S1;
                    break;

                case "kS2":
                    yield return FullTypes.Sleep.S2;
                    break;

                case "kS3":
                    yield return FullTypes.Sleep.S3;
                    break;

                case "kS4":
                    yield return FullTypes.Sleep.S4;
                    break;

                case "kSWS":
                    yield return FullTypes.Sleep.S3;
                    yield return FullTypes.Sleep.S4;
                    break;

                case "kSleep":
                    yield return FullTypes.Sleep.S1;
                    yield return FullTypes.Sleep.S2;
                    yield return FullTypes.Sleep.S3;
                    yield return FullTypes.Sleep.S4;
                    yield return FullTypes.Sleep.REM;
                    break;

                case "kNREM":
                    yield return FullTypes.Sleep.S1;
                    yield return FullTypes.Sleep.S2;
                    yield return FullTypes.Sleep.S3;
                    yield return FullTypes.Sleep.S4;
                    break;
            }
        }

        /// <summary>
        /// Maps a position code to position filters. kPosNSupine yields left, right and prone, and
        /// kPosNUpright yields every listed position except upright. Unknown codes yield nothing.
        /// </summary>
        private static IEnumerable<IFilterDef> PositionFilters(string positionArg)
        {
            switch (positionArg)
            {
                case "kPosAll":
                    yield return Types.Position;
                    break;

                case "kPosLeft":
                    yield return FullTypes.Position.Left;
                    break;

                case "kPosRight":
                    yield return FullTypes.Position.Right;
                    break;

                case "kPosProne":
                    yield return FullTypes.Position.Prone;
                    break;

                case "kPosSupine":
                    yield return FullTypes.Position.Supine;
                    break;

                case "kPosUnknown":
                    yield return FullTypes.Position.Unknown;
                    break;

                case "kPosNSupine":
                    yield return FullTypes.Position.Left;
                    yield return FullTypes.Position.Right;
                    yield return FullTypes.Position.Prone;
                    break;

                case "kPosNUpright":
                    yield return FullTypes.Position.Left;
                    yield return FullTypes.Position.Right;
                    yield return FullTypes.Position.Prone;
                    yield return FullTypes.Position.Supine;
                    yield return FullTypes.Position.Unknown;
                    break;

                case "kPosUpright":
                    yield return FullTypes.Position.Upright;
                    break;
            }
        }

        /// <summary>
        /// Resolves remLogicStats.PatientInfo.X by looking up the entire text after the prefix in
        /// the map. Unknown names return null, which lets the method parsers try next.
        /// </summary>
        private IWorkspaceParameter PatientInfoParameter(IParameters parameters, string functionDef)
        {
            var findEsStatInfoFunctions =
                new Regex(@"remLogicStats\.PatientInfo\.(?<method>.+)$");
            var match = findEsStatInfoFunctions.Match(functionDef);
            if (!match.Success) return null;

            var fn = match.Groups["method"].Value;
            if (_esStatFunctionMap.ContainsKey(fn))
                return parameters.Get(_esStatFunctionMap[fn]);

            return null;
        }

        /// <summary>
        /// Resolves a definition containing an ESStatInfoUtils_ call to an existing parameter. Only
        /// the three ESStatInfoUtils_ keys can match here, and the call's arguments are not used.
        /// </summary>
        private IWorkspaceParameter ParseEsStatInfo(IParameters parameters, string definition)
        {
            var findEsFunction = new Regex(EsStatInfoPattern);
            var match = findEsFunction.Match(definition);
            if (!match.Success) return null;

            var fn = match.Groups["function"].Value;

            if (_esStatFunctionMap.ContainsKey(fn))
                return parameters.Get(_esStatFunctionMap[fn]);

            return null;
        }

        #endregion
    }
}
