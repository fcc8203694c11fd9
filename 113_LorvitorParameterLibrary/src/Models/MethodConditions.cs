/*
 * Offers the conditions that fit one method model type and tracks which of them are active on a
 * MethodArguments instance. Active state lives only in the arguments' condition uid set.
 * ActivateNew adds a uid there, adding a counter suffix when the plain uid is already taken.
 * Active rebuilds condition objects from those uids by matching each base uid against the
 * available list. SetArguments, which the constructor calls, moves the Modified subscription from
 * the old arguments to the new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ParameterLibrary.Models
{
    public class MethodConditions
    {
        private MethodArguments _arguments;
        /// <summary>
        /// Filled once at construction from the full list and never changed afterwards.
        /// </summary>
        private readonly MethodCondition[] _availableConditions;

        /// <summary>
        /// A modelType of zero lets every condition through, since x &amp; 0 is always 0.
        /// </summary>
        public MethodConditions(MethodModelType modelType, MethodArguments arguments)
        {
            // Bit-flag match: a condition is offered when its AppliesTo includes the model type.
            _availableConditions = AllConditions().Where(c => (c.AppliesTo & modelType) == modelType).ToArray();
            SetArguments(arguments);
        }

        public void SetArguments(MethodArguments arguments)
        {
            // Unsubscribe first so the previous arguments stop calling back into this instance.
            if (_arguments != null)
            {
                _arguments.Modified -= OnArgumentsModified;
            }

            _arguments = arguments;
            // arguments must not be null, because subscribing on null throws.
            arguments.Modified += OnArgumentsModified;
        }

        private void OnArgumentsModified(object o, EventArgs eventArgs)
        {
        }

        public string ActivateNew<T>() where T : MethodCondition, new()
        {
            // Picks the first available condition of type T, in AllConditions order. It is null
            // when T was filtered out for this model type.
            var condition = _availableConditions.FirstOrDefault(cc => cc is T);
            if (condition == null)
            {
                throw new ArgumentException("Method does not apply to this condition.");
            }

            return ActivateNew(condition.Uid);
        }

        public string ActivateNew(string uid)
        {
            // The first copy keeps the bare uid, and later copies get suffixes starting at 2. With
            // "X" and "X_2" active, the loop tries "X_2" and then returns "X_3".
            var counter = 1;
            var uniqueUid = uid;
            while(_arguments.HasCondition(uniqueUid))
            {
                counter ++;
                uniqueUid = MethodCondition.MakeUid(uid, counter);
            }
            // AddCondition raises Modified on the arguments.
            _arguments.AddCondition(uniqueUid);
            return uniqueUid;
        }

        public IEnumerable<MethodCondition> Available => _availableConditions;

        public IEnumerable<MethodCondition> Active
        {
            get
            {
                var newList = new List<MethodCondition>();
                // Uids whose base matches no available condition are skipped, so the result can be
                // shorter than ConditionUids. Each read builds fresh clones, and changes to them
                // are not stored.
                foreach (var uid in _arguments.ConditionUids)
                {
                    var pair = MethodCondition.GetTrueUid(uid);
                    var matchingCondition = _availableConditions.FirstOrDefault(mt => mt.Uid == pair.First);
                    if (matchingCondition != null)
                    {
                        // Clone before SetCounter so the shared available instance keeps its bare
                        // Uid.
                        var newCondition = matchingCondition.Clone();
                        if (pair.Second != null)
                        {
                            newCondition.SetCounter(pair.Second.Value);
                        }
                        newList.Add(newCondition);
                    }
                }
                return newList;
            }
        }

        #region Condition Definitions

        /// <summary>
        /// Returns a new array on each call, so each MethodConditions holds its own condition
        /// instances. The array order sets the order of Available and which instance
        /// ActivateNew&lt;T&gt; finds first.
        /// </summary>
        private static IEnumerable<MethodCondition> AllConditions()
        {
            return new MethodCondition[]
                   {
                       new Conditions.PeriodInNamed(),
                       new Conditions.PeriodInEvents(),
                       new Conditions.PeriodOverlaps(),
                       new Conditions.PeriodDoesNotOverlap(),
                       new Conditions.MarkerStartsIn(),
                       new Conditions.MarkerEndsIn(),
                       new Conditions.MarkerOverlaps(),
                       new Conditions.MarkerDoesNotOverlap(),
                       new Conditions.MarkerIsFollowedBy(),
                       new Conditions.MarkerIsPrecededBy(),
                       new Conditions.MarkerIsNotFollowedBy(),
                       new Conditions.MarkerIsNotPrecededBy(),
                       new Conditions.MarkerIsNear(),
                       new Conditions.MarkerIsNotNear(),
                       new Conditions.MarkerScoredOnSignal(),
                       new Conditions.MarkerDropAtLeast(),
                       new Conditions.MarkerDropGreaterThan(),
                       new Conditions.MarkerDropUpTo(),
                       new Conditions.MarkerDropLessThan(),
                       new Conditions.MarkerMinValueLessThan(),
                       new Conditions.MarkerMinValueAtLeast(),
                       new Conditions.MarkerMinValueGreaterThan(),
                       new Conditions.MarkerMinValueUpTo(),
                       new Conditions.MarkerMaxValueLessThan(),
                       new Conditions.MarkerMaxValueAtLeast(),
                       new Conditions.MarkerMaxValueGreaterThan(),
                       new Conditions.MarkerMaxValueUpTo(),
                       new Conditions.MarkerSignalValuesLessThan(),
                       new Conditions.MarkerSignalValuesLessOrEqual(),
                       new Conditions.MarkerSignalValuesGreaterThan(),
                       new Conditions.MarkerSignalValuesGreaterOrEqual(),
                       new Conditions.SignalWithinEvents(),
                       new Conditions.SignalOutsideOfEvents(),
                       new Conditions.SignalValuesLessThan(),
                       new Conditions.SignalValuesLessOrEqual(),
                       new Conditions.SignalValuesGreaterThan(),
                       new Conditions.SignalValuesGreaterOrEqual(),
                   };
        }

        #endregion
    }
}
