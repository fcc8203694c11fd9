/*
 * Defines the base for named tables that are written into a GDTFile as table-line entries.
 * Subclasses implement ExportTable against a workspace, typically opening with StartTable (the
 * label), adding rows with AddTableLine and closing with EndTable's dashed rule. GetTableHeader
 * builds padded, fixed-width column headings. GetTableElements lists the available tables.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using static Lorvitor.ComponentModel.FullTypes;
using BraneRix.DataEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BraneRix.GDTInterface
{
   abstract class GDTTableElement
   {
      public string Name { get; protected set; }
      public string Label { get; protected set; }

      public abstract void ExportTable(GDTFile file, IWorkspace workspace);

      public override string ToString()
      {
         return Label;
      }

      /// <summary>
      /// Writes a blank prefix offset characters wide, then left-aligns each label in a size-wide
      /// column. For example, offset 4, size 6 and labels "A","B" give "    A     B     ". Labels
      /// longer than size are not truncated.
      /// </summary>
      protected string GetTableHeader(int offset, int size, List<string> eventTypesLabels)
      {
         StringBuilder sb = new StringBuilder();
         sb.Append(string.Format("{0,-" + offset.ToString() + "}", ""));
         string format = "{0,-" + size.ToString() + "}";
         foreach (var evt in eventTypesLabels)
         {
            sb.Append(string.Format(format, evt));
         }
         return sb.ToString();
      }

      protected void AddTableLine(GDTFile file, string data)
      {
         file.AddEntry(GDTEntry.Identifiers.TableLine, data, 60);
      }

      protected void StartTable(GDTFile file)
      {
         AddTableLine(file, Label);
      }

      protected void EndTable(GDTFile file)
      {
         AddTableLine(file, "------------------------------------------------------------");
      }

      /// <summary>
      /// Builds new instances on each call. The three respiratory summaries differ only in their
      /// position argument: null, Supine, or Left, Right and Prone combined.
      /// </summary>
      public static GDTTableElement[] GetTableElements()
      {
         return new List<GDTTableElement>
         {
            new GDTRecordingInfoTableElement(),
            new GDTRespiratoryTableElement("RespirationSummary", Strings.GDT_RespirationSummary, null), 
            new GDTRespiratoryTableElement("RespirationSummarySupine", Strings.GDT_RespirationSummarySupine, Position.Supine), 
            new GDTRespiratoryTableElement("RespirationSummaryNonSupine", Strings.GDT_RespirationSummaryNonSupine, Position.Left | Position.Right | Position.Prone), 
            new GDTRespiratoryByPositionTableElement(),
            new GDTOxymetryTableElement(),
            new GDTPositionTableElement(),
            new GDTRecordingQualityTableElement()
         }.ToArray();
      }
   }
}
