namespace BraneRix.DEBUG {

    /// <summary>
    /// Immutable name/value pair. Neither argument is checked, so the name or the value may be
    /// null.
    /// </summary>
    public class VideoAttribute {

        private readonly string name;
        private readonly object val;

        public VideoAttribute(string attributeName, object attributeValue) {
            name = attributeName;
            val = attributeValue;
        }

        /// <summary>
        /// The name of the Attribute.
        /// </summary>
        public string Name {
            get { return name; }
        }

        /// <summary>
        /// The value of the video attribute.
        /// </summary>
        public object Value {
            get { return val; }
        }
    }
}
