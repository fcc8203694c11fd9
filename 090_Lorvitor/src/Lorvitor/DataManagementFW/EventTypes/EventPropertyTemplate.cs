/*
 * A name, label and unit describing one custom event property, with conversion to and from an XML
 * list of Template elements. ToXml writes the format that FromXml reads, and EventManager stores
 * that string in event type settings.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Lorvitor.ComponentModel;

namespace Lorvitor.DataManagementFW.EventTypes
{
	public class EventPropertyTemplate : IEventPropertyTemplate
	{
		private string _name;
		private string _label;
		private string _unit;

		/// <summary>
		/// Used by Clone and FromXml, which fill in the properties after construction.
		/// </summary>
		private EventPropertyTemplate()
		{

		}

		public EventPropertyTemplate(string name, string label, string unit)
		{
			Name = name;
			Label = label;
			Unit = unit;
		}

		#region Properties
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public string Label
		{
			get
			{
				return _label;
			}
			set
			{
				_label = value;
			}
		}

		public string Unit
		{
			get
			{
				return _unit;
			}
			set
			{
				_unit = value;
			}
		}
		#endregion

		public IEventPropertyTemplate Clone()
		{
			return new EventPropertyTemplate{Name = Name, Label = Label, Unit = Unit};
		}

		#region static methods

		/// <summary>
		/// Reads each child of the root element that is named Template; the root's own name is not
		/// checked. A missing Name, Label or Unit child leaves that property null, and templates
		/// without a Name are dropped. Any exception is swallowed, so malformed XML yields an empty
		/// array instead of an error.
		/// </summary>
		public static IEventPropertyTemplate[] FromXml(string xml)
		{
			EventPropertyTemplate item;
			var templates = new List<IEventPropertyTemplate>();
			try
			{
				if(!string.IsNullOrEmpty(xml))
				{
					var xmlDoc = new XmlDocument();
					xmlDoc.LoadXml(xml);
					if(xmlDoc.DocumentElement != null)
					{
						foreach(XmlNode node in xmlDoc.DocumentElement.ChildNodes)
						{
							if(node.Name == "Template")
							{
								item = new EventPropertyTemplate();
								if(node["Name"] != null)
								{
									item.Name = node["Name"].InnerText;
								}

								if(node["Label"] != null)
								{
									item.Label = node["Label"].InnerText;
								}

								if (node["Unit"] != null)
								{
									item.Unit = node["Unit"].InnerText;
								}

								if(!string.IsNullOrEmpty(item.Name))
								{
									templates.Add(item);
								}
							}
						}
					}
				}
			}
			catch
			{
			}
			return templates.ToArray();
		}

		/// <summary>
		/// The array must not be null. No XML declaration is written. The output is a Templates
		/// root holding one Template element per item, each containing Name, Label and Unit
		/// elements.
		/// </summary>
		public static string ToXml(IEventPropertyTemplate[] templates)
		{
			var stWr = new StringWriter();
			var xmlWr = new XmlTextWriter(stWr);

			xmlWr.WriteStartElement("Templates");

			foreach(var template in templates)
			{
				xmlWr.WriteStartElement("Template");
				xmlWr.WriteElementString("Name", template.Name);
				xmlWr.WriteElementString("Label", template.Label);
				xmlWr.WriteElementString("Unit", template.Unit);
				xmlWr.WriteEndElement();
			}
			xmlWr.WriteEndElement();

			return stWr.GetStringBuilder().ToString();
		}

		#endregion
	}
}
