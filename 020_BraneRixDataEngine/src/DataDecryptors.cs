/*
 * Process-wide registry of decrypter plugins, searched by name or ID to create decrypters.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    public static class DataDecryptors
    {
        private static readonly List<IDataDecrypterPlugin> _dataDecryptors = new List<IDataDecrypterPlugin>();

        public static void AddDecryptor(IDataDecrypterPlugin decrypter)
        {
            _dataDecryptors.Add(decrypter);
        }

        public static IDataDecrypter GetDecrypter(string name, string vendorID, int method)
        {
            foreach (var decrypter in _dataDecryptors)
            {
                // Case-insensitive under the current culture. The earliest registered plugin whose
                // Name or ID matches wins, and a new decrypter is created on each call.
                if (string.Compare(name, decrypter.Name, StringComparison.CurrentCultureIgnoreCase) == 0 ||
                    string.Compare(name, decrypter.ID, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return decrypter.CreateDataDecrypter(vendorID, method);
            }
            // Null when no plugin matches.
            return null;
        }

        public static void Clear()
        {
            _dataDecryptors.Clear();
        }
    }
}
