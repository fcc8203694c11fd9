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
            var bridge = new DerivedSignalBridge();

            Assert.True(bridge.HasDerivedType(DeriveType.ConsensusScoring));
            Assert.True(bridge.HasDerivedType(DeriveType.StatisticalCalculation));
            Assert.False(bridge.HasDerivedType(DeriveType.Grid));

            // as the signal grid wizard sets it
            bridge.DerivedTypes = new[] { DeriveType.Grid };
            Assert.True(bridge.HasDerivedType(DeriveType.Grid));
            Assert.False(bridge.HasDerivedType(DeriveType.ManualScoring));
        }
    }
}
