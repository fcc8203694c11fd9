/*
 * Exercises the parameter library's model layer without any UI. It covers method arguments and
 * their JSON round trip, value formats, named periods, method models with their conditions, the
 * text filters that definitions are built from, and custom parameters in DTO and JSON form. Each
 * test builds its objects from the Method uid and plain strings and checks them through the public
 * API. The internal FilterParameters parser is the exception and is reached by reflection. One
 * test switches the thread culture and restores it in a finally block so later tests on the thread
 * see the original culture.
 */
using System;
using System.Linq;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.ParameterLibrary.Models.Formats;
using Lorvitor.ParameterLibrary.Periods;
using Xunit;

namespace Tests
{
    public class ParameterLibraryTests
    {
        /// <summary>
        /// MethodModel.FromUid resolves this uid to a MarkerTotalDuration model, as one test
        /// asserts. The same string is also the owner uid of the method's own arguments and the
        /// custom parameter's method id.
        /// </summary>
        private const string Method = "BBBAD59E-8376-4AB7-9E13-05C03783885F";

        [Fact]
        public void Method_arguments_read_back_what_they_write_and_drop_arguments_of_inactive_owners()
        {
            // The collection's owner is the method, but each argument names its own owner uid.
            // Condition arguments can therefore sit beside the method's own and are told apart by
            // owner.
            var args = new MethodArguments(Method);
            args.Set(new MethodArgument(Method, "m1", MethodArgument.ArgType.Marker, "Apnea", "Hypopnea"));
            args.Set(new MethodArgument("cond-1", "v1", MethodArgument.ArgType.Value, "10"));
            args.Set(new MethodArgument("cond-2", "v1", MethodArgument.ArgType.Value, "20"));
            // Only cond-1 is active, so cond-2's argument is expected to be gone after the JSON
            // round trip while cond-1's survives.
            args.SetActiveConditionsUids(new[] { "cond-1" });
            args.SetFormat<MinutesFormat>();

            // An empty owner uid takes the one stored in the JSON.
            var back = MethodArguments.FromJson(args.ToJson(), null);

            Assert.Equal(Method, back.OwnerUid);
            Assert.Equal("Minutes", back.FormatUid);
            Assert.Equal(new[] { "Apnea", "Hypopnea" }, back[Method, "m1"].Values);
            // Arguments can be looked up by owner and name, or by one key joining them as
            // owner+name.
            Assert.Equal("10", back["cond-1+v1"].Values[0]);
            Assert.Null(back["cond-2+v1"]);
            Assert.True(back.HasCondition("cond-1"));
            // Of the two surviving arguments only m1 is a marker. ArgType.Any matches both m1 and
            // cond-1's value, giving a count of 2.
            Assert.Single(back.List(MethodArgument.ArgType.Marker));
            Assert.Equal(2, back.List(MethodArgument.ArgType.Any).Count());
        }

        [Fact]
        public void Duration_formats_give_minutes_and_no_value_for_a_missing_duration()
        {
            var format = new MinutesFormat();
            var args = new MethodArguments(Method);

            // 90 s gives 1.5 minutes. TimeSpan.MinValue counts as a missing duration and yields
            // null rather than a huge negative number.
            Assert.Equal(1.5, format.FormatValue(MethodOutputType.Duration, args, TimeSpan.FromSeconds(90)));
            Assert.Null(format.FormatValue(MethodOutputType.Duration, args, TimeSpan.MinValue));
            // The default format scales a percentage fraction by 100, so 0.25 becomes 25.
            Assert.Equal(25d, new DefaultFormat().FormatValue(MethodOutputType.Percentage, args, 0.25));
        }

        [Fact]
        public void A_format_with_default_falls_back_to_its_default_argument_for_NaN()
        {
            var format = new FloatingValueWithDefaultFormat();
            var args = new MethodArguments(Method);
            // With no DefaultValue argument owned by the format yet, NaN has nothing to fall back
            // to and gives null.
            Assert.Null(format.FormatValue(MethodOutputType.FloatingValue, args, double.NaN));

            // The format reads its own settings from arguments owned by its Uid, so they live in
            // the same collection as the method's arguments.
            args.Set(new MethodArgument(format.Uid, "DefaultValue", MethodArgument.ArgType.Value, "-1"));
            args.Set(new MethodArgument(format.Uid, "DecimalPlaces", MethodArgument.ArgType.PositiveInteger, "1"));

            // NaN now takes the DefaultValue argument, -1.
            Assert.Equal(-1d, format.FormatValue(MethodOutputType.FloatingValue, args, double.NaN));
            Assert.Equal(2.5, format.FormatValue(MethodOutputType.FloatingValue, args, 2.5));
            // DecimalPlaces 1 rounds 2.46 to 2.5. The expected text is built with the current
            // culture, so the assertion holds whatever decimal separator that culture uses.
            Assert.Equal(Math.Round(2.46, 1).ToString(), format.FormatValueAsString(args, 2.46));
        }

        [Fact]
        public void Named_periods_are_read_from_period_arguments()
        {
            // Nap(2) is parsed into a value equal to the factory's, while Sleep maps to the shared
            // instance itself. Matching is case-sensitive, so lower-case sleep gives null.
            Assert.Equal(NamedPeriods.Nap(2), NamedPeriods.FromPeriodsArg("Nap(2)"));
            Assert.Same(NamedPeriods.Sleep, NamedPeriods.FromPeriodsArg("Sleep"));
            Assert.Null(NamedPeriods.FromPeriodsArg("sleep"));
        }

        [Fact]
        public void A_method_model_from_its_uid_builds_its_definition_and_a_condition_adds_its_filter()
        {
            // The uid alone picks the concrete method type.
            var model = MethodModel.FromUid(Method);
            Assert.IsType<Lorvitor.ParameterLibrary.Models.Methods.MarkerTotalDuration>(model);
            var args = new MethodArguments(Method);
            args.Set(new MethodArgument(Method, "m1", MethodArgument.ArgType.Marker, "Apnea"));
            args.Set(new MethodArgument(Method, "p1", MethodArgument.ArgType.Period, "Sleep"));
            // Definition is built from the assigned arguments, so the marker and period names show
            // up in its text.
            model.Arguments = args;
            var plain = model.Definition;
            Assert.StartsWith("stats", plain);
            Assert.Contains("Apnea", plain);
            Assert.Contains("Sleep", plain);

            // MarkerDropLessThan (a marker-only condition) is offered to this marker method and,
            // once active with a value, adds a peak-to-peak filter to the definition.
            var drop = model.Conditions.Available.OfType<Lorvitor.ParameterLibrary.Models.Conditions.MarkerDropLessThan>().Single();
            // Activating adds the condition, but its threshold comes from an argument owned by the
            // condition's Uid under the name v1.
            model.Activate(drop);
            model.Arguments.Set(new MethodArgument(drop.Uid, "v1", MethodArgument.ArgType.Value, "3"));
            Assert.NotEqual(plain, model.Definition);
            // Stripping the plain definition's text leaves what the condition added, and that part
            // must carry the threshold 3.
            Assert.Contains("3", model.Definition.Replace(plain, ""));
            // The signal-value condition is not offered to this marker method.
            Assert.DoesNotContain(model.Conditions.Available, c => c is Lorvitor.ParameterLibrary.Models.Conditions.SignalValuesLessThan);
        }

        [Fact]
        public void A_type_filter_writes_a_restriction_and_reads_it_back_as_an_expression()
        {
            var filter = new Lorvitor.ParameterLibrary.Core.TypeBasedFilter();
            // By takes types in the $,Name form and the filter wraps them into one Restrict(...)
            // term.
            filter.By(new[] { "$,Apnea" });
            var definition = filter.AsFilterDefinition();
            Assert.Equal("Restrict($,Apnea)", definition);

            // "$," names a marker type, "$;" a type name.
            var marker = Lorvitor.ParameterLibrary.Core.TypeBasedFilter.ToExpression(definition);
            // Reading back gives the parsed marker type, equal to what MarkerType.Parse returns
            // for the same name.
            Assert.Equal(Lorvitor.ComponentModel.MarkerType.Parse("Apnea"), marker);
            Assert.IsType<Lorvitor.ComponentModel.TypeName>(Lorvitor.ParameterLibrary.Core.TypeBasedFilter.ToExpression("Restrict($;Snore)"));
            // Not a restriction: nothing is read.
            Assert.Null(Lorvitor.ParameterLibrary.Core.TypeBasedFilter.ToExpression("Other($,Apnea)"));
        }

        [Fact]
        public void Marker_conditions_join_their_restrictions_and_links_with_and()
        {
            var conditions = new Lorvitor.ParameterLibrary.Core.MarkerConditionsFilter();
            // With no restriction or link set, the filter writes nothing at all, not even a
            // separator.
            Assert.Equal(string.Empty, conditions.ToString());

            conditions.StartingIn.By(new[] { "$,Sleep" });
            // The link takes the type list, a link relation and the number 15, which must show up
            // in the written text.
            conditions.FollowedBy(new[] { "$,Arousal" }, Lorvitor.ComponentModel.Period.LinkRelation.Any, 15);
            var text = conditions.ToString();

            // Here the starting-in restriction precedes the link, joined by " and ". Only the
            // link's leading part is pinned down; the rest is only checked for the 15.
            Assert.StartsWith("MarkerStartingIn(Restrict($,Sleep)) and MarkerFollowedBy(Restrict($,Arousal), ", text);
            Assert.Contains("15", text);
        }

        [Fact]
        public void A_custom_parameter_goes_to_its_stored_form_and_back_with_its_method_and_arguments()
        {
            var model = MethodModel.FromUid(Method);
            var args = new MethodArguments(Method);
            args.Set(new MethodArgument(Method, "m1", MethodArgument.ArgType.Marker, "Apnea"));
            args.Set(new MethodArgument(Method, "p1", MethodArgument.ArgType.Period, "Sleep"));
            model.Arguments = args;
            // The parameter wraps the model, and Name and Category are observable values set
            // through Value.
            var parameter = new CustomParameter(model);
            parameter.Name.Value = "Apnea time";
            parameter.Category.Value = "Respiration";

            // The DTO stores the method as a Guid parsed from the uid string.
            var dto = parameter.ToDto();
            Assert.Equal(Guid.Parse(Method), dto.MethodId);
            var back = CustomParameter.FromDto(dto);

            Assert.Equal("Apnea time", back.Name.Value);
            // FromDto rebuilds the method model with its arguments, so the restored definition
            // matches the original text.
            Assert.Equal(model.Definition, back.Active.Value.Definition);
            // CompareTo gives 0 between the restored copy and the original.
            Assert.Equal(0, back.CompareTo(parameter));
            // A description whose method id names no method gives a parameter without a method.
            dto.MethodId = Guid.NewGuid();
            // FromDto still returns a parameter here; only its Active value is null.
            Assert.Null(CustomParameter.FromDto(dto).Active.Value);
        }

        [Fact]
        public void A_custom_parameter_read_from_json_keeps_its_description_and_no_alias()
        {
            // The JSON uses lower-case keys, embeds the method model's own JSON under active and
            // writes no alias key.
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(new { name = "Apnea time", category = "Respiration", description = "Time in apnea", active = MethodModel.FromUid(Method).ToJson() });
            var parameter = CustomParameter.FromJson(json);

            Assert.Equal("Time in apnea", parameter.Description);
            // A missing alias reads as an empty string, not null.
            Assert.Equal(string.Empty, parameter.Alias);
        }

        [Fact]
        public void A_period_filter_writes_its_days_named_periods_and_types()
        {
            var filter = new Lorvitor.ParameterLibrary.Core.PeriodBasedFilter();
            // The three day numbers come out as {1,4}-0. The day part and the named period share
            // one brace block separated by |, and the type restriction follows after a space.
            filter.ByDays(1, 4, 0);
            filter.Names.By("Nap(2)");
            filter.Types.By(new[] { "$,Apnea" });
            Assert.Equal("{{1,4}-0|?named:Nap(2)} Restrict($,Apnea)", filter.AsFilterDefinition());
        }

        [Fact]
        public void Filter_parameters_read_a_type_restriction_and_a_value_condition_block_by_block()
        {
            // FilterParameters is internal: reached through reflection.
            var type = typeof(Lorvitor.ParameterLibrary.Core.TypeBasedFilter).Assembly.GetType("Lorvitor.ParameterLibrary.Core.FilterParameters");
            var args = new object[] { "[Restrict($,Apnea)].[ByValues(GreaterThan(3))]" };
            // ParseFrom takes its text by reference, and reflection writes the unread remainder
            // back into args[0]. The first call reads the leading Restrict block and leaves the
            // ByValues block. The second call, on the same array, reads that block and leaves an
            // empty string.
            var types = type.GetMethod("ParseFrom").Invoke(null, args);
            var values = type.GetMethod("ParseFrom").Invoke(null, args);

            // The first result carries the marker type as its FilterExpression.
            Assert.Equal(Lorvitor.ComponentModel.MarkerType.Parse("Apnea"), type.GetProperty("FilterExpression").GetValue(types));
            var condition = (Func<double, bool>)type.GetProperty("Condition").GetValue(values);
            // GreaterThan(3) is strict: of 1, 3, 5 and 7 only 5 and 7 pass.
            Assert.Equal(new[] { 5d, 7d }, new[] { 1d, 3d, 5d, 7d }.Where(condition));
            Assert.Equal(string.Empty, args[0]);
        }

        [Fact]
        public void A_fractional_value_bound_keeps_its_fraction_under_a_decimal_comma_culture()
        {
            // The culture is saved so the finally block can restore it for later tests on this
            // thread.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes 1.5 as 1,5, so any text round trip of the bound through the current
            // culture is exercised.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var condition = BraneRix.ParameterLibrary.Core.ValuesFilter.GreaterThan(1.5).AsFunction();
                // 1.2 must fail and 1.8 must pass. A bound read as 1 would let 1.2 through, and
                // one read as 15 would reject 1.8.
                Assert.False(condition(1.2));
                Assert.True(condition(1.8));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Only_the_formats_that_cover_a_methods_output_apply_to_it()
        {
            // The result holds the formats whose output type covers Percentage.
            var units = MethodFormats.ApplicableTo(MethodOutputType.Percentage).ToList();

            Assert.Contains(units, f => f is PercentageFormat);
            Assert.DoesNotContain(units, f => f is DateFormat);
            // OutputType is a flag set. Masking with Percentage and getting Percentage back means
            // each listed format includes that flag, possibly among others.
            Assert.All(units, f => Assert.Equal(MethodOutputType.Percentage, f.OutputType & MethodOutputType.Percentage));
        }
    }
}
