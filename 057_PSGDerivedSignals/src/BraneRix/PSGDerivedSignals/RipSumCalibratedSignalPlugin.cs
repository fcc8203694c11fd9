/*
 * Registers RipSumCalibratedSignal as an automatic ResampledSignal plugin in the LocalizedText05
 * category, with its ID and name looked up through StringResolver.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.PSGDerivedSignals
{
	public class RipSumCalibratedSignalPlugin : DerivedSignalPlugin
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
		/// A new signal is created on every call, so callers never share an instance.
		/// </summary>
		public override ISignal CreateSignal()
		{
			return new RipSumCalibratedSignal();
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
				return StringResolver.ResolveString(-848572389);
			}
		}

		public override string Name
		{
			get
			{
                return StringResolver.ResolveString(-848572415);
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
