/*
 * Registers RespRate2Signal as an automatic derived-signal plugin of type ResampledSignal, in the
 * LocalizedText05 category and named Strings.RespRate.
 */
using System;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;

namespace BraneRix.PSGDerivedSignals
{
	public class RespRate2SignalPlugin : DerivedSignalPlugin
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
		/// Returns a new, unconfigured signal on every call.
		/// </summary>
		public override ISignal CreateSignal()
		{
			return new RespRate2Signal();
		}

		public override Version Version
		{
			get
			{
				return new Version(1, 0, 0);
			}
		}

		/// <summary>
		/// Resolves the same key as RespRate2Signal.GetSignalID, so the plugin and the signal it
		/// creates report the same ID.
		/// </summary>
		public override string ID
		{
			get
			{
				return StringResolver.ResolveString(-848571426);
			}
		}

		public override string Name
		{
            get
            {
                return Strings.RespRate;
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
