using System;
using System.Xml;

namespace BraneRix.Licensing
{
    /// <summary>
    /// Represents an object's expiration date
    /// </summary>
    public class ExpirationDate
    {
        /// <summary>
        /// The expiration date
        /// </summary>
        private DateTime? expiration;

        /// <summary>
		/// Initializes a new instance of the <see cref="ExpirationDate"/> class.
		/// </summary>
        public ExpirationDate()
        {
        }

        /// <summary>
		/// Writes the license info xml.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parent">The parent.</param>
		internal void WriteXml(XmlDocument document, XmlElement parent)
        {
            // An unset date writes nothing, and ReadExpiration then yields an unset instance
            // again.
            if (!expiration.HasValue)
                return;
            XmlElement expirationNode = document.CreateElement(StringDecoder.ResolveString(-1565764430));
            // The date is written with a fixed format string but read back with DateTime.Parse,
            // which uses the current culture.
            expirationNode.InnerText = expiration.Value.ToString(StringDecoder.ResolveString(-1565764445));
            parent.AppendChild(expirationNode);
        }

        internal static ExpirationDate ReadExpiration(XmlNode root)
        {
            var date = new ExpirationDate();
            XmlNode node = root.SelectSingleNode(string.Format(StringDecoder.ResolveString(-1565764300), StringDecoder.ResolveString(-1565764430)));
            if (node != null)
            {
                // A present but unparsable element makes DateTime.Parse throw instead of yielding
                // an unset date.
                date.Set(DateTime.Parse(node.InnerText));
            }
            return date;
        }

        /// <summary>
		/// Converts the expiration date to a nullable date.
		/// </summary>
		/// <param name="date">The date.</param>
		public static implicit operator DateTime? (ExpirationDate date)
        {
            // A null ExpirationDate throws here instead of converting to a null DateTime?.
            return date.expiration;
        }

        /// <summary>
        /// Gets a value indicating whether the license expiration is set.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is set; otherwise, <c>false</c>.
        /// </value>
        public bool IsSet
        {
            get { return expiration.HasValue; }
        }

        /// <summary>
        /// Sets the specified expiration date.
        /// </summary>
        /// <param name="expirationDate">The expiration date.</param>
        public void Set(DateTime expirationDate)
        {
            // The time of day is dropped, and the Kind of the argument is not kept.
            expiration = new DateTime(expirationDate.Year, expirationDate.Month, expirationDate.Day);
        }

        /// <summary>
        /// Sets the specified time span offset from the current date.
        /// </summary>
        /// <param name="duration">The duration.</param>
        public void Set(TimeSpan duration)
        {
            // Local time plus the duration, cut to its date: 23:00 plus 2 hours gives the day
            // after.
            var expirationDate = DateTime.Now + duration;
            Set(expirationDate);
        }
    }
}
