using System;
using BraneRix.ComponentModel;
using BraneRix.ParameterLibrary.Core;
using BraneRix.ParameterLibrary.Models;
using BraneRix.ParameterLibrary.Models.Methods;
using Xunit;

namespace Tests
{
    public class BraneRixParameterLibraryTests
    {
        static readonly DateTime T0 = new DateTime(2024, 1, 1, 22, 0, 0);
        static readonly MarkerType Obstructive = MarkerType.Parse("Apnea", "Obstructive");

        static Marker At(int minute, MarkerType type) => new Marker(new Period(T0.AddMinutes(minute), TimeSpan.FromSeconds(15)), type);

        // Two hours analysed; one obstructive apnea lies before them, one apnea is central.
        static readonly IStatistics Stats = new MarkerListStatistics(
            new[] { At(10, Obstructive), At(30, Obstructive), At(31, MarkerType.Parse("Apnea", "Central")), At(50, MarkerType.Parse("Hypopnea", "")), At(-5, Obstructive) },
            new BraneRix.ComponentModel.Periods(new Period(T0, TimeSpan.FromHours(2))));

        [Fact]
        public void Marker_count_parameter_counts_the_chosen_markers_in_the_analysed_period()
        {
            var count = new MarkerCount();
            count.Arguments.Set(new MethodArgument(count.Uid, "m1", MethodArgument.ArgType.Marker, "MarkerType:Apnea Obstructive", "MarkerType:Hypopnea"));
            var interpreter = new StatisticalInterpreter(Stats);

            Assert.Equal("stats.AsReference().Markers[Types(MarkerType:Apnea Obstructive | MarkerType:Hypopnea)].Periods.Count", count.Definition);
            Assert.True(interpreter.CanInterpret(count.Definition));
            Assert.Equal(3, count.Format(interpreter.Interpret(count.Definition)));
        }
    }
}
