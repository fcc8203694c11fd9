/*
 * Tests of DerivedSignalBridge: which derivation types it offers, before and after DerivedTypes is
 * set, and how it hands settings to the signals of a plugin that is chosen again. The second test
 * builds fake plugins with Answering<T>.Make, keyed by accessor names, and every created signal
 * records each value given to its Properties setter in `given`.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Settings;
using Xunit;

namespace Tests
{
    public class DerivedSignalBridgeTests
    {
        [Fact]
        public void The_wizard_offers_the_four_scoring_derivations_until_told_otherwise()
        {
            // A new bridge answers from its default type list: ConsensusScoring and
            // StatisticalCalculation are in it, Grid is not.
            var bridge = new DerivedSignalBridge();

            Assert.True(bridge.HasDerivedType(DeriveType.ConsensusScoring));
            Assert.True(bridge.HasDerivedType(DeriveType.StatisticalCalculation));
            Assert.False(bridge.HasDerivedType(DeriveType.Grid));

            // as the signal grid wizard sets it
            bridge.DerivedTypes = new[] { DeriveType.Grid };
            // Once DerivedTypes is assigned, only the assigned array counts: Grid now passes and
            // ManualScoring does not.
            Assert.True(bridge.HasDerivedType(DeriveType.Grid));
            Assert.False(bridge.HasDerivedType(DeriveType.ManualScoring));
        }

        [Fact]
        public void A_plugin_chosen_again_gives_its_new_signals_the_settings_its_last_signal_had()
        {
            var given = new List<object>();
            // each plugin's signals hold that plugin's settings
            IDerivedSignalPlugin Plugin(string id, PropertyBag settings) => Answering<IDerivedSignalPlugin>.Make(new Dictionary<string, object>
            {
                ["get_ID"] = id,
                ["CreateSignal"] = (Func<object[], object>)(a => Answering<IDerivedSignal>.Make(new Dictionary<string, object>
                {
                    ["get_Properties"] = settings,
                    ["set_Properties"] = (Func<object[], object>)(p => { given.Add(p[0]); return null; }),
                })),
            });
            var bridge = new DerivedSignalBridge { InputSignals = new[] { Answering<ISignal>.Make(new Dictionary<string, object>()) } };
            var edited = new PropertyBag();
            var mean = Plugin("Mean", edited);

            // The choices run Mean, then Max, then Mean again. Neither of the first two sets
            // Properties on any signal. Only the return to Mean does, and it gives the new signal
            // the bag the earlier Mean signal held, so `given` holds exactly one entry.
            bridge.Plugin = mean;
            bridge.Plugin = Plugin("Max", new PropertyBag());
            bridge.Plugin = mean;

            Assert.Same(edited, Assert.Single(given));
        }
    }
}
