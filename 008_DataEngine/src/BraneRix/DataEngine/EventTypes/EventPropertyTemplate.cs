/*
 * Holds a named custom property with a label and a unit, and converts arrays of these to and from
 * XML. ToXml writes the same element names that FromXml reads, so a saved array loads back, except
 * that templates without a Name are dropped on reading.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.EventTypes
{
 public class EventPropertyTemplate : IEventPropertyTemplate
 {
  private EventPropertyTemplate()
  {
  }

  public EventPropertyTemplate(string name, string label, string unit)
  {
   Name = name;
   Label = label;
   Unit = unit;
  }

  public string Name { get; set; }

  public string Label { get; set; }

  public string Unit { get; set; }

  public IEventPropertyTemplate Clone()
  {
   var result = new EventPropertyTemplate();
   result.Name = Name;
   result.Label = Label;
   result.Unit = Unit;

   return result;
  }

  public static IEventPropertyTemplate[] FromXml(string xml)
  {
   var results = new List<IEventPropertyTemplate>();

   try
   {
    if (!string.IsNullOrEmpty(xml))
    {
     var doc = new XmlDocument();
     // A null resolver keeps LoadXml from fetching external DTDs or entities named in the text.
     doc.XmlResolver = null;
     doc.LoadXml(xml);

     // Only direct children of the root element are examined, and the root's own name is not
     // checked. Any parse error is swallowed, and the templates collected before it are returned.
     foreach (XmlNode node in doc.DocumentElement.ChildNodes)
     {
      if (node.Name == StringTable.GetString(-1347867106))
      {
       var template = new EventPropertyTemplate();

       if (node[StringTable.GetString(-1347876482)] != null)
       {
        template.Name = node[StringTable.GetString(-1347876482)].InnerText;
       }

       if (node[StringTable.GetString(-1347876770)] != null)
       {
        template.Label = node[StringTable.GetString(-1347876770)].InnerText;
       }

       if (node[StringTable.GetString(-1347878307)] != null)
       {
        template.Unit = node[StringTable.GetString(-1347878307)].InnerText;
       }

       // A missing child element leaves its property null, and entries whose Name is missing or
       // empty are skipped.
       if (!string.IsNullOrEmpty(template.Name))
       {
        results.Add((IEventPropertyTemplate)template);
       }
      }
     }
    }
   }
   catch
   {
   }

   return results.ToArray();
  }

  public static string ToXml(IEventPropertyTemplate[] templates)
  {
   var buffer = new StringWriter();

   var xml = new XmlTextWriter(buffer);
   xml.WriteStartElement(StringTable.GetString(-1347867123));

   foreach (var template in templates)
   {
    xml.WriteStartElement(StringTable.GetString(-1347867106));

    xml.WriteElementString(StringTable.GetString(-1347876482), template.Name);
    xml.WriteElementString(StringTable.GetString(-1347876770), template.Label);
    xml.WriteElementString(StringTable.GetString(-1347878307), template.Unit);

    xml.WriteEndElement();
   }

   xml.WriteEndElement();

   return buffer.GetStringBuilder().ToString();
  }
 }
}
