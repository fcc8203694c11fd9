/*
 * Describes a condition by a base unique id, a description template, the model type it applies to
 * and a delegate that writes the condition into a ReferenceMethod. An optional counter turns the
 * id into "uid(n)". That full Uid is the key under which Apply looks up arguments and with which
 * the description template is prepared.
 */
using System;
using System.Text.RegularExpressions;
using BraneRix.ComponentModel;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models
{
    public class MethodCondition : IUniquelyIdentifiable
    {
        private readonly string _uid;
        private string _description;
        private readonly string _baseDescription;
        private readonly Action<Func<string, MethodArgument>, ReferenceMethod> _apply;
        private int? _counter; 

        protected MethodCondition(string uniqueId, string baseDescription, MethodModelType appliesTo, bool isReferenceCondition, Action<Func<string, MethodArgument>, ReferenceMethod> apply, int? counter = null)
        {
            _uid = uniqueId;
            _baseDescription = baseDescription;
            this.AppliesTo = appliesTo;
            this.IsReferenceCondition = isReferenceCondition;
            _apply = apply;
            if (counter.HasValue)
            {
                _counter = counter.Value;
            }
        }

        public MethodCondition Clone()
        {
            // The clone keeps the counter, so it reports the same Uid until SetCounter is called
            // on it.
            return new MethodCondition(_uid, _baseDescription, AppliesTo, IsReferenceCondition, _apply, _counter);
        }

        public MethodModelType AppliesTo { get; private set; }

        public void Apply(MethodArguments arguments, ReferenceMethod method)
        {
            // Arguments are looked up by the current Uid, so the counter selects which argument
            // entries are read.
            _apply(key => arguments[Uid, key], method);
        }

        public bool IsReferenceCondition { get; private set; }

        public string Description
        {
            get
            {
                // The description is built once and cached; if it was read before SetCounter, it
                // keeps the earlier Uid for HasArgument and ToString.
                if (string.IsNullOrEmpty(_description))
                {
                    _description = ParameterFormat.Prepare(_baseDescription, Uid);
                }

                return _description;
            }
        }

        public bool HasArgument(string id)
        {
            return ParameterFormat.DescriptionContains(Description, id);
        }

        public override string ToString()
        {
            return ParameterFormat.ToTextBasedString(Description);
        }

        public void SetCounter(int counter)
        {
            _counter = counter;
        }

        /// <summary>
        /// "ABC" with counter 2 becomes "ABC(2)", and SplitUid reverses this.
        /// </summary>
        internal static string JoinUid(string uid, int counter)
        {
            return String.Format("{0}({1})", uid, counter);
        }

        internal static Pair<string, int?> SplitUid(string fullUid)
        {
            // "ABC(2)" gives ("ABC", 2) and "ABC" gives ("ABC", null); the uid stops at the first
            // '('.
            var result = Regex.Match(fullUid, "(?<uid>[^\\(]+)(\\((?<counter>\\d+)\\))?");

            var uid = result.Groups["uid"].Value;
            int? counter = null;
            if (result.Groups["counter"].Success)
            {
                counter = Convert.ToInt32(result.Groups["counter"].Value);
            }

            return new Pair<string, int?>(uid, counter);
        }

        public string Uid
        {
            get
            {
                if (_counter.HasValue)
                {
                    return JoinUid(_uid, _counter.Value);
                }
                return _uid;
            }
        }
    }
}
