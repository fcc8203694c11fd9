/*
 * Turns report definition strings into parameters. A definition naming an ESStatInfoUtils
 * function, or a Format(...) expression that wraps a remLogicStats call, resolves either to an
 * existing patient-info parameter from the supplied collection or to a newly built statistics
 * method wrapped as a custom workspace parameter. Parse tries the ESStatInfoUtils pattern first,
 * then ParseFormat, which extracts the inner call and hands it to ConvertToParameter. That method
 * checks patient info, then offers the call to a fixed, ordered list of regex-based recognisers
 * and keeps the first non-null method. Each recogniser picks a method class from the call's member
 * name and fills in its marker, signal and period arguments and conditions through shared helpers
 * that turn sleep-stage, position and marker-type tokens into filter sets. Parse swallows any
 * exception raised along the way and then returns null.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.ParameterLibrary.Models.Conditions;
using Lorvitor.ParameterLibrary.Models.Methods;
using Lorvitor.ParameterLibrary.Periods;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

// Argument and method kinds under the parameter library's names: MARKER_FILTER->Marker, BUILTIN_PERIOD->Period,
// SIGNAL->Signal, INT (a window in seconds)->Seconds, NUMBER/RANKED_DECIMAL->Value, MethodModelType
// VALUE/MARKER/PERIOD->Signal/Marker/Period, MethodOutputType TIME->Duration.
namespace Lorvitor.ApplicationModel.ParameterLibrary.Parsers
{
    /// <summary>
    /// Parses a definition string that has format ESReportsDefinition::const()
    /// and attempts to recover a parameter for it. Also parses functions from SNE Scripts 
    /// beginning with remLogicStats::
    /// </summary>
    /// <remarks>
    /// SNE scripts contain javascript expressions referring to the functions contained in the
    /// file remLogicStats.js in the Phoenix source code.
    /// </remarks>
    internal class SomnoDefinitionParser : IParameterDefinitionParser
    {
        /// <summary>
        /// Captures an ESStatInfoUtils_ function name, then a single argument made of characters
        /// other than parentheses, commas and pipes, then an optional quoted second argument after
        /// a comma. For ESStatInfoUtils_PatientHeight(height) the function group is
        /// ESStatInfoUtils_PatientHeight, and that name is all ParseEsStatInfo needs for its
        /// lookup.
        /// </summary>
        private const string EsStatInfoPattern =
                    @"(?<function>ESStatInfoUtils_(\w|\d)+)" +
                    // Parse parameters with content capturing
                    @"\((?<content>[^(\)|,)]+)" +
                    // String parameters with optional output format
                    @"(\s*,\s*\""(?<format>)[^\""]+\"")" +
                    @"?\)";



        // Mapping of identifiers in remLogicStats.PatientInfo to Lorvitor Phoenix parameters
        private readonly Dictionary<string, string> _esStatFunctionMap;

        /// <summary>
        /// Both managers are used only to build the description text of parameters created in
        /// AsFormattedParameter.
        /// </summary>
        private readonly IEventManager _eventManager;
        private readonly ISignalTypeManager _signalTypeManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="SomnoDefinitionParser"/> class.
        /// </summary>
        /// <param name="eventManager">Manages recorded events.</param>
        /// <param name="signalTypeManager">Manages recorded signal types</param>
        public SomnoDefinitionParser(IEventManager eventManager, ISignalTypeManager signalTypeManager)
        {
            // One table serves two lookups. ParseEsStatInfo matches the ESStatInfoUtils_ keys
            // against a function name, and PatientInfoParameter matches the other keys against the
            // text after remLogicStats.PatientInfo. For that reason FullName(False) and
            // FullName(True) must be written with their parentheses exactly as a script writes
            // them. The values are names passed to IParameters.Get.
            _esStatFunctionMap = new Dictionary<string, string>();
            _esStatFunctionMap["ESStatInfoUtils_GenderAsText"] = "SubjectGender";
            _esStatFunctionMap["ESStatInfoUtils_PatientHeight"] = "SubjectHeight";
            _esStatFunctionMap["ESStatInfoUtils_PatientWeight"] = "SubjectWeight";
            _esStatFunctionMap["Age"] = "SubjectAge";
            _esStatFunctionMap["BMI"] = "SubjectBMI";
            _esStatFunctionMap["City"] = "SubjectCity";
            _esStatFunctionMap["DateOfBirth"] = "SubjectDOB";
            _esStatFunctionMap["Email"] = "SubjectEmail";
            _esStatFunctionMap["FullName(False)"] = "SubjectName";
            _esStatFunctionMap["FullName(True)"] = "SubjectNameUS";
            _esStatFunctionMap["HomePhone"] = "SubjectPhone";
            _esStatFunctionMap["ID"] = "SubjectID";
            _esStatFunctionMap["State"] = "SubjectState";

            _eventManager = eventManager;
            _signalTypeManager = signalTypeManager;
        }

        /// <summary>
        /// Parses the specified parameters in order to find a definition.
        /// </summary>
        /// <param name="parameters">
        /// Parameters that may contain a specific definition.
        /// </param>
        /// <param name="definition">
        /// String containing the parameter definition.
        /// </param>
        /// <returns>
        /// Returns an instance of a parameter.
        /// </returns>
        public IParameter Parse(IParameters parameters, string definition)
        {
            IParameter parameter = null;
            // The ?? chain stops at the first recogniser that yields a parameter. An exception
            // anywhere below ends the whole attempt, so later recognisers are not tried and null
            // is returned. One example is an index error when a script call has fewer arguments
            // than a recogniser reads.
            try
            {
                // Example definition referring to current gender which would be mapped to one of the patient info parameters
                // "ESStatInfoUtils_GenderAsText(current_info_value_gender)"
                // Definitions for the subject name may contain a Lua script, which is currently not parsable.
                parameter = ParseEsStatInfo(parameters, definition)
                    // If this isn't a ESReportsDefinition::const() item, try our best to recover a sne Script parameter
                    ?? ParseFormat(parameters, definition);
            }
            catch
            {
                // For now, ignore parameters we cannot parse.
            }

            return parameter;
        }
        /// <summary>
        /// Attempts to parse a re_m logic expression of the for Format(&lt;somnoscript&gt;,format).
        /// </summary>
        /// <param name="parameters">List of parameters available for reference into the <see cref="IParameters"/> list.</param>
        /// <param name="definition">The sne script to parse.</param>
        /// <returns>When succssfully parses, will return an <see cref="IParameter"/>. Otherwise, null.</returns>
        IParameter? ParseFormat(IParameters parameters, string definition)
        {
            // RightToLeft evaluates the pattern from the end of the string, so the optional quoted
            // format argument is tried before the greedy function group can absorb it. For
            // Format(remLogicStats.Sleep.Duration(kAll, kPosAll, kFromSleepOnset), "0") the
            // function group is the inner Duration call. The $ anchor requires the definition to
            // end with the closing parenthesis.
            var formatRegex = new Regex(
                                "Format\\((?<function>.+)" +
                                "(\\,\\s*\\\"(?<format>[^\\\"]+)\\\")?\\)$"
                                , RegexOptions.RightToLeft);
            Match regMatch = formatRegex.Match(definition);

            // A definition not shaped as Format(...) is not a script expression this path handles,
            // so null goes back to Parse.
            if (!regMatch.Success)
            {
                return null;
            }

            string function = regMatch.Groups["function"].Value;

            return ConvertToParameter(parameters, function);
        }

        /// <summary>
        /// Patient info is checked first and yields an existing parameter from the collection
        /// rather than a new one. Otherwise the recognisers run in the listed order. Because Select
        /// is lazy and FirstOrDefault stops at the first non-null result, no recogniser runs after
        /// one succeeds. Patterns overlap, so order and argument counts keep them apart:
        /// SaO2StatsMethod takes two arguments and SaO2DurationRangeStatsMethod takes four.
        /// LmStatsMethod matches any PLM member ending in a call but accepts only LM, which leaves
        /// the other members to the PLM recognisers after it.
        /// </summary>
        IParameter? ConvertToParameter(IParameters parameters, string functionDef)
        {
            // Patient Info first
            IParameter? patientInfo = PatientInfoParameter(parameters, functionDef);
            if (patientInfo != null)
            {
                return patientInfo;
            }
            // Convert SNE Scrips remLogicStats statements to Methods
            MethodModel method = new Func<string, MethodModel>[]
                {
                    SleepStatsMethod,
                    ArousalStatsMethod,
                    RespGeneralStatsMethod,
                    DesatStatsMethod,
                    DesatStatsExtendedMethod,
                    DesatRelationStatsMethod,
                    SaO2StatsMethod,
                    SaO2DurationRangeStatsMethod,
                    Co2StatsMethod,
                    HeartRateStatsMethod,
                    LmStatsMethod,
                    LmInfoStatsMethod,
                    PlmInfoStatsMethod,
                    PlmIndexMethod,
                    PlmLmIndexMethod,
                    PlmLmAssociationMethod
                }
                .Select(m => m.Invoke(functionDef))
                .FirstOrDefault(p => p != null);

            // Only a recognised method is wrapped; null here means no recogniser accepted the
            // call.
            return method != null ? AsFormattedParameter(method) : null;
        }

        private IParameter AsFormattedParameter(MethodModel method)
        {
            // Duration outputs get a display format before wrapping: minutes for signal and marker
            // methods, seconds for period methods. Other combinations get no SetFormat call.
            if (method.Type == MethodModelType.Signal && method.OutputType == MethodOutputType.Duration)
            {
                method.Arguments.SetFormat<Lorvitor.ParameterLibrary.Models.Formats.MinutesFormat>();
            }
            else if (method.Type == MethodModelType.Marker && method.OutputType == MethodOutputType.Duration)
            {
                method.Arguments.SetFormat<Lorvitor.ParameterLibrary.Models.Formats.MinutesFormat>();
            }
            else if (method.Type == MethodModelType.Period && method.OutputType == MethodOutputType.Duration)
            {
                method.Arguments.SetFormat<Lorvitor.ParameterLibrary.Models.Formats.SecondsFormat>();
            }
            // The description is computed from the finished method, so every argument and
            // condition must already be set when this runs.
            return new CustomWorkspaceParameter(new CustomParameter(method) { Description = ParameterHelper.CreateDescriptionForParameter(method, _eventManager, _signalTypeManager) }, true);
        }

        /// <summary>
        /// Counts limb movement markers for remLogicStats.PLM.LMAssociation(...). The arguments
        /// come as association, PLM connection, sleep stage, position. LMInfo reads its arguments
        /// as sleep, connection, position, association, and LMIndex as sleep, position, connection,
        /// association. The pattern has no end anchor, so text after the closing parenthesis is
        /// allowed.
        /// </summary>
        MethodModel? PlmLmAssociationMethod(string functionDef)
        {
            Match regex = Regex.Match(functionDef, @"remLogicStats\.PLM\.LMAssociation\((?<args>[^\)]+)\)");
            if (!regex.Success)
            {
                return null;
            }
            MarkerCount method = new MarkerCount();
            method.Arguments.Set(new MethodArgument(method.Uid, "m1",
                MethodArgument.ArgType.Marker, FullTypes.LimbMovement.Default.AsFilterDefinition()));
            // Splitting on commas and trimming "kPLMWithArousal, WithPLM, kNREM, kPosAll" gives
            // four tokens. There is no count check, so fewer than four tokens make the indexing
            // below throw, which Parse turns into null.
            string[] args = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();

            string association = args[0];
            string plmConnection = args[1];
            string sleepArg = args[2];
            string positionArg = args[3];

            ApplyPlmAssociation(method, association);
            ApplyMarkerSleepStagePositionAndPlmConnection(method, sleepArg, positionArg, plmConnection);
            return method;
        }

        MethodModel? LmInfoStatsMethod(string functionDef)
        {
            // Handles remLogicStats.PLM.LMInfo(...).Member, with the member taken as everything
            // after the last call up to the end of the string. Number counts limb movement
            // markers, and Mean, Min and Max give their average, shortest and longest duration.
            Match regex = Regex.Match(functionDef, @"remLogicStats\.PLM\.LMInfo\((?<args>[^\)]+)\)\.(?<method>.+)$");
            if (!regex.Success)
            {
                return null;
            }

            MethodModel? method = null;
            switch (regex.Groups["method"].Value)
            {
                case "Number":
                    method = new MarkerCount();
                    break;
                case "Mean":
                    method = new MarkerAverageDuration();
                    break;
                case "Min":
                    method = new MarkerShortestDuration();
                    break;
                case "Max":
                    method = new MarkerLongestDuration();
                    break;
            }
            // Unsupported members stop here, before any argument is set.
            if (method == null)
            {
                return null;
            }
            method.Arguments.Set(new MethodArgument(method.Uid, "m1",
                MethodArgument.ArgType.Marker, FullTypes.LimbMovement.Default.AsFilterDefinition()));
            // Arguments are read as sleep stage, PLM connection, position, association; fewer than
            // four throw.
            string[] args = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();

            string sleepArg = args[0];
            string plmConnection = args[1];
            string positionArg = args[2];
            string association = args[3];

            ApplyPlmAssociation(method, association);
            ApplyMarkerSleepStagePositionAndPlmConnection(method, sleepArg, positionArg, plmConnection);
            return method;
        }

        /// <summary>
        /// WithPLM passes the periodic limb movement type as an extra filter set, which adds
        /// another PeriodInEvents condition on periodic limb movements. Any other value, including
        /// an unrecognised one, adds none. This helper takes sleep before position, while the
        /// helper it calls takes position before sleep.
        /// </summary>
        private static void ApplyMarkerSleepStagePositionAndPlmConnection(MethodModel method, string sleepArg, string positionArg, string plmConnection)
        {
            if (plmConnection == "WithPLM")
            {
                ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg, FullTypes.LimbMovement.Periodic);
            }
            else
            {
                ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
            }
        }

        private static void ApplyPlmAssociation(MethodModel method, string association)
        {
            // Each association activates a new condition and binds its arguments to the id that
            // ActivateNew returns, not to method.Uid: m1 holds the related marker type and s1 a
            // ten-second window. kPLMNoAssociation activates two conditions, which exclude
            // movements followed by an arousal and movements preceded by an apnea. An unrecognised
            // token adds no condition, just as kPLMAll does.
            switch (association)
            {
                case "kPLMAll":
                    break; // No conditions
                case "kPLMWithArousal":
                    string withArousalMarkerCondition = method.Conditions.ActivateNew<MarkerIsFollowedBy>();
                    method.Arguments.Set(new MethodArgument(withArousalMarkerCondition, "m1",
                    MethodArgument.ArgType.Marker, Lorvitor.ComponentModel.Types.Arousal.AsFilterDefinition()));
                    method.Arguments.Set(new MethodArgument(withArousalMarkerCondition, "s1",
                    MethodArgument.ArgType.Seconds, "10"));
                    break;
                case "kPLMFollowingApnea":
                    string afterApnea = method.Conditions.ActivateNew<MarkerIsPrecededBy>();
                    method.Arguments.Set(new MethodArgument(afterApnea, "m1",
                    MethodArgument.ArgType.Marker, Lorvitor.ComponentModel.Types.Apnea.AsFilterDefinition()));
                    method.Arguments.Set(new MethodArgument(afterApnea, "s1",
                    MethodArgument.ArgType.Seconds, "10"));
                    break;
                case "kPLMNoAssociation":
                    string noArousal = method.Conditions.ActivateNew<MarkerIsNotFollowedBy>();
                    method.Arguments.Set(new MethodArgument(noArousal, "m1",
                   MethodArgument.ArgType.Marker, Lorvitor.ComponentModel.Types.Arousal.AsFilterDefinition()));
                    method.Arguments.Set(new MethodArgument(noArousal, "s1",
                    MethodArgument.ArgType.Seconds, "10"));
                    string noApnea = method.Conditions.ActivateNew<MarkerIsNotPrecededBy>();
                    method.Arguments.Set(new MethodArgument(noApnea, "m1",
                   MethodArgument.ArgType.Marker, Lorvitor.ComponentModel.Types.Apnea.AsFilterDefinition()));
                    method.Arguments.Set(new MethodArgument(noApnea, "s1",
                    MethodArgument.ArgType.Seconds, "10"));
                    break;
            }
        }

        MethodModel? PlmLmIndexMethod(string functionDef)
        {
            // LMIndex yields limb movement markers per hour. Unlike the other PLM recognisers it
            // checks for exactly four arguments, read as sleep stage, position, PLM connection,
            // association.
            Match regex = Regex.Match(functionDef, @"remLogicStats\.PLM\.LMIndex\((?<args>[^\)]+)\)$");
            if (!regex.Success)
            {
                return null;
            }
            MarkerCountPerHour method = new MarkerCountPerHour();
            method.Arguments.Set(new MethodArgument(method.Uid, "m1",
                MethodArgument.ArgType.Marker, FullTypes.LimbMovement.Default.AsFilterDefinition()));
            string[] args = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();
            // The count is checked after m1 is set, so a rejected call discards the partly built
            // method and returns null.
            if (args.Length != 4)
            {
                return null;
            }
            string sleepArg = args[0];
            string positionArg = args[1];
            string plmConnection = args[2];
            string association = args[3];

            ApplyPlmAssociation(method, association);
            ApplyMarkerSleepStagePositionAndPlmConnection(method, sleepArg, positionArg, plmConnection);
            return method;
        }

        MethodModel? PlmIndexMethod(string functionDef)
        {
            // PLMIndex counts periodic limb movement markers per hour. Only the first two
            // arguments, sleep stage and position, are read; extra ones are ignored and fewer than
            // two throw.
            Match regex = Regex.Match(functionDef, @"remLogicStats\.PLM\.PLMIndex\((?<args>[^\)]+)\)$");
            if (!regex.Success)
            {
                return null;
            }
            MarkerCountPerHour method = new MarkerCountPerHour();
            method.Arguments.Set(new MethodArgument(method.Uid, "m1",
                MethodArgument.ArgType.Marker, FullTypes.LimbMovement.Periodic.AsFilterDefinition()));

            string[] args = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();

            string sleepArg = args[0];
            string positionArg = args[1];

            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
            return method;
        }

        MethodModel? PlmInfoStatsMethod(string functionDef)
        {
            // Uses the same member dispatch as LmInfoStatsMethod, but over periodic limb movement
            // markers. Only sleep stage and position are taken from the arguments, and no
            // association or connection handling applies.
            Match regex = Regex.Match(functionDef, @"remLogicStats\.PLM\.PLMInfo\((?<args>[^\)]+)\)\.(?<method>.+)$");
            if (!regex.Success)
            {
                return null;
            }

            MethodModel? method = null;
            switch (regex.Groups["method"].Value)
            {
                case "Number":
                    method = new MarkerCount();
                    break;
                case "Mean":
                    method = new MarkerAverageDuration();
                    break;
                case "Min":
                    method = new MarkerShortestDuration();
                    break;
                case "Max":
                    method = new MarkerLongestDuration();
                    break;
            }
            if (method == null)
            {
                return null;
            }
            method.Arguments.Set(new MethodArgument(method.Uid, "m1",
                MethodArgument.ArgType.Marker, FullTypes.LimbMovement.Periodic.AsFilterDefinition()));
            string[] args = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();

            string sleepArg = args[0];
            string positionArg = args[1];

            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
            return method;
        }

        MethodModel? LmStatsMethod(string functionDef)
        {
            // The member is any run of characters before the first parenthesis, so calls such as
            // LMIndex(...) also match here. Only LM is handled; anything else returns null so
            // later recognisers can try.
            Match regex = Regex.Match(functionDef, @"remLogicStats.PLM\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            if (!regex.Success)
            {
                return null;
            }

            string[] args = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();

            MethodModel? method = null;
            switch (regex.Groups["method"].Value)
            {
                case "LM":
                    // LM needs exactly three arguments: sleep stage, PLM connection, position. The
                    // connection handling below repeats
                    // ApplyMarkerSleepStagePositionAndPlmConnection inline.
                    if (args.Length != 3)
                    {
                        return null;
                    }
                    method = new MarkerCount();
                    method.Arguments.Set(new MethodArgument(method.Uid, "m1",
                       MethodArgument.ArgType.Marker, FullTypes.LimbMovement.Default.AsFilterDefinition()));

                    string sleepArg = args[0];
                    string plmConnection = args[1];
                    string positionArg = args[2];
                    if (plmConnection == "WithPLM")
                    {
                        ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg, FullTypes.LimbMovement.Periodic);
                    }
                    else
                    {
                        ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
                    }
                    break;
            }
            if (method == null)
            {
                return null;
            }
            return method;
        }

        MethodModel? HeartRateStatsMethod(string functionDef)
        {
            // Requires exactly two arguments, sleep stage then position, and maps Max, Min and
            // Average to the maximum, minimum and average of the HeartRate signal; other members
            // return null. For example, remLogicStats.HeartRateStatistics.Average(kREM,
            // kPosSupine) averages over the Analysis period restricted to REM and supine.
            Match regex = Regex.Match(functionDef, @"remLogicStats\.HeartRateStatistics\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            if (!regex.Success)
            {
                return null;
            }

            string[] args = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();

            if (args.Length != 2)
            {
                return null;
            }

            string sleepArg = args[0];
            string positionArg = args[1];

            MethodModel? method = null;
            switch (regex.Groups["method"].Value)
            {
                case "Max":
                    method = new SignalMaximumValue();
                    break;
                case "Min":
                    method = new SignalMinimumValue();
                    break;
                case "Average":
                    method = new SignalAverageValue();
                    break;
            }
            if (method == null)
            {
                return null;
            }

            method.Arguments.Set(new MethodArgument(method.Uid, "s1",
               MethodArgument.ArgType.Signal, "HeartRate"));

            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
            return method;
        }

        MethodModel? Co2StatsMethod(string functionDef)
        {
            // Same shape as HeartRateStatsMethod but on the CO2 signal, with the member names
            // Highest, Lowest and Mean.
            Match regex = Regex.Match(functionDef, @"remLogicStats\.CO2\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            if (!regex.Success)
            {
                return null;
            }

            string[] args = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();

            if (args.Length != 2)
            {
                return null;
            }

            string sleepArg = args[0];
            string positionArg = args[1];

            MethodModel? method = null;
            switch (regex.Groups["method"].Value)
            {
                case "Highest":
                    method = new SignalMaximumValue();
                    break;
                case "Lowest":
                    method = new SignalMinimumValue();
                    break;
                case "Mean":
                    method = new SignalAverageValue();
                    break;
            }
            if (method == null)
            {
                return null;
            }

            method.Arguments.Set(new MethodArgument(method.Uid, "s1",
               MethodArgument.ArgType.Signal, "CO2"));

            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
            return method;
        }

        MethodModel? SaO2DurationRangeStatsMethod(string functionDef)
        {
            // Four arguments, read as lower saturation bound, upper saturation bound, sleep stage
            // and position, give the total time the Saturation signal spends within both bounds.
            // The member name is never checked, so any SaO2 call with four arguments lands here.
            // Two-argument calls have already been taken by SaO2StatsMethod.
            Match regex = Regex.Match(functionDef
                , @"remLogicStats\.SaO2\.(?<method>[^\(]+)" +
                    @"\((?<args>[^\)]+)\)(\s*\/\s*(?<den>\d+))?$");
            if (!regex.Success)
            {
                return null;
            }

            string[] args = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();

            if (args.Length != 4)
            {
                return null;
            }

            string minArg = args[0];
            string maxArg = args[1];
            string sleepArg = args[2];
            string positionArg = args[3];

            MethodModel method = new SignalTotalDuration();
            method.Arguments.Set(new MethodArgument(method.Uid, "s1",
               MethodArgument.ArgType.Signal, "Saturation"));

            // Two separate conditions make the range inclusive at both ends: with bounds 90 and
            // 100, a value v counts when 90 <= v <= 100.
            string valuesSegmentMin = method.Conditions.ActivateNew<SignalValuesGreaterOrEqual>();
            method.Arguments.Set(new MethodArgument(valuesSegmentMin, "v1",
               MethodArgument.ArgType.Value, minArg));
            string valuesSegmentMax = method.Conditions.ActivateNew<SignalValuesLessOrEqual>();
            method.Arguments.Set(new MethodArgument(valuesSegmentMax, "v1",
               MethodArgument.ArgType.Value, maxArg));

            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
            return method;
        }

        MethodModel? SaO2StatsMethod(string functionDef)
        {
            // Two arguments, sleep stage then position; Mean, Lowest and Highest map to the
            // average, minimum and maximum of the Saturation signal, and other members return
            // null.
            Match regex = Regex.Match(functionDef, @"remLogicStats\.SaO2\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            if (!regex.Success)
            {
                return null;
            }

            string[] args = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();

            if (args.Length != 2)
            {
                return null;
            }

            string sleepArg = args[0];
            string positionArg = args[1];

            MethodModel? method = null;
            switch (regex.Groups["method"].Value)
            {
                case "Mean":
                    method = new SignalAverageValue();
                    break;
                case "Lowest":
                    method = new SignalMinimumValue();
                    break;
                case "Highest":
                    method = new SignalMaximumValue();
                    break;
            }
            if (method == null)
            {
                return null;
            }

            method.Arguments.Set(new MethodArgument(method.Uid, "s1",
               MethodArgument.ArgType.Signal, "Saturation"));

            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
            return method;
        }

        MethodModel? DesatStatsMethod(string functionDef)
        {
            // Works over oxygen saturation drop markers on the Saturation signal, with two
            // arguments: sleep stage, then position. AverageFall, LowestFall and AverageAbsFall
            // pick per-epoch drop or minimum statistics.
            Match regex = Regex.Match(functionDef, @"remLogicStats\.DesatStatistics\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            if (!regex.Success)
            {
                return null;
            }

            string[] args = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();

            if (args.Length != 2)
            {
                return null;
            }

            string sleepArg = args[0];
            string positionArg = args[1];

            MethodModel? method = null;
            switch (regex.Groups["method"].Value)
            {
                case "AverageFall":
                    method = new SignalEpochAverageDrop();
                    break;
                case "LowestFall":
                    method = new SignalEpochMinDrop();
                    break;
                case "AverageAbsFall":
                    method = new SignalEpochAverageMin();
                    break;
                case "LowestAbsFall":
                    method = new SignalMinimumValue();
                    break;

            }
            // LowestAbsFall is matched by the switch but returns null here, so no parameter is
            // built for it.
            if (regex.Groups["method"].Value == "LowestAbsFall")
            {
                return null;
            }

            method.Arguments.Set(new MethodArgument(method.Uid, "m1",
               MethodArgument.ArgType.Marker, FullTypes.OxygenSaturation.Drop.AsFilterDefinition()));

            method.Arguments.Set(new MethodArgument(method.Uid, "s1",
               MethodArgument.ArgType.Signal, "Saturation"));

            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);
            return method;
        }

        MethodModel? DesatStatsExtendedMethod(string functionDef)
        {
            // Handles DesatStatistics.Member(min, max, sleep, position).Property. The property
            // picks the statistic over drop markers: Duration gives total duration, Count gives a
            // count and Index gives a count per hour. The member picks how min and max restrict
            // each drop. For example, remLogicStats.DesatStatistics.Fall(3, 100, kNREM,
            // kPosAll).Index gives drops per hour with a fall of at least 3 and at most 100, in
            // the Analysis period, within S1 to S4 and in any position.
            Match regex = Regex.Match(functionDef
                , @"remLogicStats.DesatStatistics." +
                  @"(?<method>[^\(]+)" +
                  @"\((?<args>[^\)]+)\)\." +
                  @"(?<property>.+)$");
            if (!regex.Success)
            {
                return null;
            }

            string[] args = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();

            if (args.Length != 4)
            {
                return null;
            }

            string minArg = args[0];
            string maxArg = args[1];
            string sleepArg = args[2];
            string positionArg = args[3];

            MethodModel? method = null;
            switch (regex.Groups["property"].Value)
            {
                case "Duration":
                    method = new MarkerTotalDuration();
                    break;
                case "Count":
                    method = new MarkerCount();
                    break;
                case "Index":
                    method = new MarkerCountPerHour();
                    break;
            }
            if (method == null)
            {
                return null;
            }

            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);

            method.Arguments.Set(new MethodArgument(method.Uid, "m1",
               MethodArgument.ArgType.Marker, FullTypes.OxygenSaturation.Drop.AsFilterDefinition()));

            // AbsFall bounds the marker's minimum value, and Fall bounds the size of the drop. Any
            // other member returns null even after the work above, and the method is discarded.
            if (regex.Groups["method"].Value == "AbsFall")
            {
                string absolutePeakValMarkerCondtion = method.Conditions.ActivateNew<MarkerMinValueAtLeast>();
                method.Arguments.Set(new MethodArgument(absolutePeakValMarkerCondtion, "v1",
                   MethodArgument.ArgType.Value, minArg));
                string absolutePeakValMarkerCondtionMax = method.Conditions.ActivateNew<MarkerMinValueUpTo>();
                method.Arguments.Set(new MethodArgument(absolutePeakValMarkerCondtionMax, "v1",
                   MethodArgument.ArgType.Value, maxArg));
            }
            else if (regex.Groups["method"].Value == "Fall")
            {
                string peakToFallCondition = method.Conditions.ActivateNew<MarkerDropAtLeast>();
                method.Arguments.Set(new MethodArgument(peakToFallCondition, "v1",
                   MethodArgument.ArgType.Value, minArg));

                string peakToFallConditionMax = method.Conditions.ActivateNew<MarkerDropUpTo>();
                method.Arguments.Set(new MethodArgument(peakToFallConditionMax, "v1",
                   MethodArgument.ArgType.Value, maxArg));
            }
            else
            {
                return null;
            }

            return method;
        }

        MethodModel? DesatRelationStatsMethod(string functionDef)
        {
            // Handles Resp.DesatRelation(relation args).Member(args).Property. Only the Number
            // property is supported, and it counts saturation drop markers preceded within ten
            // seconds by a marker of the given type.
            Match regex = Regex.Match(functionDef,
                 @"remLogicStats\.Resp\.DesatRelation\((?<relationArgs>[^\)]+)\)\." +
                  @"(?<method>[^\(]+)\((?<args>[^\)]+)\)\." +
                  @"(?<property>.+)$");
            if (!regex.Success)
            {
                return null;
            }

            // SomnoArgs splits the relation arguments into marker type, sleep and position.
            // Without a marker type there is nothing to relate the drops to, so null is returned.
            var args = SomnoArgs.FromMarkerTypeArgs(regex.Groups["relationArgs"].Value);
            if(args == null || args.MarkerTypeArg == null)
            {
                return null;
            }
            string positionArg = args.PositionArg;
            string sleepArg = args.SleepArg;
            string markerTypeArg = args.MarkerTypeArg;

            MethodModel? method = null;
            switch (regex.Groups["property"].Value)
            {
                case "Number":
                    method = new MarkerCount();
                    break;
            }
            if (method == null)
            {
                return null;
            }

            ApplyMarkerSleepStageAndPosition(method, positionArg, sleepArg);

            method.Arguments.Set(new MethodArgument(method.Uid, "m1",
               MethodArgument.ArgType.Marker, FullTypes.OxygenSaturation.Drop.AsFilterDefinition()));

            // The preceded-by condition gets every filter for the marker type in one m1 argument,
            // with s1 as the ten-second window. kApneaHypopnea, for instance, supplies both apnea
            // and hypopnea.
            var biggerThan = method.Conditions.ActivateNew<MarkerIsPrecededBy>();
            method.Arguments.Set(new MethodArgument(biggerThan, "m1",
               MethodArgument.ArgType.Marker,
               MarkerFilters(markerTypeArg).Select(filter => filter.AsFilterDefinition()).ToArray()));
            method.Arguments.Set(new MethodArgument(biggerThan, "s1",
               MethodArgument.ArgType.Seconds, "10"));

            // Only AbsFall reads the inner arguments, which must number exactly two and bound the
            // drop's minimum value. Any other inner member keeps just the relation condition.
            if (regex.Groups["method"].Value == "AbsFall")
            {
                string[] absoluteDropArgs = regex.Groups["args"].Value.Split(',').Select(arg => arg.Trim()).ToArray();

                if (absoluteDropArgs.Length != 2)
                {
                    return null;
                }

                string minDropArg = absoluteDropArgs[0];
                string maxDropArg = absoluteDropArgs[1];

                string absolutePeakValMarkerCondtion = method.Conditions.ActivateNew<MarkerMinValueAtLeast>();
                method.Arguments.Set(new MethodArgument(absolutePeakValMarkerCondtion, "v1",
                   MethodArgument.ArgType.Value, minDropArg));
                string absolutePeakValMarkerCondtionMax = method.Conditions.ActivateNew<MarkerMinValueUpTo>();
                method.Arguments.Set(new MethodArgument(absolutePeakValMarkerCondtionMax, "v1",
                   MethodArgument.ArgType.Value, maxDropArg));
            }

            return method;
        }

        private static void ApplyMarkerSleepStageAndPosition(MethodModel method, string positionArg, string sleepArg, params IFilterDef[] extraPeriodArgs)
        {
            // kSleep selects the Sleep named period as p1 and adds no sleep-stage filter; any
            // other token selects the Analysis period and adds that token's stage filters. Each
            // non-empty set, in the order positions, stages, extras, then becomes its own
            // PeriodInEvents condition. For example, kNREM with kPosNSupine gives p1 Analysis, one
            // condition on Left, Right and Prone, and one on S1 to S4. kNoSleep with
            // kPosNoPosition adds no condition.
            var periodArgs = new List<IFilterDef>();
            if (sleepArg == "kSleep")
            {
                AddSleepPeriod(method);
            }
            else
            {
                AddAnalysisPeriod(method);
                periodArgs.AddRange(SleepFilters(sleepArg));
            }
            AddPeriodInEventsConditions(method,
                PositionFilters(positionArg), periodArgs, extraPeriodArgs);
        }

        MethodModel? RespGeneralStatsMethod(string functionDef)
        {
            // Dispatches on the member name of a Resp call. Count, Index and the three duration
            // members take their marker type from the arguments. AHI, AI, HI and the apnea and
            // hypopnea counts fix the marker type themselves and pass the arguments through
            // FromLegacyRespArgs. An unknown member returns null.
            Match regex = Regex.Match(functionDef, @"remLogicStats\.Resp\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            if (!regex.Success)
            {
                return null;
            }
            string method = regex.Groups["method"].Value;
            string args = regex.Groups["args"].Value;

            if (method == "Count")
            {
                var m = new MarkerCount();
                return CreateMarkerWorkspaceMethod(m, SomnoArgs.FromMarkerTypeArgs(args));
            }
            if (method == "Index")
            {
                var m = new MarkerCountPerHour();
                return CreateMarkerWorkspaceMethod(m, SomnoArgs.FromMarkerTypeArgs(args));
            }
            if (method == "LongestDuration")
            {
                var m = new MarkerLongestDuration();
                return CreateMarkerWorkspaceMethod(m, SomnoArgs.FromMarkerTypeArgs(args));
            }
            if (method == "ShortestDuration")
            {
                var m = new MarkerShortestDuration();
                return CreateMarkerWorkspaceMethod(m, SomnoArgs.FromMarkerTypeArgs(args));
            }
            if (method == "MeanDuration")
            {
                var m = new MarkerAverageDuration();
                return CreateMarkerWorkspaceMethod(m, SomnoArgs.FromMarkerTypeArgs(args));
            }
            // IndexTime measures total period duration rather than markers, so it takes
            // sleep-style arguments and has no marker filter.
            if (method == "IndexTime")
            {
                var m = new PeriodTotalDuration();
                SomnoArgs somnoArgs = SomnoArgs.FromSleepArgs(args);
                ApplyMarkerSleepStageAndPosition(m, somnoArgs.PositionArg, somnoArgs.SleepArg);
                return m;
            }
            if (method == "AHI")
            {
                // AHI counts apnea and hypopnea markers together, per hour, through the
                // kApneaHypopnea filter set.
                var m = new MarkerCountPerHour();
                return CreateMarkerWorkspaceMethod(m,
                    SomnoArgs.FromLegacyRespArgs(args, "kApneaHypopnea"));
            }
            if (method == "AI")
            {
                var m = new MarkerCountPerHour();
                return CreateMarkerWorkspaceMethod(m,
                    SomnoArgs.FromLegacyRespArgs(args, "kApneaAll"));
            }
            if (method == "HI")
            {
                var m = new MarkerCountPerHour();
                return CreateMarkerWorkspaceMethod(m,
                    SomnoArgs.FromLegacyRespArgs(args, "kHypopnea"));
            }
            if (method == "GeneralApneas")
            {
                var m = new MarkerCount();
                return CreateMarkerWorkspaceMethod(m,
                    SomnoArgs.FromLegacyRespArgs(args, "kApneaGeneral"));
            }
            if (method == "ObstructiveApneas")
            {
                var m = new MarkerCount();
                return CreateMarkerWorkspaceMethod(m,
                    SomnoArgs.FromLegacyRespArgs(args, "kApneaObstructive"));
            }
            if (method == "CentralApneas")
            {
                var m = new MarkerCount();
                return CreateMarkerWorkspaceMethod(m,
                    SomnoArgs.FromLegacyRespArgs(args, "kApneaCentral"));
            }
            if (method == "MixedApneas")
            {
                var m = new MarkerCount();
                return CreateMarkerWorkspaceMethod(m,
                    SomnoArgs.FromLegacyRespArgs(args, "kApneaMixed"));
            }
            if (method == "Hypopneas")
            {
                var m = new MarkerCount();
                return CreateMarkerWorkspaceMethod(m,
                    SomnoArgs.FromLegacyRespArgs(args, "kHypopnea"));
            }
            if (method == "DesatStatistics")
            {
                // These two forward the whole definition, because the dedicated recognisers'
                // patterns need the full text.
                return DesatStatsExtendedMethod(functionDef);
            }
            if (method == "DesatRelation")
            {
                return DesatRelationStatsMethod(functionDef);
            }
            return null;
        }

        MethodModel? ArousalStatsMethod(string functionDef)
        {
            // Only Count is supported; the marker type and the sleep and position tokens come from
            // SomnoArgs.FromMarkerTypeArgs.
            Match regex = Regex.Match(functionDef, @"remLogicStats\.Arousal\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            if (!regex.Success)
            {
                return null;
            }
            string method = regex.Groups["method"].Value;
            string args = regex.Groups["args"].Value;

            if (method == "Count")
            {
                var m = new MarkerCount();
                return CreateMarkerWorkspaceMethod(m, SomnoArgs.FromMarkerTypeArgs(args));
            }
            return null;
        }

        MethodModel? SleepStatsMethod(string functionDef)
        {
            // Only Duration is supported. It becomes a total period duration limited by the
            // start-period, sleep and position tokens.
            Match regex = Regex.Match(functionDef, @"remLogicStats\.Sleep\.(?<method>[^\(]+)\((?<args>[^\)]+)\)$");
            if (!regex.Success)
            {
                return null;
            }
            string method = regex.Groups["method"].Value;
            string args = regex.Groups["args"].Value;

            if (method == "Duration")
            {
                return CreateSleepWorkspaceMethod(functionDef
                    , new PeriodTotalDuration(), SomnoArgs.FromSleepArgs(args));

            }
            return null;
        }

        private MethodModel? CreateMarkerWorkspaceMethod(MethodModel method, SomnoArgs? args)
        {
            // Rejects missing arguments and any marker type that MarkerFilters does not know,
            // since an empty filter list would leave m1 without a type. All filters for the token
            // go into one m1 argument; kApneaHypopnea, for instance, supplies apnea and hypopnea.
            if (args == null || args.MarkerTypeArg == null)
            {
                return null;
            }
            IEnumerable<IFilterDef> markerFilters = MarkerFilters(args.MarkerTypeArg);
            if (!markerFilters.Any())
            {
                return null;
            }

            method.Arguments.Set(new MethodArgument(
                method.Uid, "m1", MethodArgument.ArgType.Marker,
                markerFilters.Select(fd => fd.AsFilterDefinition()).ToArray()));

            ApplyMarkerSleepStageAndPosition(method, args.PositionArg, args.SleepArg);

            return method;
        }

        private static void AddPeriodInEventsConditions(MethodModel method, params IEnumerable<IFilterDef>[] filterSets)
        {
            // Empty sets are skipped so that no condition is created without a marker filter. Each
            // remaining set activates its own PeriodInEvents condition with the whole set as m1,
            // in the order the sets are passed.
            foreach (var filterset in filterSets.Where(fset => fset.Any()))
            {
                string periodCondition = method.Conditions.ActivateNew<PeriodInEvents>();
                method.Arguments.Set(new MethodArgument(periodCondition,
                    "m1", MethodArgument.ArgType.Marker, filterset.Select(arg => arg.AsFilterDefinition()).ToArray()));
            }
        }

        private static void AddAnalysisPeriod(MethodModel method)
        {
            // Binds the method's p1 argument to the named Analysis period.
            method.Arguments.Set(new MethodArgument(
                method.Uid, "p1", MethodArgument.ArgType.Period, NamedPeriods.Analysis.Name));
        }

        private static void AddSleepPeriod(MethodModel method)
        {
            // Counterpart of AddAnalysisPeriod, binding p1 to the named Sleep period.
            method.Arguments.Set(new MethodArgument(
                method.Uid, "p1", MethodArgument.ArgType.Period, NamedPeriods.Sleep.Name));
        }

        private MethodModel? CreateSleepWorkspaceMethod(string name, MethodModel method, SomnoArgs? args)
        {
            // The start token must be kFromAnalysisStart or kFromSleepOnset; any other value
            // returns null before anything is added to the method.
            if (args == null)
            {
                return null;
            }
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

            var posFilters = new List<IFilterDef>(PositionFilters(args.PositionArg));

            var sleepFilters = new List<IFilterDef>();
            // The sleep-stage condition is skipped only for kAll counted from sleep onset. kAll
            // from analysis start adds a condition on the general sleep type, and kREM from sleep
            // onset adds one on REM.
            if (args.SleepArg != "kAll" || args.PeriodArg != "kFromSleepOnset")
            {
                sleepFilters.AddRange(SleepFilters(args.SleepArg));
            }

            // Stages come before positions here, the reverse of ApplyMarkerSleepStageAndPosition,
            // so the two paths activate their conditions in different orders.
            AddPeriodInEventsConditions(method, sleepFilters, posFilters);

            return method;
        }

        private static IEnumerable<IFilterDef> MarkerFilters(string markerTypeArg)
        {
            // Turns a marker-type token into filter types. kArousalCustom and kArousalGeneral both
            // yield the default arousal type. kApneaAll and kHypopnea use the broad apnea and
            // hypopnea types, and kApneaHypopnea yields both. An unknown token yields nothing,
            // which CreateMarkerWorkspaceMethod treats as a rejection.
            switch (markerTypeArg)
            {
                case "kArousalAll":
                    yield return Lorvitor.ComponentModel.Types.Arousal;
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
                    yield return Lorvitor.ComponentModel.Types.Hypopnea;
                    break;
                case "kApneaAll":
                    yield return Lorvitor.ComponentModel.Types.Apnea;
                    break;
                case "kApneaHypopnea":
                    yield return Lorvitor.ComponentModel.Types.Apnea;
                    yield return Lorvitor.ComponentModel.Types.Hypopnea;
                    break;
            }
        }

        private static IEnumerable<IFilterDef> SleepFilters(string sleepArg)
        {
            // Turns a sleep token into stage types. kS0 is wake, kSWS is S3 and S4, kNREM is S1 to
            // S4, kSleep adds REM to those, and kAll is the broad sleep type. kNoSleep and unknown
            // tokens yield nothing, so no stage condition is added.
            switch (sleepArg)
            {
                // Sleep states
                case "kAll":
                    yield return Lorvitor.ComponentModel.Types.Sleep;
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
                case "kNoSleep":
                    break;
            }
        }

        private static IEnumerable<IFilterDef> PositionFilters(string positionArg)
        {
            // Turns a position token into position types. kPosNSupine gives left, right and prone,
            // and kPosNUpright gives left, right, prone, supine and unknown. kPosAll is the broad
            // position type. kPosNoPosition and unknown tokens yield nothing, so no position
            // condition is added.
            switch (positionArg)
            {
                // Positions
                case "kPosAll":
                    yield return Lorvitor.ComponentModel.Types.Position;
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
                case "kPosNoPosition":
                    break;
                case "kPosUpright":
                    yield return FullTypes.Position.Upright;
                    break;
            }
        }

        private IParameter? PatientInfoParameter(IParameters parameters, string functionDef)
        {
            // The member is everything after PatientInfo. up to the end of the string and must
            // equal a map key exactly. remLogicStats.PatientInfo.FullName(True) maps to
            // SubjectNameUS, while FullName(true) or added spaces find nothing. In that case null
            // is returned and the statistics recognisers get their turn.
            Match regex = Regex.Match(functionDef, @"remLogicStats\.PatientInfo\.(?<method>.+)$");
            if (!regex.Success)
            {
                return null;
            }
            string method = regex.Groups["method"].Value;


            if (_esStatFunctionMap.ContainsKey(method))
            {
                return parameters.Get(_esStatFunctionMap[method]);
            }

            return null;
        }
        private IParameter? ParseEsStatInfo(IParameters parameters, string definition)
        {
            // The pattern has no anchor, so the first ESStatInfoUtils_ call anywhere in the
            // definition is used. Only the function name decides the result:
            // ESStatInfoUtils_PatientWeight(anything) yields SubjectWeight whatever its argument
            // or format. An unmapped function returns null, and Parse falls back to ParseFormat.
            Match regMatch = Regex.Match(definition, EsStatInfoPattern);

            if (!regMatch.Success)
            {
                return null;
            }
            string function = regMatch.Groups["function"].Value;
            var contentValue = regMatch.Groups["content"].Value;
            var format = regMatch.Groups["format"].Value;

            if (_esStatFunctionMap.ContainsKey(function))
            {
                return parameters.Get(_esStatFunctionMap[function]);
            }

            return null;
        }
    }
}
