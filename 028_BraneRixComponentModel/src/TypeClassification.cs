/*
 * Filters marker types by their classification string. A marker type passes when its
 * classification equals this value, and the result flips when inverted. A key is checked through
 * its type, while signal types and type names always pass.
 */
namespace BraneRix.ComponentModel
{
    public class TypeClassification : StringExpression
    {
        public TypeClassification(string classification) : base(classification) {}

        /// <summary>
        /// A null left side equals only a null right side; otherwise the base Equals decides.
        /// </summary>
        public static bool operator ==(TypeClassification first, TypeClassification second)
        {
            if (ReferenceEquals(first, null))
            {
                return ReferenceEquals(second, null);
            }
            return first.Equals(second);
        }

        public static bool operator !=(TypeClassification first, TypeClassification second)
        {
            return !(first == second);
        }

        public static TypeClassification Empty
        {
            // Built anew on each read, so changes to one returned instance never reach another.
            get { return new TypeClassification(string.Empty); }
        }

        public override bool Matches(MarkerKey key)
        {
            return Matches(key.Type);
        }

        /// <summary>
        /// Classification places no constraint on signal types or type names, so this and the
        /// TypeName overload accept anything, even when inverted.
        /// </summary>
        public override bool Matches(SignalType signalType)
        {
            return true;
        }

        public override bool Matches(TypeName typeName)
        {
            return true;
        }

        public override bool Matches(MarkerType type)
        {
            // The comparison is exact and ordinal. An inverted classification accepts every other type.
            return (type.Classification.Value == Value) != IsInverted;
        }

        public override Expression Clone()
        {
            // Passes only Value to the constructor, so no other state of the source is copied
            // here.
            return new TypeClassification(Value);
        }
    }
}
