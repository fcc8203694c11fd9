/*
 * Represents a marker type as a lowercased name plus an optional lowercased classification, and
 * uses it as an Expression filter over markers. Text is parsed with the first word as the name and
 * the remaining words as the classification. AsFilterDefinition writes a definition string under
 * the MarkerType key, and FromFilterDef reads one back through the range pattern. Matching a
 * marker goes through its key to the key's Type, and in Matches(MarkerType) an empty type matches
 * everything while IsInverted flips the result.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace BraneRix.ComponentModel
{
    using CommonStrings;
    public partial class MarkerType : Expression, IComparable<MarkerType>, IFilterDef
    {
        public const string FilterKey = "MarkerType";
        private string _name = string.Empty;
        private string _classification = string.Empty;

        private MarkerType() { }
        public MarkerType(MarkerType src)
        {
            this._name = src._name;
            this._classification = src._classification;
        }

        /// <summary>
        /// Parses a Type where first word is a Type, and
        /// the remaining words are a classification
        /// </summary>
        private MarkerType(string type)
        {
        	string[] split = Regex.Split(type.Trim(), SpaceSeperator);
            if (split.Length <= 0)
                return;

            // Lowercasing makes names case-insensitive; interning lets repeated type text share
            // one string instance.
            _name = string.Intern(split[0].ToLower());

            StringBuilder c = new StringBuilder();
            // Words after the first are rejoined with SpaceSeperator between them to form the
            // classification; with no extra words the classification stays empty.
            for (int i = 1; i < split.Length; i++)
            {
                if (!string.IsNullOrEmpty(c.ToString()))
                    c.AppendFormat("{0}{1}", SpaceSeperator, split[i]);
                else
                    c.Append(split[i]);
            }
            _classification = string.Intern(c.ToString().ToLower());
        }

        public MarkerType(string name, string classification)
        {
            _name = string.Intern(name.ToLower());
            _classification = string.Intern(classification.ToLower());
        }

        #region Static Methods

        /// <summary>
        /// Returns null when the text does not match the range pattern or its key is not
        /// MarkerType; otherwise the rangeDef part is parsed into name and classification.
        /// </summary>
        public static MarkerType FromFilterDef(string def)
        {
            Match match = MatchDefinition(def);
            
            if (!match.Success) return null;
            string key = match.Groups["rangeKey"].Value;
            if (key != FilterKey) return null;
            string data = match.Groups["rangeDef"].Value;
            
            return Parse(data);
        }

        public static bool MatchesFilterDef(string def)
        {
            Match match = MatchDefinition(def);
            return match.Success && match.Groups["rangeKey"].Value == FilterKey;
        }

        static Match MatchDefinition(string def)
        {
       	   return Regex.Match(def, RangePattern);		
        }

        #endregion

        #region Properties

        public bool IsEmpty { get { return _name.Length == 0; } }

        public TypeName Name 
        {
            get { return new TypeName(_name); }
        }

        public TypeClassification Classification { get { return new TypeClassification(_classification); } }
        #endregion

        #region Object Overrides

        /// <summary>
        /// Gives the name alone when there is no classification, else name and classification
        /// joined by SpaceSeperatedPair, then passes the text through AsExpressionString.
        /// </summary>
        public override string ToString()
        {
            string val = _classification.Length == 0 ? _name : string.Format(SpaceSeperatedPair, _name, _classification);
            return AsExpressionString(val);
        }

        /// <summary>
        /// Equality needs the same name, classification and inversion; GetHashCode ignores
        /// inversion, which still keeps equal objects on equal hashes.
        /// </summary>
        public override bool Equals(object obj)
        {
            MarkerType other = obj as MarkerType;
            if (other == null)
                return false;
            else
                return this.IsTheSameTypeAs(other) && this.IsInverted == other.IsInverted;
        }

        public override int GetHashCode()
        {
            return _name.GetHashCode() ^ _classification.GetHashCode();
        }
        #endregion

        #region Static Interfaces

        public static MarkerType Empty
        {
            get { return new MarkerType(); }
        }

        /// <summary>
        /// Parses a Type where first word is a Type, and
        /// the remaining words are a classification
        /// </summary>
        public static MarkerType Parse(string type)
        {
            return new MarkerType(type);
        }

        public static MarkerType Parse(string name, string classification)
        {
            return new MarkerType(name, classification);
        }

        #endregion

        #region Methods

        public string AsFilterDefinition()
        {
            return string.Format(RangeSerializeFormat, FilterKey, ToString());
        }

        #endregion

        #region IComparable<MarkerType> Members

        /// <summary>
        /// Orders by name, then by classification, ignoring IsInverted; a null argument throws.
        /// </summary>
        public int CompareTo(MarkerType other)
        {
            if (other == null) throw new ArgumentNullException("other");
            
            int result = string.Compare(_name, other._name);
            if (result == 0) 
                result = string.Compare(_classification, (string)other.Classification);
            
            return result;
        }

        #endregion

        public bool IsTheSameTypeAs(MarkerType other)
        {
            return other._name == _name && other._classification == _classification;
        }

        public delegate string TypeLabelDelegate(MarkerType type);
        
        public override bool Matches(Marker marker)
        {
            return Matches(marker.Key);
        }
        public override bool Matches(MarkerKey key)
        {
            return Matches(key.Type);
        }

        public override bool Matches(SignalType signalType)
        {
            return true;
        }

        /// <summary>
        /// An inverted type accepts every type name; otherwise the name's own matching decides.
        /// </summary>
        public override bool Matches(TypeName typeName)
        {
            return this.IsInverted || Name.Matches(typeName);
        }
        /// <summary>
        /// An empty type matches any type even when inverted. Otherwise an inverted filter apnea
        /// central accepts apnea obstructive and rejects apnea central.
        /// </summary>
        public override bool Matches(MarkerType type)
        {
            if (MatchesAlways) return true;
            return IsInverted ?
                (!IsTheSameTypeAs(type)) :
                IsTheSameTypeAs(type);

        }

        /// <summary>
        /// The copy constructor does not carry IsInverted, so it is copied here.
        /// </summary>
        public override Expression Clone()
        {
            MarkerType clone = new MarkerType(this);
            clone.IsInverted = this.IsInverted;
            return clone;
        }

        public override bool MatchesAlways
        {
            get { return IsEmpty; }
        }

        /// <summary>
        /// Keeps only this type's name as a TypeName; the classification, the inversion and other
        /// are not used.
        /// </summary>
        internal Expression CombineWith(Expression other)
        {
            return new TypeName(this._name);
        }
    }

    public static class MarkerTypeExtensions
    {
        /// <summary>
        /// ORs the types into one expression with the Expression | operator; an empty array gives
        /// null, and a single type is returned as is, not cloned.
        /// </summary>
        public static Expression ToExpression(this MarkerType[] markerTypes)
        {
            Expression expression = null;
            foreach (MarkerType t in markerTypes)
            {
                if (expression == null) expression = t;
                else expression |= t;
            }
            return expression;
        }
    }
}
