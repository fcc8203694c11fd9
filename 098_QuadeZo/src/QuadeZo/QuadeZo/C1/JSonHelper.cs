using Newtonsoft.Json.Linq;
using System;

namespace QuadeZo.QuadeZo.C1
{
    /// <summary>
    /// Lenient readers. By default, a null token, a missing key or a value that cannot convert
    /// gives false or null instead of throwing.
    /// </summary>
    public static class JSonHelper
    {
        public static bool GetBoolValue(this JToken token, string key, bool throwException = false)
        {
            if (token == null)
            {
                if (throwException)
                {
                    throw new ArgumentNullException("token", "Token must not be null");
                }
                return false;
            }
            try
            {
                var t = token[key];
                if (t == null)
                {
                    if (throwException)
                    {
                        // Caught below and rethrown wrapped in the "Not possible to evaluate"
                        // exception, so this message only surfaces as the inner exception.
                        throw new InvalidOperationException("Token does not contain '" + key + "'");
                    }
                    return false;
                }
                // A JSON null or non-boolean value throws here and is handled by the catch.
                return (bool)t;
            }
            catch (Exception exc)
            {
                if (throwException)
                {
                    throw new InvalidOperationException("Not possible to evaluate '" + key + "'.", exc);
                }
                return false;
            }
        }

        public static string GetStringValue(this JToken token, string key, bool throwException = false)
        {
            if (token == null)
            {
                if (throwException)
                {
                    throw new ArgumentNullException("token", "Token must not be null");
                }
                return null;
            }
            try
            {
                var t = token[key];
                if (t == null)
                {
                    if (throwException)
                    {
                        throw new InvalidOperationException("Token does not contain '" + key + "'");
                    }
                    return null;
                }
                // Non-string scalars are converted to their text. Objects and arrays throw.
                return (string)t;
            }
            catch (Exception exc)
            {
                if (throwException)
                {
                    throw new InvalidOperationException("Not possible to evaluate '" + key + "'", exc);
                }
                return null;
            }
        }
    }
}
