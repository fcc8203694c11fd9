using System;
using System.Text.RegularExpressions;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Periods
{
    /// <summary>
    /// Contains predefined <see cref="NamedPeriod" />s.
    /// </summary>
    public static class NamedPeriods
    {
        /// <summary>
        /// The "named:" prefix that NameBasedFilter writes before each named period and that StatsSchema reads
        /// (Keywords.NamedPrefix, ByPeriodFilter).
        /// </summary>
        public static readonly string PrefixForList = Lorvitor.ParameterLibrary.Core.StatsSchema.Keywords.NamedPrefix + ":";

        /// <summary>
        /// Retorna el període corresponent a l'anàlisi.
        /// </summary>
        public static readonly NamedPeriod Analysis = new NamedPeriod("Analysis", null);

        /// <summary>
        /// Retorna el període corresponent al PreCpap.
        /// </summary>
        public static readonly NamedPeriod PrePap = new NamedPeriod("PrePap", null);

        /// <summary>
        /// Retorna el període corresponent la cpap.
        /// </summary>
        public static readonly NamedPeriod Pap = new NamedPeriod("Pap", null);

        /// <summary>
        /// Retorna el període corresponent a la cpap òptima.
        /// </summary>
        public static readonly NamedPeriod OptimalPap = new NamedPeriod("OptimalPap", null);

        /// <summary>
        /// Retornas el període corresponent al son.
        /// </summary>
        public static readonly NamedPeriod Sleep = new NamedPeriod("Sleep", null);

        /// <summary>
        /// Retorna el període que mostra white zone.
        /// </summary>
        public static readonly NamedPeriod Signals = new NamedPeriod("Signals", null);

        /// <summary>
        /// Retorna el període que va del inici del son al matí.
        /// </summary>
        public static readonly NamedPeriod SleepOnsetToWake = new NamedPeriod("SleepOnsetToWake", null);

        /// <summary>
        /// Retorna el període que va del inici del son a la fi del registre.
        /// </summary>
        public static readonly NamedPeriod SleepOnsetToEnd = new NamedPeriod("SleepOnsetToEnd", null);

        /// <summary>
        /// Retorna el període corresponent a preCpap sense fi explícita
        /// </summary>
        public static readonly NamedPeriod PrePapOpenEnded = new NamedPeriod("PrePapOpenEnded", null);

        /// <summary>
        /// Retorna el període corresponent a la cpap sense fi explícita.
        /// </summary>
        public static readonly NamedPeriod PapOpenEnded = new NamedPeriod("PapOpenEnded", null);

        /// <summary>
        /// Retorna el període corresponent a la cpap òptima sense fi explícita.
        /// </summary>
        public static readonly NamedPeriod OptimalPapOpenEnded = new NamedPeriod("OptimalPapOpenEnded", null);

        /// <summary>
        /// The manually titrated PAP and pre-PAP phases: the same periods as Pap and PrePap.
        /// </summary>
        public static readonly NamedPeriod PapManual = Pap;
        public static readonly NamedPeriod PrePapManual = PrePap;

        /// <summary>
        /// Returns null both when the text has no letter and when the name matches no case below.
        /// FromContent throws in those cases.
        /// </summary>
        public static NamedPeriod FromPeriodsArg(string namedPeriodArgumentString)
        {
            // The first run of ASCII letters becomes the type, and anything up to a closing
            // parenthesis becomes param. For example, "Nap(2)" gives type "Nap" and param "2". A
            // null argument makes Regex.Match throw.
            var argMatch = Regex.Match(namedPeriodArgumentString, $"(?<type>[a-z]+)(\\((?<param>[^\\)]*)\\))?",RegexOptions.IgnoreCase);

            if (!argMatch.Success)
            {
                return null;
            }

            NamedPeriod result = null;

            var type = argMatch.Groups["type"].Value;

            // The match ignores case, but these cases do not, so "sleep" yields null.
            switch (type)
            {
                case "Signals":
                    result = Signals;
                    break;

                case "Sleep":
                    result = Sleep;
                    break;

                case "Analysis":
                    result = Analysis;
                    break;

                case "SleepOnsetToWake":
                    result = SleepOnsetToWake;
                    break;

                case "SleepOnsetToEnd":
                    result = SleepOnsetToEnd;
                    break;

                case "PrePap":
                    result = PrePap;
                    break;

                case "Pap":
                    result = Pap;
                    break;

                case "OptimalPap":
                    result = OptimalPap;
                    break;

                case "PrePapOpenEnded":
                    result = PrePapOpenEnded;
                    break;

                case "PapOpenEnded":
                    result = PapOpenEnded;
                    break;

                case "OptimalPapOpenEnded":
                    result = OptimalPapOpenEnded;
                    break;

                // A missing or non-numeric number makes Convert.ToInt32 throw instead of returning
                // null.
                case "Nap":
                    result = Nap(Convert.ToInt32(argMatch.Groups["param"].Value));
                    break;

                case "NapOpenEnded":
                    result = NapOpenEnded(Convert.ToInt32(argMatch.Groups["param"].Value));
                    break;
            }

            return result;
        }

        /// <summary>
        /// An unknown name, text without letters, or a Nap without a digit-only number all end in
        /// the exception thrown by GetByEnumerableTypeName.
        /// </summary>
        public static NamedPeriod FromContent(string content)
        {
            // Format type(param), no need to check success because regex has a
            // lower + match (greedy)
            var theMatch = Regex.Match(content, @"(?<type>[a-z]+)(\((?<param>[0-9]+)\))?", RegexOptions.IgnoreCase);

            var type = theMatch.Groups["type"].Value;

            var p = theMatch.Groups["param"];

            // param stays null when no digits follow in parentheses, as in "Nap(x)" or plain
            // "Nap". The Nap cases then fall through to the exception.
            var param = p.Success ? p.Value : null;

            return GetByEnumerableTypeName(type, param);
        }

        /// <summary>
        /// Names compare case-sensitively and must equal the strings given to the static fields
        /// above. Fixed periods return the shared instances, while the Nap cases build a new one on
        /// each call.
        /// </summary>
        private static NamedPeriod GetByEnumerableTypeName(string type, string param)
        {
            switch (type)
            {
                case "Analysis":
                    return Analysis;

                case "PrePap":
                    return PrePap;

                case "Pap":
                    return Pap;

                case "OptimalPap":
                    return OptimalPap;

                case "Sleep":
                    return Sleep;

                case "Signals":
                    return Signals;

                case "SleepOnsetToWake":
                    return SleepOnsetToWake;

                case "SleepOnsetToEnd":
                    return SleepOnsetToEnd;

                case "PrePapOpenEnded":
                    return PrePapOpenEnded;

                case "PapOpenEnded":
                    return PapOpenEnded;

                case "OptimalPapOpenEnded":
                    return OptimalPapOpenEnded;

                case "Nap":
                {
                    if (param != null)
                    {
                        // Only digits reach here, but a number beyond int range still makes
                        // Convert.ToInt32 throw.
                        return Nap(Convert.ToInt32(param));
                    }

                    break;
                }

                case "NapOpenEnded":
                {
                    if (param != null)
                    {
                        return NapOpenEnded(Convert.ToInt32(param));
                    }

                    break;
                }
            }

            throw new Exception("Named period not supported");
        }

        /// <summary>
        /// Each call returns a new instance that holds the number as text, so Nap(3) carries "3".
        /// Negative numbers are accepted here, but FromContent reads only unsigned digits.
        /// </summary>
        public static NamedPeriod Nap(int number)
            => new NamedPeriod("Nap", number.ToString());

        public static NamedPeriod NapOpenEnded(int number)
            => new NamedPeriod("NapOpenEnded", number.ToString());
    }
}
