/*
 * Describes one filter condition a method can carry: a base uid with an optional numeric counter,
 * a description template, the model types it applies to, and an apply callback. Uid joins the base
 * uid and counter as "uid_counter", and GetTrueUid splits such a string back apart. This is what
 * lets MethodConditions activate several copies of one condition. The argument lookup handed to
 * the callback is scoped to the current Uid, so each copy reads only its own arguments.
 */
using System;
using System.Text.RegularExpressions;
using Lorvitor.ComponentModel.UI;
using BraneRix.ComponentModel;
using Lorvitor.ParameterLibrary.Core;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;

namespace Lorvitor.ParameterLibrary.Models
{
    public class MethodCondition : IUniquelyIdentifiable
    {
        private readonly string _uid;
        private string _description;
        private readonly string _baseDescription;
        private readonly Action<Func<string, MethodArgument>, ReferenceMethod> _apply;
        /// <summary>
        /// Null marks the unsuffixed instance, whose Uid is the bare base uid.
        /// </summary>
        private int?_counter;
        private MethodModelType _AppliesTo;
        private bool _IsReferenceCondition;

        protected MethodCondition(string uniqueId, string baseDescription, MethodModelType appliesTo,
                                  bool isReferenceCondition, Action<Func<string, MethodArgument>, ReferenceMethod> apply,
                                  int? counter = null)
        {
            _uid = uniqueId;
            _baseDescription = baseDescription;
            SetAppliesTo(appliesTo);
            SetIsReferenceCondition(isReferenceCondition);
            _apply = apply;
            if (counter != null)
            {
                _counter = counter.Value;
            }
        }

        /// <summary>
        /// The named form the conditions call: IsMultiple fills the reference-condition slot.
        /// </summary>
        protected MethodCondition(string Id, string Name, MethodModelType SourceType, bool IsMultiple,
                                  Action<Func<string, MethodArgument>, ReferenceMethod> Assign)
            : this(Id, Name, SourceType, IsMultiple, Assign, null)
        {
        }

        /// <summary>
        /// The cached description is not copied. A clone given a new counter therefore builds its
        /// description from its new Uid.
        /// </summary>
        public MethodCondition Clone() => new MethodCondition(_uid, _baseDescription, AppliesTo,
                                                              IsReferenceCondition, _apply, _counter);

        public MethodModelType AppliesTo => _AppliesTo;

        private void SetAppliesTo(MethodModelType value0) => _AppliesTo = value0;

        /// <summary>
        /// The callback receives a function that maps an argument id to the argument owned by this
        /// Uid, or to null if there is none.
        /// </summary>
        public void Apply(MethodArguments arguments, ReferenceMethod method) =>
            _apply(id => arguments[Uid, id], method);

        public bool IsReferenceCondition => _IsReferenceCondition;

        private void SetIsReferenceCondition(bool value0) => _IsReferenceCondition = value0;

        /// <summary>
        ///     Gets the method filter description, which may replace argument strings with placeholder.
        /// </summary>
        public string Description
        {
            get
            {
                // Built once, on first read, from the Uid at that moment. SetCounter afterwards
                // does not refresh it, so the counter must be set before the first read.
                if (string.IsNullOrEmpty(_description))
                {
                    _description = ParameterFormat.RegisterArgument(_baseDescription, Uid);
                }

                return _description;
            }
        }

        public bool HasArgument(string id) => ParameterFormat.DescriptionContainsArgumentUid(Description, id);

        public override string ToString() => ParameterFormat.ToTextBasedString(Description);

        /// <summary>
        ///     Sets the counter to the given value.
        /// </summary>
        /// <param name="counter">The given counter.</param>
        public void SetCounter(int counter)
        {
            _counter = counter;
        }

        internal static string MakeUid(string uid, int counter) => $"{uid}_{counter}";

        internal static Pair<string, int?> GetTrueUid(string argumentUid)
        {
            // The lazy group 1 plus the end anchor take only a final underscore-digits run as the
            // counter: "X_2" gives ("X", 2), "X_10_3" gives ("X_10", 3), and "A_B" gives ("A_B",
            // null). An empty string fails to match and gives ("", null). Digits beyond the int
            // range make Convert.ToInt32 throw OverflowException.
            var match = Regex.Match(argumentUid, @"^(.+?)(_(\d+))?$");
            var uid = match.Groups[1].Value;
            int? counter = null;
            if (match.Groups[3].Success)
            {
                counter = Convert.ToInt32(match.Groups[3].Value);
            }

            return new Pair<string, int?>(uid, counter);
        }

        public string Uid => _counter != null ? MakeUid(_uid, _counter.Value) : _uid;
    }
}
