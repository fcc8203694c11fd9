/*
 * Names a set of marker types and combines them into one OR expression. The types are deep-copied
 * on construction, so a group never shares them with its caller. The expression is built lazily
 * and cached. Groups are ordered by name, then by type count, then type by type.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.Statistics;

namespace BraneRix.Workflow.Tasks
{
    public class ComparisonGroup:IComparable<ComparisonGroup>
    {
        private string _name;
        private List<MarkerType> _types;
        private Expression _expression;

        public ComparisonGroup(ComparisonGroup src)
            :this(src._name, src._types)
        {

        }

        public ComparisonGroup(string name, IEnumerable<MarkerType> types)
        {
            _name = name;
            _types = new List<MarkerType>();
            // Each type is cloned, so later changes to the caller's marker types do not alter the
            // group.
            foreach (MarkerType type in types) _types.Add((MarkerType)type.Clone());
        }
        public string Name { get { return _name; } }
        public MarkerType[] Types { get { return _types.ToArray(); } }
        public Expression Expression
        {
            get
            {
                // Built on first read and cached; with types A, B and C the result is A | B | C.
                // With no types it stays null and is recomputed on every read.
                if (_expression == null)
                {
                    foreach (MarkerType type in _types)
                    {
                        if (_expression == null) _expression = type;
                        else _expression |= type;
                    }
                }
                return _expression;
            }
        }
        public ComparisonGroup Clone()
        {
            return new ComparisonGroup(this);
        }
        public int CompareTo(ComparisonGroup other)
        {
            // Ordering compares the name first, then the number of types, then the types pairwise
            // by index; for example, equal names with 2 and 3 types give a negative result without
            // comparing any types.
            int ret = _name.CompareTo(other._name);
            if (ret == 0) {
                ret = _types.Count.CompareTo(other._types.Count); 
                if (ret == 0)
                {
                    for (int i = 0; i < _types.Count; i++)
                    {
                        ret = _types[i].CompareTo(other._types[i]); 
                        if (ret != 0) return ret;
                    }
                }
            }
            return ret;
        }
    }
}
