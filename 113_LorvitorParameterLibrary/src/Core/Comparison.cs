/*
 * Turns a comparison name and a comma-separated argument string into a predicate. CreateCondition
 * tests a plain double, and CreateEpochCondition tests the value a caller-supplied selector reads
 * from an IEpoch. The arguments are parsed once, when the predicate is built, and the returned
 * lambda captures them. Single-bound methods read values[0]. Range methods use values[0] as the
 * lower bound and values[1] as the upper bound.
 */
using System;
using System.Globalization;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Core
{
  static class Comparison
  {
    /// <summary>
    /// Each constant's value is its own name, so callers must pass exactly these strings; the
    /// switch compares case-sensitively.
    /// </summary>
    public const string GreaterThan = nameof(GreaterThan);
    public const string GreaterOrEqual = nameof(GreaterOrEqual);
    public const string LessThan = nameof(LessThan);
    public const string LessOrEqual = nameof(LessOrEqual);
    public const string GreaterThanToLessThan = nameof(GreaterThanToLessThan);
    public const string GreaterThanToLessOrEqual = nameof(GreaterThanToLessOrEqual);
    public const string GreaterOrEqualToLessThan = nameof(GreaterOrEqualToLessThan);
    public const string GreaterOrEqualToLessOrEqual = nameof(GreaterOrEqualToLessOrEqual);

    internal static Func<double, bool> CreateCondition(string method, string args)
    {
      // Parsing runs before the method is checked, so malformed args throw even when the method
      // name is unknown.
      var values = ValuesFromArgs(args);

      switch (method)
      {
        case GreaterThan:
          return x =>
          {
            return x > values[0];
          };

        case GreaterOrEqual:
          return x =>
          {
            return x >= values[0];
          };

        case LessThan:
          return x =>
          {
            return x < values[0];
          };

        case LessOrEqual:
          return x =>
          {
            return x <= values[0];
          };

        // With args "1,5", an input of 3 gives true, while 1 and 5 give false; with only "1",
        // building succeeds but each call throws IndexOutOfRangeException.
        case GreaterThanToLessThan:
          return x =>
          {
            return x > values[0] && x < values[1];
          };

        case GreaterThanToLessOrEqual:
          return x =>
          {
            return x > values[0] && x <= values[1];
          };

        case GreaterOrEqualToLessThan:
          return x =>
          {
            return x >= values[0] && x < values[1];
          };

        case GreaterOrEqualToLessOrEqual:
          return x =>
          {
            return x >= values[0] && x <= values[1];
          };
      }

      // An unrecognized method name yields null rather than throwing, so callers must check the
      // result.
      return null;
    }
    /// <summary>
    /// Offers the same comparisons as CreateCondition, but each evaluation calls the selector once
    /// and tests that single value against both bounds.
    /// </summary>
    internal static Func<IEpoch, bool> CreateEpochCondition(Func<IEpoch, double> valueSelectorDelegate, string method, string args)
    {
      var values = ValuesFromArgs(args);

      switch (method)
      {
        case GreaterThan:
          return x =>
          {
            double epochValue = valueSelectorDelegate(x);
            return epochValue > values[0];
          };

        case GreaterOrEqual:
          return x =>
          {
            double epochValue = valueSelectorDelegate(x);
            return epochValue >= values[0];
          };

        case LessThan:
          return x =>
          {
            double epochValue = valueSelectorDelegate(x);
            return epochValue < values[0];
          };

        case LessOrEqual:
          return x =>
          {
            double epochValue = valueSelectorDelegate(x);
            return epochValue <= values[0];
          };

        case GreaterThanToLessThan:
          return x =>
          {
            double epochValue = valueSelectorDelegate(x);
            return epochValue > values[0] && epochValue < values[1];
          };

        case GreaterThanToLessOrEqual:
          return x =>
          {
            double epochValue = valueSelectorDelegate(x);
            return epochValue > values[0] && epochValue <= values[1];
          };

        case GreaterOrEqualToLessThan:
          return x =>
          {
            double epochValue = valueSelectorDelegate(x);
            return epochValue >= values[0] && epochValue < values[1];
          };

        case GreaterOrEqualToLessOrEqual:
          return x =>
          {
            double epochValue = valueSelectorDelegate(x);
            return epochValue >= values[0] && epochValue <= values[1];
          };
      }

      // As in CreateCondition, an unknown method returns null.
      return null;
    }

    /// <summary>
    /// Parses with the invariant culture, the one ValuesFilter writes with. Empty or non-numeric
    /// parts throw FormatException, and a null args throws before any method check.
    /// </summary>
    private static double[] ValuesFromArgs(string args)
    {
      // The default number style allows surrounding whitespace, so "1.5, 2" parses to [1.5, 2.0];
      // any values beyond the ones a method reads are ignored.
      return args.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
    }

  }
}
