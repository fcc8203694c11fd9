/*
 * Defines the signal-based parameter methods. Each is a MethodModel subclass that supplies display
 * strings, an output type and a core ReferenceMethod from MethodDefBuilder. ApplyMethodArguments
 * reads the user's arguments by this model's Uid and a short key, and writes them into Method's
 * filter and reference settings. By usage, s1 names the signal group, p1 the reference period, m1
 * the marker types and v1 a percentage. Every class looks up all of its required arguments before
 * changing Method, so a missing one leaves Method untouched by that call. Clone rebuilds the same
 * concrete type around a cloned argument set.
 */
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;
using System;
using System.Linq;

namespace BraneRix.ParameterLibrary.Models.Methods
{
    /// <summary>
    /// Reports the signal value at a chosen centile within the named reference period, limited to
    /// one signal group. It is the only class here that forwards a numeric argument to
    /// Method.SetArguments.
    /// </summary>
    public class SignalCentileValue : MethodModel
    {
        /// <summary>
        /// The parameterless constructor starts from a new argument set tied to a fixed identifier
        /// string, and each class here passes a different one. The other constructor, which Clone
        /// uses, wraps an existing argument set instead.
        /// </summary>
        public SignalCentileValue() : this(new MethodArguments("7D8029A3-408E-4DF3-892F-522237B418F9")) { }

        public SignalCentileValue(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            // Passing cloned arguments through this class's own constructor keeps the copy's
            // concrete type. The copy therefore uses the same CreateBaseMethod and
            // ApplyMethodArguments as the original.
            return new SignalCentileValue(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            // A centile is a signal level, so the result is a floating value like the other
            // statistics here. Only the two duration classes at the end report a different output
            // type.
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodSignalCentileValueLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodSignalCentileValueExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodSignalCentileValueDefinitionFormat; }
        }

        /// <summary>
        /// Needs three arguments under this model's Uid: v1 (the centile as a percentage), s1 (the
        /// signal group name) and p1 (the reference period name). All three are looked up before
        /// anything is set, so if any is absent this call makes no change to Method.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var perArg = Arguments[Uid, "v1"];
            if (perArg == null) return;

            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            // Boundary trimming is switched on for the plain signal statistics. The epoch classes
            // below do not set it; they filter by marker types instead.
            Method.Filter.Marker.TrimAtBoundaries = true;
            // Only the first value of p1 and of s1 is used, and any further entries are ignored.
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];

            var percentage = Convert.ToDouble(perArg.Values[0]);
            // The percentage becomes a fraction with an upper cap of 1. For example, 95 gives
            // 0.95, while 150 gives 1.5 and is cut to 1. Only the upper end is capped.
            Method.SetArguments(Math.Min(percentage / 100, 1));
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Centile() is built here with no argument; the fraction reaches it later through
            // SetArguments in ApplyMethodArguments.
            return ParameterLibrary.Core.MethodDefBuilder.Signal.Centile();
        }

    }

    /// <summary>
    /// Averages each epoch's PeakToPeak measure, restricted by marker types, the reference period
    /// and a signal group. This class and the eight epoch classes after it share identical argument
    /// handling. They differ only in the aggregate (Average, Max, Min) and the per-epoch measure
    /// (PeakToPeak, Max, Min) passed to MethodDefBuilder.Epoch.
    /// </summary>
    public class SignalEpochAverageDrop : MethodModel
    {
        public SignalEpochAverageDrop() : this(new MethodArguments("962E5607-84F6-441A-8C56-1539CE6C2A90")) { }

        public SignalEpochAverageDrop(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalEpochAverageDrop(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.SignalEpochMethodAverageDropLabel; }
        }

        public override string Example
        {
            get { return Strings.SignalEpochMethodAverageDropExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.SignalEpochMethodAverageDropDefinitionFormat; }
        }

        /// <summary>
        /// Requires m1 (marker types), s1 and p1. Unlike the centile method, there is no numeric
        /// argument and no boundary trimming.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArg = Arguments[Uid, "m1"];
            if (markerArg == null) return;

            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;
      
            // The whole m1 list goes to the marker-type filter, so several marker types can be
            // selected at once. p1 and s1 contribute only their first entry.
            Method.Filter.Periods.Types.By(markerArg.Values);
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // The Drop variants are built on the PeakToPeak measure of each epoch; here that
            // measure is averaged across epochs.
            return ParameterLibrary.Core.MethodDefBuilder.Epoch.Average(ParameterLibrary.Core.EpochBased.Method.PeakToPeak);
        }

    }

    /// <summary>
    /// Same argument flow as SignalEpochAverageDrop, but it averages each epoch's maximum.
    /// </summary>
    public class SignalEpochAverageMax : MethodModel
    {
        public SignalEpochAverageMax() : this(new MethodArguments("EBF12876-10DD-45EB-AC98-590E5A4A0141")) { }

        public SignalEpochAverageMax(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalEpochAverageMax(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.SignalEpochMethodAverageMaxLabel; }
        }

        public override string Example
        {
            get { return Strings.SignalEpochMethodAverageMaxExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.SignalEpochMethodAverageMaxDefinitionFormat; }
        }

        /// <summary>
        /// m1, s1 and p1 must all be present; if one is missing, the method returns before any
        /// filter is set.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArg = Arguments[Uid, "m1"];
            if (markerArg == null) return;

            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            // The marker-type filter takes every m1 entry, while the period and group names use
            // index 0 only.
            Method.Filter.Periods.Types.By(markerArg.Values);
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Averages the per-epoch Max measure across epochs.
            return ParameterLibrary.Core.MethodDefBuilder.Epoch.Average(ParameterLibrary.Core.EpochBased.Method.Max);
        }
    }

    /// <summary>
    /// Averages each epoch's minimum; its arguments are handled as in the other epoch classes.
    /// </summary>
    public class SignalEpochAverageMin : MethodModel
    {
        public SignalEpochAverageMin() : this(new MethodArguments("FDEF923B-6207-48E0-AA5B-1877EE83ECC0")) { }

        public SignalEpochAverageMin(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalEpochAverageMin(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.SignalEpochMethodAverageMinLabel; }
        }

        public override string Example
        {
            get { return Strings.SignalEpochMethodAverageMinExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.SignalEpochMethodAverageMinDefinitionFormat; }
        }

        /// <summary>
        /// The same three-argument guard applies: all of m1, s1 and p1 are checked before Method is
        /// touched.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArg = Arguments[Uid, "m1"];
            if (markerArg == null) return;

            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Periods.Types.By(markerArg.Values);
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Averages the per-epoch Min measure across epochs.
            return ParameterLibrary.Core.MethodDefBuilder.Epoch.Average(ParameterLibrary.Core.EpochBased.Method.Min);
        }
    }

    /// <summary>
    /// Takes the largest per-epoch peak-to-peak value instead of the average.
    /// </summary>
    public class SignalEpochMaxDrop : MethodModel
    {
        public SignalEpochMaxDrop() : this(new MethodArguments("B35C27E9-4F0A-4D88-966A-3018822B6E97")) { }

        public SignalEpochMaxDrop(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalEpochMaxDrop(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.SignalEpochMethodMaxDropLabel; }
        }

        public override string Example
        {
            get { return Strings.SignalEpochMethodMaxDropExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.SignalEpochMethodMaxDropDefinitionFormat; }
        }

        /// <summary>
        /// Reads the same m1, s1 and p1 arguments; only the builder call below sets this class
        /// apart from its epoch siblings.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArg = Arguments[Uid, "m1"];
            if (markerArg == null) return;

            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Periods.Types.By(markerArg.Values);
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Max across epochs, applied to each epoch's PeakToPeak measure.
            return ParameterLibrary.Core.MethodDefBuilder.Epoch.Max(ParameterLibrary.Core.EpochBased.Method.PeakToPeak);
        }
    }

    /// <summary>
    /// Takes the largest of the per-epoch maxima.
    /// </summary>
    public class SignalEpochMaxMax : MethodModel
    {
        public SignalEpochMaxMax() : this(new MethodArguments("956B02E1-962F-4E80-96AA-C8903711CEE4")) { }

        public SignalEpochMaxMax(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalEpochMaxMax(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.SignalEpochMethodMaxMaxLabel; }
        }

        public override string Example
        {
            get { return Strings.SignalEpochMethodMaxMaxExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.SignalEpochMethodMaxMaxDefinitionFormat; }
        }

        protected override void ApplyMethodArguments()
        {
            var markerArg = Arguments[Uid, "m1"];
            if (markerArg == null) return;

            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Periods.Types.By(markerArg.Values);
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Max across epochs of the per-epoch Max measure.
            return ParameterLibrary.Core.MethodDefBuilder.Epoch.Max(ParameterLibrary.Core.EpochBased.Method.Max);
        }
    }

    /// <summary>
    /// Takes the largest of the per-epoch minima.
    /// </summary>
    public class SignalEpochMaxMin : MethodModel
    {
        public SignalEpochMaxMin() : this(new MethodArguments("BE23093D-8584-4A43-A911-66A618DF9A00")) { }

        public SignalEpochMaxMin(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalEpochMaxMin(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.SignalEpochMethodMaxMinLabel; }
        }

        public override string Example
        {
            get { return Strings.SignalEpochMethodMaxMinExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.SignalEpochMethodMaxMinDefinitionFormat; }
        }

        protected override void ApplyMethodArguments()
        {
            var markerArg = Arguments[Uid, "m1"];
            if (markerArg == null) return;

            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Periods.Types.By(markerArg.Values);
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Max across epochs of the per-epoch Min measure.
            return ParameterLibrary.Core.MethodDefBuilder.Epoch.Max(ParameterLibrary.Core.EpochBased.Method.Min);
        }
    }

    /// <summary>
    /// Takes the smallest per-epoch peak-to-peak value.
    /// </summary>
    public class SignalEpochMinDrop : MethodModel
    {
        public SignalEpochMinDrop() : this(new MethodArguments("4AEB2DA7-4F4F-4A40-8C1D-262876F965DF")) { }

        public SignalEpochMinDrop(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalEpochMinDrop(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.SignalEpochMethodMinDropLabel; }
        }

        public override string Example
        {
            get { return Strings.SignalEpochMethodMinDropExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.SignalEpochMethodMinDropDefinitionFormat; }
        }

        protected override void ApplyMethodArguments()
        {
            var markerArg = Arguments[Uid, "m1"];
            if (markerArg == null) return;

            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Periods.Types.By(markerArg.Values);
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Min across epochs of the per-epoch PeakToPeak measure.
            return ParameterLibrary.Core.MethodDefBuilder.Epoch.Min(ParameterLibrary.Core.EpochBased.Method.PeakToPeak);
        }
    }

    /// <summary>
    /// Takes the smallest of the per-epoch maxima.
    /// </summary>
    public class SignalEpochMinMax : MethodModel
    {
        public SignalEpochMinMax() : this(new MethodArguments("B28E3359-24A4-4F5B-A650-F0B5F78298A2")) { }

        public SignalEpochMinMax(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalEpochMinMax(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.SignalEpochMethodMinMaxLabel; }
        }

        public override string Example
        {
            get { return Strings.SignalEpochMethodMinMaxExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.SignalEpochMethodMinMaxDefinitionFormat; }
        }

        protected override void ApplyMethodArguments()
        {
            var markerArg = Arguments[Uid, "m1"];
            if (markerArg == null) return;

            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Periods.Types.By(markerArg.Values);
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Min across epochs of the per-epoch Max measure.
            return ParameterLibrary.Core.MethodDefBuilder.Epoch.Min(ParameterLibrary.Core.EpochBased.Method.Max);
        }
    }

    /// <summary>
    /// Takes the smallest of the per-epoch minima.
    /// </summary>
    public class SignalEpochMinMin : MethodModel
    {
        public SignalEpochMinMin() : this(new MethodArguments("2E03784B-53F2-4D82-9C6C-F9057AB366DF")) { }

        public SignalEpochMinMin(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalEpochMinMin(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.SignalEpochMethodMinMinLabel; }
        }

        public override string Example
        {
            get { return Strings.SignalEpochMethodMinMinExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.SignalEpochMethodMinMinDefinitionFormat; }
        }

        protected override void ApplyMethodArguments()
        {
            var markerArg = Arguments[Uid, "m1"];
            if (markerArg == null) return;

            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Periods.Types.By(markerArg.Values);
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Min across epochs of the per-epoch Min measure.
            return ParameterLibrary.Core.MethodDefBuilder.Epoch.Min(ParameterLibrary.Core.EpochBased.Method.Min);
        }
    }
   
    /// <summary>
    /// A plain signal statistic over the reference period and signal group, with no marker filter
    /// and no numeric argument. The median, minimum, standard deviation and both duration classes
    /// below share this two-argument setup. They differ only in the builder call and, for the
    /// duration classes, the output type.
    /// </summary>
    public class SignalMaximumValue : MethodModel
    {
        public SignalMaximumValue() : this(new MethodArguments("BA6ECA59-071A-4EC3-81EC-6883C5AC9875")) { }

        public SignalMaximumValue(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalMaximumValue(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodSignalMaximumValueLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodSignalMaximumValueExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodSignalMaximumValueDefinitionFormat; }
        }

        /// <summary>
        /// Only s1 and p1 are read. Both are checked before boundary trimming is switched on, so
        /// trimming is set only when both exist.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Builds the core maximum-value method with no extra parameters.
            return ParameterLibrary.Core.MethodDefBuilder.Signal.MaxValue();
        }
    }

    /// <summary>
    /// Median of the signal within the reference period, configured the same way as
    /// SignalMaximumValue.
    /// </summary>
    public class SignalMedianValue : MethodModel
    {
        public SignalMedianValue() : this(new MethodArguments("BF833946-617E-4643-83A9-AA287A511123")) { }

        public SignalMedianValue(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalMedianValue(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodSignalMedianValueLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodSignalMedianValueExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodSignalMedianValueDefinitionFormat; }
        }

        protected override void ApplyMethodArguments()
        {
            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Builds the core median method; no percentage is involved, unlike the centile method.
            return ParameterLibrary.Core.MethodDefBuilder.Signal.Median();
        }
    }

    /// <summary>
    /// Minimum of the signal within the reference period, using the shared s1/p1 setup.
    /// </summary>
    public class SignalMinimumValue : MethodModel
    {
        public SignalMinimumValue() : this(new MethodArguments("E6409D0A-7434-41ED-BB93-648323146464")) { }

        public SignalMinimumValue(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalMinimumValue(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodSignalMinimumValueLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodSignalMinimumValueExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodSignalMinimumValueDefinitionFormat; }
        }

        protected override void ApplyMethodArguments()
        {
            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Builds the core minimum-value method.
            return ParameterLibrary.Core.MethodDefBuilder.Signal.MinValue();
        }
    }

    /// <summary>
    /// Standard deviation of the signal within the reference period, using the shared s1/p1 setup.
    /// </summary>
    public class SignalStdValue : MethodModel
    {
        public SignalStdValue() : this(new MethodArguments("D1A3EF56-0165-4BC4-B14E-6581DA4A97A0")) { }

        public SignalStdValue(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalStdValue(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodSignalStdValueLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodSignalStdValueExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodSignalStdValueDefinitionFormat; }
        }

        protected override void ApplyMethodArguments()
        {
            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // Builds the core standard-deviation method.
            return ParameterLibrary.Core.MethodDefBuilder.Signal.StandardDeviation();
        }
    }

    /// <summary>
    /// Reports a total duration rather than a signal level, but still reads the signal group and
    /// reference period like the statistics above.
    /// </summary>
    public class SignalTotalDuration : MethodModel
    {
        public SignalTotalDuration() : this(new MethodArguments("4A91EEF0-E468-4423-B631-52BC9C6946B7")) { }

        public SignalTotalDuration(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalTotalDuration(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            // Duration output, unlike the floating values of every other class here except the
            // percentage variant.
            get { return MethodOutputType.Duration; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodTotalDurationInSignalLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodTotalDurationInSignalExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodTotalDurationInSignalDefinitionFormat; }
        }

        protected override void ApplyMethodArguments()
        {
            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // The builder comes from MethodDefBuilder.Period rather than Signal, even though this
            // class is typed as a Signal method.
            return ParameterLibrary.Core.MethodDefBuilder.Period.TotalDuration();
        }
    }

    /// <summary>
    /// Reports the same total duration as a percentage, built from the Period builder.
    /// </summary>
    public class SignalTotalDurationPercentage : MethodModel
    {
        public SignalTotalDurationPercentage() : this(new MethodArguments("05FE4695-2508-449F-86C3-34445FE0E3E2")) { }

        public SignalTotalDurationPercentage(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalTotalDurationPercentage(this.Arguments.Clone());
        }


        public override MethodOutputType OutputType
        {
            // The Percentage output type distinguishes this class from SignalTotalDuration, which
            // otherwise has identical argument handling.
            get { return MethodOutputType.Percentage; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodTotalDurationInSignalPercentageLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodTotalDurationInSignalPercentageExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodTotalDurationInSignalPercentageDefinitionFormat; }
        }

        protected override void ApplyMethodArguments()
        {
            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            // DurationPercentage() builds the percentage form of the period duration.
            return ParameterLibrary.Core.MethodDefBuilder.Period.DurationPercentage();
        }
    }

}
