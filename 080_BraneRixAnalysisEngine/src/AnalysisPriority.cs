using System.Collections.Generic;
using System.Linq;

namespace BraneRix.AnalysisEngine
{
    /// <summary>
    /// Prevents circular nested dependencies by the use of conditions.
    /// </summary>
    public class AnalysisPriority
    {
        #region Private fields
        private readonly List<Condition> conditions;
        #endregion

        #region Public methods
        /// <summary>
        /// Structure to hold simple priority conditions
        /// </summary>
        public struct Condition
        {
            /// <summary>
            /// In a condition, First must run before Then.
            /// </summary>
            public string First;
            public string Then;

            /// <summary>
            /// Constructs a new Condition object.
            /// </summary>
           public Condition(string first, string then)
            {
                this.First = first;
                this.Then = then;
            }
        }
        /// <summary>
        /// Constructs a new AnalysisPriority object.
        /// </summary>
        public AnalysisPriority()
        {
            this.conditions = new List<Condition>();
        }
        /// <summary>
        /// Adds an absolute dependency.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="then"></param>
        /// <returns>
        /// True if added, false otherwise.
        /// </returns>
        public bool AddDependency(string first, string then)
        {
            // An edge is refused when "then before first" can already be reached: it would
            // close a cycle.
            if(!IsFirst(then, first))
            {
                this.conditions.Add(new Condition(first, then));
                return true;
            }
            return false;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Checks whether first is already known to come before then, directly or through the chain
        /// of conditions that start at first.
        /// </summary>
        private bool IsFirst(string first, string then)
        {
            bool b;
            // check if there is a conflict to if it isn't in the list, assume it isn't conflicted,
            if(!this.conditions.Any(condition => condition.First == first))
                return false;
            if(this.conditions.Any(condition => condition.First == first && condition.Then == then))
                return true;
            b = false;
            // Walks on through the nodes that first leads to; a cycle in the stored conditions
            // would make this recursion run forever, but AddDependency refuses edges that would
            // create one.
            foreach(Condition condition in this.conditions.Where(cond => cond.First == first))
            {
                b = b || IsFirst(condition.Then, then);
            }
            return b;
        }
        #endregion
    }
}
