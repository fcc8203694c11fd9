/*
 * Filters marker types by their classification string, with an optional inversion, and lets every
 * signal type and type name pass without a check. Equality combines the inherited value comparison
 * with the inversion flag, while hashing uses the lower-cased value.
 */
namespace Lorvitor.ComponentModel
{
    public class TypeClassification : StringExpression
    {
        public TypeClassification(string classification) : base(classification)
        {
        }

        public static bool operator ==(TypeClassification first, TypeClassification second)
        {
            // Two identical references, including two nulls, are equal; after that a single null
            // side is unequal, so Equals only runs on two non-null instances.
            if (ReferenceEquals(first, second))
            {
                return true;
            }

            if (first is null)
            {
                return false;
            }

            if (second is null)
            {
                return false;
            }

            return first.Equals(second);
        }

        public static bool operator !=(TypeClassification first, TypeClassification second)
        {
            return !(first == second);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is null)
            {
                return false;
            }

            return obj is TypeClassification item && ValueEquals(item) && IsInverted == item.IsInverted;
        }

        public override int GetHashCode()
        {
            return Value.ToLower().GetHashCode();
        }

        /// <summary>
        /// Each access builds a new instance rather than returning a shared one.
        /// </summary>
        public static TypeClassification Empty => new TypeClassification(string.Empty);

        public override bool Matches(MarkerKey key)
        {
            return Matches(key.Type);
        }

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
            // An exact string comparison XORed with the inversion flag: with value "A", a type
            // classified "A" matches unless inverted, and a type classified "B" matches only when
            // inverted.
            return (type.Classification.Value == Value) != IsInverted;
        }

        public override Expression Clone()
        {
            return new TypeClassification(Value);
        }
    }
}
