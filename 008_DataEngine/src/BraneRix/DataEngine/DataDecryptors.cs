/*
 * Keeps a process-wide registry of decrypter plugins and looks them up by name or ID to create a
 * decrypter for a given vendor and method.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
	public static class DataDecryptors
	{
		private static List<IDataDecrypterPlugin> Decryptors = 
			new List<IDataDecrypterPlugin>();

		public static void AddDecryptor(IDataDecrypterPlugin decrypter)
		{
			Decryptors.Add(decrypter);
		}
		public static IDataDecrypter GetDecrypter(string name, string vendorID, int method)
		{
			foreach (IDataDecrypterPlugin dec in Decryptors)
			{
                // Matches Name or ID ignoring case; only the first matching plugin is tried, and
                // if it throws, the search stops and null is returned.
                if (string.Compare(name, dec.Name, StringComparison.CurrentCultureIgnoreCase) == 0 ||
                    string.Compare(name, dec.ID, StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					try
					{
						IDataDecrypter decrypter = dec.CreateDataDecrypter(vendorID, method);
						return decrypter;
					}
					catch
					{
					}
					break;
				}
			}
			return null;
		}
	}
}
