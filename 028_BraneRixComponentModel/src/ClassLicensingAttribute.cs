/*
 * Class-level attribute that stores an identifier string together with the given LicenseOption
 * values, each converted to an int with Convert.ToInt32; calling it with no options leaves an
 * empty array.
 */
using System;

namespace BraneRix.ComponentModel
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ClassLicensingAttribute : Attribute
	{
		private string uid;
		private int[] options;

		public ClassLicensingAttribute(string uid, params LicenseOption[] defines)
		{
			Uid = uid;
			Options = new int[defines.Length];
			for(int i=0;i<defines.Length;i++)
				Options[i] = Convert.ToInt32(defines[i]); 
		}

		public string Uid { get { return uid; } private set { uid = value; } }

		public int[] Options { get { return options; } private set { options = value; } }
	}
}
