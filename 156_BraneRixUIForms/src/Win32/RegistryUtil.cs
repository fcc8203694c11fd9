/*
 * Static helpers that write and read a string value at a backslash-separated path below a given
 * hive key. Writing opens each level writable and creates any missing level. Reading opens each
 * level read-only and returns the default at the first missing level.
 */
using System;
using Microsoft.Win32;

namespace BraneRix.UI.Forms.Win32
{
    public class RegistryUtil
    {
        private RegistryUtil()
        {
        }

        public static void WriteToRegistry(RegistryKey RegHive, string RegPath, string KeyName, string KeyValue)
        {
            // For example, "A\B" splits into two parts, giving a three-slot array: Keys[0] is the
            // hive and Keys[2] is the key for B, which receives the value.
            string[] SubKeys = RegPath.Split('\\');
            RegistryKey[] Keys = new RegistryKey[SubKeys.Length + 1];

            Keys[0] = RegHive;

            for (int i = 0; i < SubKeys.Length; ++i)
            {
                Keys[i + 1] = Keys[i].OpenSubKey(SubKeys[i], true);

                if (Keys[i + 1] == null)
                {
                    // CreateSubKey returns the new key opened for writing, so the next level can
                    // be created beneath it.
                    Keys[i + 1] = Keys[i].CreateSubKey(SubKeys[i]);
                }
            }

            try
            {
                Keys[SubKeys.Length].SetValue(KeyName, KeyValue);
            }
            catch (NullReferenceException)
            {
                // Both exceptions are replaced by a plain Exception with a fixed message, and the
                // original is not attached as an inner exception.
                throw new Exception("Null Reference");
            }
            catch (System.UnauthorizedAccessException)
            {
                throw new Exception("Unauthorized Access");
            }
        }

        public static string ReadFromRegistry(RegistryKey RegHive, string RegPath, string KeyName, string DefaultValue)
        {
            string[] SubKeys = RegPath.Split('\\');
            RegistryKey[] Keys = new RegistryKey[SubKeys.Length + 1];
            string nRet = "";

            Keys[0] = RegHive;

            for (int i = 0; i < SubKeys.Length; ++i)
            {
                Keys[i + 1] = Keys[i].OpenSubKey(SubKeys[i]);

                if (Keys[i + 1] == null)
                {
                    // The default is returned as soon as any level is missing.
                    return DefaultValue;
                }

                if (i == SubKeys.Length - 1)
                {
                    // GetValue returns DefaultValue when the name is absent, and the cast throws
                    // if the stored value is not a string.
                    nRet = (string)Keys[i + 1].GetValue(KeyName, DefaultValue);
                }
            }

            return nRet;
        }
    }
}
