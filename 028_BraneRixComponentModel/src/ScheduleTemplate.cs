/*
 * A schedule slot given by a start time and a duration; Shift moves the start in place, and ToXML
 * writes the slot as a <schedule> element. FromXML returns null unless it reads both a valid start
 * and a positive whole-second duration.
 */
using System;
using System.Xml;

namespace BraneRix.ComponentModel
{
	public class ScheduleTemplate
	{
		private DateTime _start;

		private TimeSpan _duration;

		public DateTime Start
		{
			get
			{
				return this._start;
			}
		}

		public TimeSpan Duration
		{
			get
			{
				return this._duration;
			}
		}

		public ScheduleTemplate(DateTime startTime, TimeSpan duration)
		{
			this._start = startTime;
			this._duration = duration;
		}

		public void Shift(TimeSpan shift)
		{
			this._start = this.Start + shift;
		}

		public Period ToPeriod()
		{
			return new Period(this.Start, this.Duration);
		}

		public string ToXML()
		{
			string result;
			using (System.IO.StringWriter stringWriter = new System.IO.StringWriter())
			{
				using (XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter))
				{
					xmlTextWriter.WriteStartElement("schedule");
					xmlTextWriter.WriteElementString("start", this.Start.ToCompactISOString(false));
					// Written with up to three decimals, so 90 seconds gives "90" and 1.5 seconds
					// gives "1.5"; FromXML reads the value with int.TryParse, which accepts only
					// the whole-number form.
					xmlTextWriter.WriteElementString("duration", this.Duration.TotalSeconds.ToString("0.###"));
					xmlTextWriter.WriteEndElement();
					result = stringWriter.ToString();
				}
			}
			return result;
		}

		public static ScheduleTemplate FromXML(string xml)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(xml);
			XmlNode channel = xmlDocument["schedule"];
			return ScheduleTemplate.FromXML(channel);
		}

		public static ScheduleTemplate FromXML(XmlNode channel)
		{
			ScheduleTemplate result;
			if (channel == null)
			{
				result = null;
			}
			else
			{
				// A start that is missing or throws while parsing stays at DateTime.MinValue, and
				// a missing or unparsable duration leaves seconds at 0; either case makes the
				// result null.
				DateTime start = DateTime.MinValue;
				int seconds = 0;
				if (channel["start"] != null)
				{
					try
					{
						start = StringExtensions.CompactISOAsDateTime(channel["start"].InnerText);
					}
					catch
					{
					}
				}
				if (channel["duration"] != null)
				{
					int.TryParse(channel["duration"].InnerText, out seconds);
				}
				if (start != DateTime.MinValue && seconds > 0)
				{
					result = new ScheduleTemplate(start, TimeSpan.FromSeconds((double)seconds));
				}
				else
				{
					result = null;
				}
			}
			return result;
		}
	}
}
