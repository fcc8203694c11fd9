/*
 * Registers a plugin that creates RipBeltSumSignal2, listed under LocalizedText05 with the
 * LocalizedText25 name as an automatic ResampledSignal derivation.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.PSGDerivedSignals
{
	public class RipBeltSumSignalPlugin : DerivedSignalPlugin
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
		/// The created type is RipBeltSumSignal2, and a fresh instance is returned per call.
		/// </summary>
		public override ISignal CreateSignal()
		{
			return new RipBeltSumSignal2();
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
				return StringResolver.ResolveString(-848572255);
			}
		}

		public override string Name
		{
			get
			{
				return LocalizedStrings.LocalizedText25();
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
