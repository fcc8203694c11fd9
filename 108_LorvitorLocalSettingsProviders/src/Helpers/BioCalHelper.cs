/*
 * Looks up a resource string in BioCalStrings by an id and a string kind, returning null when
 * HasContent reports the found value has no content.
 */
using Lorvitor.CommonStrings;
using Lorvitor.SystemUtilities.Extensions;
using System;
using System.Text;

namespace Lorvitor.LocalSettingsProviders.Helpers
{
    public static class BioCalTranslator
    {
        public static String Translate(String id, BioCalStringType type)
        {
            // For example, id "a-b" with Step gives the key "_a_b_step".
            var key = "_" + id.Replace('-', '_') + "_" + type.ToString().ToLower();
            var str = BioCalStrings.ResourceManager.GetString(key);
            return str.HasContent() ? str : null;
        }
    }

    public enum BioCalStringType
    {
        Procedure,
        Step,
        Result
    }
}
