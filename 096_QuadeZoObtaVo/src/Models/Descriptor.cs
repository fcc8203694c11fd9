/*
 * Cuts a header string into fixed-width pieces. Each subclass sets fieldLength in its constructor
 * and then calls _process, which appends every slice to Descriptors. All three subclasses use a
 * width of 8 characters.
 */
using System;
using System.Collections.Generic;

namespace QuadeZo.ObtaVo.Models
{
    /// <summary>
    /// Base class for setting up fill descriptors.
    /// </summary>
    public class Descriptor
    {
        /// <summary>
        /// Defaults to 0; if _process runs before it is set, the modulo throws
        /// DivideByZeroException.
        /// </summary>
        protected int fieldLength;
        protected Descriptor()
        {
            Descriptors = new List<string>();
        }

        private List<string> _descriptors;
        public List<string> Descriptors
        {
            get { return _descriptors; }
            set { _descriptors = value; }
        }

        /// <summary>
        /// With width 8, a 24-character string yields three entries, a 20-character string throws
        /// ArgumentException, an empty string yields none, and null throws NullReferenceException.
        /// </summary>
        protected virtual void _process(string dataString)
        {
            if (dataString.Length % fieldLength != 0)   // probably a better way to do this
                throw new ArgumentException("String is not a proper length for this object type"); 
            for (int i = 0; i < dataString.Length / fieldLength; i++)
            {
                // Appends rather than replaces, so a second call adds to the existing list.
                Descriptors.Add(dataString.Substring(i * fieldLength, fieldLength));
            }
        }
    }

    public sealed class Dimensions: Descriptor
    {
        public Dimensions(string descriptors): base()
        {
            fieldLength = 8;
            _process(descriptors);
        }
    }

    public class DigMins : Descriptor
    {
        public DigMins(string descriptors)
            : base()
        {
            fieldLength = 8;
            _process(descriptors);
        }
    }

    public class DigMaxs : Descriptor
    {
        public DigMaxs(string descriptors)
            : base()
        {
            fieldLength = 8;
            _process(descriptors);
        }
    }
}
