/*
 * Immutable pairing of an identifier, a display label and an action taking a bool and a string.
 * ToString returns the label.
 */
using System;

namespace BraneRix.PelmeRel
{
    public class LabelledFunc
    {
        public LabelledFunc(string identifier, string label, Action<bool, string> action)
        {
            Label = label;
            Action = action;
            Id = identifier;
        }

        public string Label { get; }
        public string Id { get; }

        public Action<bool, string> Action { get; }

        public override string ToString()
        {
            return Label;
        }
    }
}
