using System;
using System.Xml;
using System.IO;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Defines a schedule template from which sleep sessions can be generated.
    /// </summary>
    /// <remarks>
    /// This template is typically used by a View when generating test-sessions.
    /// Think of it as a predefined session template for use when real sessions do
    /// not exist and you wish to design the UI.
    /// </remarks>
    public class ScheduleTemplate
    {
        #region Constructors

        /// <summary>
        /// Constructs a template using a start time and a duration.
        /// </summary>
        /// <param name="startTime">The start time.</param>
        /// <param name="duration">The duration.</param>
        public ScheduleTemplate(DateTime startTime, TimeSpan duration)
        {
            Start = startTime;
            Duration = duration;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the start time.
        /// </summary>
        /// <value>The start time.</value>
        public DateTime Start { get; private set; }

        /// <summary>
        /// Gets the duration.
        /// </summary>
        /// <value>The duration.</value>
        public TimeSpan Duration { get; private set; }

        #endregion

        #region Manipulating Methods

        /// <summary>
        /// Shifts this instance by the specified amount of time. The amount of time
        /// shifted either forwards or backwards depening on the sign of the
        /// specified span! This method may be used to set a new date for the template.
        /// </summary>
        /// <param name="shift">The shift.</param>
        public void Shift(TimeSpan shift)
        {
            // Only Start moves; Duration is unchanged.
            Start += shift;
        }

        /// <summary>
        /// Converts this instance into a Period instance.
        /// </summary>
        /// <returns></returns>
        public Period ToPeriod()
        {
            return new Period(Start, Duration);
        }

        #endregion

        #region XML

        /// <summary>
        /// Serializes the template into XML. This string is properly formatted to be stored on disk.
        /// </summary>
        /// <returns>Returns the XML string.</returns>
        public string ToXML()
        {
            using (StringWriter writer = new StringWriter())
            {
                using (XmlTextWriter xtr = new XmlTextWriter(writer))
                {
                    xtr.WriteStartElement(Schema.Schedule);
                    // Start is written in compact ISO form, and Duration as whole seconds, so
                    // fractional seconds are lost on a round trip.
                    xtr.WriteElementString(Schema.Start, Start.ToCompactISOString(false));
                    xtr.WriteElementString(Schema.Duration, Duration.TotalSeconds.ToString("F0"));                                        
                    xtr.WriteEndElement();
                    return writer.ToString();
                }
            }
        }

        /// <summary>
        /// Creates a ScheduleTemplate from an XML string.
        /// </summary>
        /// <param name="xml">The XML string.</param>
        /// <returns>A ScheduleTemplate instance on success, otherwise null.</returns>
        public static ScheduleTemplate FromXML(string xml)
        {
            XmlDocument document = new XmlDocument();
            // External DTDs and entities are not resolved; malformed XML still throws from
            // LoadXml.
            document.XmlResolver = null;
            document.LoadXml(xml);

            return FromXML(document[Schema.Schedule]);
        }

        /// <summary>
        /// Creates a ScheduleTemplate from an XML node.
        /// </summary>
        /// <param name="channel">The XML node.</param>
        /// <returns>A ScheduleTemplate instance on success, otherwise null.</returns>
        public static ScheduleTemplate FromXML(XmlNode channel)
        {
            if (channel != null)
            {
                DateTime start = DateTime.MinValue;
                Int32 duration = 0;

                if (channel[Schema.Start] != null)
                {
                    try
                    {
                        // An unparsable start is swallowed and left at MinValue, so the node
                        // yields null instead of throwing.
                        start = channel[Schema.Start].InnerText.CompactISOAsDateTime();
                    }
                    catch { }
                }

                if (channel[Schema.Duration] != null)
                {
                    // A duration that is not an integer leaves duration at 0, and a "F0" value
                    // above Int32.MaxValue fails to parse.
                    int.TryParse(channel[Schema.Duration].InnerText, out duration);
                }

                // A template is created only when both the start and a positive duration were
                // read; otherwise null is returned.
                if (start != DateTime.MinValue && duration > 0)
                {
                    return new ScheduleTemplate(start, TimeSpan.FromSeconds(duration));
                }
            }

            return null;
        }

        #region XML Schema

        internal static class Schema
        {
            internal const string Schedule = "Schedule";
            internal const string Start = "Start";
            internal const string Duration = "Duration";
        }

        #endregion

        #endregion
    }
}
