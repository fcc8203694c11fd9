/*
 * Registers RipAbdomenCalibratedSignal as an automatic derived-signal plugin of type
 * ResampledSignal in the LocalizedText05 category, with its ID and name looked up through
 * StringResolver.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.PSGDerivedSignals
{
	public class RipAbdomenCalibratedSignalPlugin : DerivedSignalPlugin
	{
		public override string Category
		{
			get
			{
				return LocalizedStrings.LocalizedText05();
			}
		}

		public override DeriveType DerivedType
		{
			get
			{
				return DeriveType.ResampledSignal;
			}
		}

		/// <summary>
		/// Each call returns a new instance, so every caller gets its own signal to configure.
		/// </summary>
		public override ISignal CreateSignal()
		{
			return new RipAbdomenCalibratedSignal();
		}

		public override Version Version
		{
			get
			{
				return new Version(1, 0, 0);
			}
		}

		public override string ID
		{
			get
			{
				return StringResolver.ResolveString(-848571533);
			}
		}

		public override string Name
		{
            get
            {
                return StringResolver.ResolveString(-848571576);
            }
		}

		public override bool IsAutomatic
		{
			get
			{
				return true;
			}
		}
	}
}
