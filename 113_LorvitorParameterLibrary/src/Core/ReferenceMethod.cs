using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ParameterLibrary.Core
{
    /// <summary>
    /// Represents a method definition that can be dynamically customized.
    /// </summary>
    /// <remarks>
    /// This class can be used to customize an epoch or signal based method definition. The definition
    /// appearance can be customized by building method arguments, marker, period and signal
    /// filters for evaluation.
    /// </remarks>
    /// <example>
    /// <code>
    /// // instantiate a new signal based method object
    /// ReferenceMethod method = new ReferenceMethod("Average", ReferenceMethod.MethodType.Signal);
    /// // customize the method with a signal location
    /// method.Reference.Location.On(@"EEG:C3");
    /// // customize the method with marker filters
    /// method.Filter.Marker.Types.OfDescriptions("A", "B");
    /// method.Filter.Period.ByDays(0, 1);
    /// // build the method definition
    /// string definition = method.ToString();
    /// </code>
    /// The sample code shown about constructs a new signal method object for calculation of the mean value of a
    /// specified signal (Reference.Location.On). The calculation is restricted by a marker filter to markers of
    /// description A and B (Filter.Marker.Types.OfDescriptions) that must match a certain period filter, i.e. they
    /// must either start at the time the event is evaluated, within the day, end the day or overlap the day
    /// (Filter.Period.ByDays).
    /// </example>
    public class ReferenceMethod
    {
        /// <summary>
        /// Used to specify the three types of built-in method types.
        /// </summary>
        public enum MethodType
        {
            Period,
            Epoch,
            Signal
        }

        private string[] args;
        private string name;
        private MethodType type;
        private BaseFilter filter;
        private BaseFilter reference;
        
        /// <summary>
        /// Instantiates a new method definition object.
        /// </summary>
        /// <param name="name"/>
        /// <param name="type"/>
        public ReferenceMethod(string name, MethodType type)
        {
            SetName(name);
            SetType(type);
            SetFilter(new BaseFilter());
            SetReference(new BaseFilter());
        }

        private string GetName()
        {
            return this.name;
        }

        private void SetName(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// This private method hides object.GetType(), so inside this class GetType() returns the
        /// MethodType value.
        /// </summary>
        private MethodType GetType()
        {
            return this.type;
        }

        private void SetType(MethodType type)
        {
            this.type = type;
        }

        /// <summary>
        /// Sets the arguments used when invoking the method. The arguments are converted to their string
        /// representation using the current culture settings
        /// </summary>
        /// <param name="args">Zero or more arguments passed to the method</param>
        public void SetArguments(params object[] args)
        {
            List<string> arguments = new List<string>();
            // Each argument is formatted with Format.Object. If any argument formats to null or
            // empty, the call throws and the existing args stay unchanged.
            foreach(string argument in args.Select(Format.Object))
            {
                if (string.IsNullOrEmpty(argument))
                {
                    throw new Exception(@"invalid method argument");
                }
                arguments.Add(argument);
            }
            this.args = arguments.ToArray();
        }

        private string WrapArguments()
        {
            if(this.args != null && this.args.Length > 0)
            {
                return string.Format(@"({0})", string.Join(",", this.args));
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Builds a string representation of this object based on its properties.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string reference = Reference.ToString();
            string filter = Filter.ToString();
            // The '|' is appended whenever either part is non-empty, even when only the reference
            // part has content.
            if (filter.Length + reference.Length > 0)
            {
                reference += string.Format("{0}", "|");
            }
            string method;
            switch (GetType())
            {
                case MethodType.Period:
                    method = TimeBuilder();
                    break;
                case MethodType.Epoch:
                    method = EpochBuilder();
                    break;
                case MethodType.Signal:
                    method = SignalBuilder();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Example: a Signal method named "Average" with empty filters gives "total
            // [].Average".
            return string.Format(@"{0} [{1}{2}]{3}", "total", reference, filter, method);
        }

        /// <summary>
        /// A marker filter object that can be used to filter reference markers by period and conditions.
        /// </summary>
        public BaseFilter Filter
        {
            get { return this.filter; }
        }

        private void SetFilter(BaseFilter filter)
        {
            this.filter = filter;
        }

        /// <summary>
        /// A reference filter object that can be used to filter by type, signal location or signal conditions.
        /// </summary>
        public BaseFilter Reference
        {
            get { return this.reference; }
        }

        private void SetReference(BaseFilter reference)
        {
            this.reference = reference;
        }

        /// <summary>
        /// Clears the method definition object, i.e. all filters are removed.
        /// </summary>
        public void Clear()
        {
            Filter.Clear();
            Reference.Clear();
        }
        
        private string SignalBuilder()
        {
            return string.Format(@".{0}{1}", this.GetName(), this.WrapArguments());
        }
        
        private string EpochBuilder()
		{
		    return string.Format(@".{0}({1}{2})", "GetItemsThat", this.GetName(), this.WrapArguments());
        }

        private string TimeBuilder()
        {
            const string options = @".{0}";
            // TrimBoundaries() is added only for the Overlaps relation with TrimAtBoundaries set;
            // otherwise the flag has no effect on the output.
            string padding = this.Filter.Type == MarkerBasedFilter.Relation.Overlaps && this.Filter.Marker.TrimAtBoundaries
                ? string.Format(options, "TrimBoundaries()")
                : string.Empty;
            return string.Format(@".{0}([{1}{2}{3}])", "Evaluate", padding, this.GetName(), this.WrapArguments());
        }
    }
}
