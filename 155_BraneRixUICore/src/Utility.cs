// Written from its callers (the notes panels and sub-reports, the GDT and VLink exports; LicensedToText from the
// older About box): replaces the parameter fields that TechNotePanel writes into
// rich text ({\field{\*\fldinst{Base64 ASCII definition}}{\fldrslt{label}}}) with their values in a workspace.
using System;
using System.Text;
using System.Text.RegularExpressions;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Core
{
    public static class Utility
    {
        private static readonly Regex Field = new Regex(@"\{\\field\{\\\*\\fldinst\{(?<def>[^{}]*)\}\}\{\\fldrslt\{(?<label>(?:\\.|[^{}\\])*)\}\}\}");

        private static readonly Regex ControlWord = new Regex(@"\\[a-z]+-?\d*\s?");
        private static readonly Regex Base64 = new Regex(@"^(?:[A-Za-z0-9+/]{4})*(?:[A-Za-z0-9+/]{2}==|[A-Za-z0-9+/]{3}=)?$");

        /// <summary>
        /// Without a workspace the text is returned as it is; a field whose definition is no known parameter keeps
        /// its label.
        /// </summary>
        public static string ReplaceFieldsWithValues(this string rtf, IWorkspace workspace)
        {
            if (workspace == null || string.IsNullOrEmpty(rtf))
                return rtf;
            return Field.Replace(rtf, m =>
            {
                // The rich text box may put control words (and a space) before the Base64 text when it writes the field back.
                var encoded = ControlWord.Replace(m.Groups["def"].Value, "").Trim();
                if (!Base64.IsMatch(encoded))
                    return m.Value;
                var definition = Encoding.ASCII.GetString(Convert.FromBase64String(encoded));
                var parameter = workspace.Application.Parameters.Get(definition);
                if (parameter == null)
                    return m.Groups["label"].Value;
                var value = ApplicationParameterTranslator.GetValueAsString(parameter, workspace) ?? string.Empty;
                return value.Replace(@"\", @"\\").Replace("{", @"\{").Replace("}", @"\}");
            });
        }

        /// <summary>
        /// The "licensed to" line of the licence in force: its user, and its company
        /// when it names one; empty when the licence names no user (none installed).
        /// </summary>
        public static string LicensedToText()
        {
            var info = BraneRix.Licensing.LicenseReader.GetActiveLicense().Info;
            if (info == null || string.IsNullOrEmpty(info.UserName))
                return string.Empty;
            return string.IsNullOrEmpty(info.Company)
                ? string.Format(BraneRix.CommonStrings.Strings.LicensedTo, info.UserName)
                : string.Format(BraneRix.CommonStrings.Strings.LicensedToAtCompany, info.UserName, info.Company);
        }
    }
}
