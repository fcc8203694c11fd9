/*
 * Registers a plugin that creates ThoraxAbdomenPhaseSignal, listed under LocalizedText05 as an
 * automatic ResampledSignal derivation, with its ID and name taken from StringResolver.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.PSGDerivedSignals
{
	public class RipKSignalPlugin : DerivedSignalPlugin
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
		/// The created type is ThoraxAbdomenPhaseSignal, and a new one is returned on each call.
		/// </summary>
		public override ISignal CreateSignal()
		{
			return new ThoraxAbdomenPhaseSignal();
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
				return StringResolver.ResolveString(-848572350);
			}
		}

		public override string Name
		{
			get
			{
				return StringResolver.ResolveString(-848572342);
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
