using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using Xunit;

namespace Tests
{
    // The checks DerivedSignalsTests lacked, through the same made channels and plugin sessions.
    public partial class DerivedSignalsTests
    {
        [Fact]
        public void The_right_temporalis_EMG_is_E2_referenced_to_E4_and_a_flattened_breath_scores_a_lower_index()
        {
            var electrodes = new[] { (SignalTypes.EOG_E1, 9.0), (SignalTypes.EOG_E2, 5.0), (SignalTypes.EOG_E3, 7.0), (SignalTypes.EOG_E4, 1.5) }
                .Select(e => (ISignal)new MadeSignal(e.Item1, 100, Enumerable.Repeat(e.Item2, 600).ToArray())).ToArray();
            Assert.All(Derive(new EmgTemporalisRightSignalPlugin(), electrodes), v => Assert.Equal(3.5, v, 6));

            // the flattening index of a breath clipped at half its height is lower than that of a round (sine) breath
            var tracheal = SignalType.Parse("Resp.Pressure", "Tracheal");
            var round = Derive(new FlatteningSignalPlugin(), new MadeSignal(tracheal, 25, Breathing(25, 1)));
            var flat = Derive(new FlatteningSignalPlugin(), new MadeSignal(tracheal, 25, Breathing(25, 1).Select(v => Math.Max(-0.5, Math.Min(0.5, v))).ToArray()));
            Assert.NotEmpty(round);
            Assert.NotEmpty(flat);
            Assert.True(flat.Max() < round.Min());
        }
    }
}
