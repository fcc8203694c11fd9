using static Lorvitor.ComponentModel.SignalTypes;
using System.Text.RegularExpressions;


// ReSharper disable once CheckNamespace
namespace Lorvitor.ComponentModel.Extensions
{
    public static class SignalTypeExtensions
    {
        /// <summary>
        /// If arg is "EEG.TEST.1" it will return "EEG.TEST".
        /// </summary>
        public static SignalType TrimCounter(this SignalType signalType)
        {
            // no subtype? return itself
            if (signalType == null || string.IsNullOrEmpty(signalType.SubType))
                return signalType;

            // does the subtype contains [.0-9]$ sufix?
            if (Regex.Match(signalType.SubType, @"\.[0-9]$").Success)
                return new SignalType(signalType.MainType, signalType.SubType.Substring(0, signalType.SubType.Length - 2 /* remove ".0" */), signalType.Reference);

            return signalType;
        }
    }
}
