/*
 * Registers a plugin whose CreateSignal builds a RipBeltSumSignal3, listed under LocalizedText05
 * with the LocalizedText21 name as an automatic ResampledSignal derivation.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.PSGDerivedSignals
{
	public class RipBeltFlowSignalPlugin : DerivedSignalPlugin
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
		/// The created type is RipBeltSumSignal3, and a new one is returned on each call.
		/// </summary>
		public override ISignal CreateSignal()
		{
			return new RipBeltSumSignal3();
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
				return StringResolver.ResolveString(-848572183);
			}
		}

		public override string Name
		{
			get
			{
				return LocalizedStrings.LocalizedText21();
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
