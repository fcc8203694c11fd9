using System;
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.ParameterLibrary;
using Xunit;

namespace Tests
{
    public class ParametersTests
    {
        static Parameters NewParameters() =>
            new Parameters(Answering<Lorvitor.ApplicationModel.IApplication>.Make(new Dictionary<string, object>
            {
                ["get_Events"] = Answering<Lorvitor.ComponentModel.IEventManager>.Make(new Dictionary<string, object>()),
                ["get_SignalTypes"] = Answering<Lorvitor.ComponentModel.ISignalTypeManager>.Make(new Dictionary<string, object>())
            }), null);

        [Fact]
        public void A_remLogic_count_becomes_a_marker_count_parameter_over_the_named_period_its_stage_gives()
        {
            var parameter = NewParameters().Parse("Format(remLogicStats.Resp.Count(kApneaObstructive, kSleep, kPosNoPosition))");

            var method = Assert.IsType<CustomWorkspaceParameter>(parameter).Parameter.Active.Value;
            Assert.IsType<Lorvitor.ParameterLibrary.Models.Methods.MarkerCount>(method);
            // kSleep: counted within the named Sleep period; no position: no position condition.
            Assert.Equal("stats(named:Sleep).AsReference().Markers[Types(MarkerType:apnea-obstructive)].Periods.Count", method.Definition);
            // Saved and read back by its uid (as the parameter store does), it is the same method.
            var back = Lorvitor.ParameterLibrary.Models.MethodModel.FromJson(method.ToJson());
            Assert.Equal(method.Definition, Assert.IsType<Lorvitor.ParameterLibrary.Models.Methods.MarkerCount>(back).Definition);

            // Any other stage (here all sleep) counts in the Analysis period with a sleep-stage condition; a PLM index
            // is a count per hour of periodic limb movements.
            var index = (CustomWorkspaceParameter)NewParameters().Parse("Format(remLogicStats.PLM.PLMIndex(kAll, kPosNoPosition), \"0.0\")");
            Assert.IsType<Lorvitor.ParameterLibrary.Models.Methods.MarkerCountPerHour>(index.Parameter.Active.Value);
            Assert.StartsWith("stats(named:Analysis)", index.Parameter.Active.Value.Definition);
            Assert.Single(index.Parameter.Active.Value.Conditions.Active);
        }

        [Fact]
        public void Unknown_remLogic_expressions_and_unknown_marker_types_give_no_parameter()
        {
            var parameters = NewParameters();
            Assert.Null(parameters.Parse("Format(remLogicStats.Resp.Count(kNoSuchType, kSleep, kPosAll))"));
            Assert.Null(parameters.Parse("something else"));
        }
    }
}
