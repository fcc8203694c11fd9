/*
 * Registers ThoraxDcSignal as a custom multiple-input derived signal and creates a new instance of
 * it on each request.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignal;

namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
   public class ThoraxDcSignalPlugin : StandardDerivedSignalPlugin
   {
      public ThoraxDcSignalPlugin() { }

      public override string Category => Strings.CategoryCustom;

      public override DeriveType DerivedType => DeriveType.MultipleInputSignal;

      public override Version Version => new Version(1, 0, 0);

      /// <summary>
      /// ThoraxDcSignal.GetSignalID reads this value through a new plugin instance, so the signal
      /// and the plugin report the same ID.
      /// </summary>
      public override string ID => "A6297B87-74B9-4EF7-BB96-10C3DD9750E1";

      public override string Name => Strings.SignalLabel_InductanceThorax;

      public override ISignal CreateSignal() { return new ThoraxDcSignal(); }
   }
}
