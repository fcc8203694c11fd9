/*
 * Defines the graph kinds that a graph sub-report can list and edit. Each concrete class pairs a
 * GraphType value with a display name, an editor control and a one-line summary of its settings.
 * Every entry owns a PropertyBag that callers may replace. FormatListItem turns an entry into a
 * list row holding the name, the summary from OnGetDetails and the GraphHeight value.
 * CreateFromType maps each enum member to its class, so a new graph kind needs an enum member, a
 * subclass and a matching case there.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using System.Windows.Forms;


namespace BraneRix.ReportingSheets.Subreports
{
    using CommonStrings = BraneRix.CommonStrings.Strings;

    internal abstract class GraphEntry
    {
        /// <summary>
        /// In CreateFromType, Hypnogram maps to HypnogramGraph and LightDarkIndicator to
        /// NightTimeIndicatorGraph; the other members map to classes of the same name.
        /// </summary>
        public enum GraphType
        {
            SignalGraph,
            MarkerGraph,
            MarkerBarGraph,
            Hypnogram,
            LightDarkIndicator,
			MarkerValueGraph,
			PositionGraph
        }

        /// <summary>
        /// Read only by FormatListItem; the subclasses use literal keys for their own settings.
        /// </summary>
        private static class Schema
        {
            internal const string GraphHeight = "GraphHeight";
        }

        /// <summary>
        /// Each entry starts with its own empty bag, so Properties is null only if a caller sets it
        /// to null; the null checks below cover that case.
        /// </summary>
        private PropertyBag _properties = new PropertyBag();

        public abstract GraphType Type { get; }
		public abstract Control CreatePropertyControl();
		
		protected abstract string OnGetDetails();
		protected abstract string Name { get; }

        /// <summary>
        /// Resets the sub-items so that details or a height from an earlier format do not remain.
        /// It then writes the name as the item text, the details into column 1 and the height into
        /// column 2.
        /// </summary>
        public void FormatListItem(ref ListViewItem item)
        {
			item.SubItems.Clear();
			item.SubItems.Add(string.Empty);
			item.SubItems.Add(string.Empty);

			item.Text = this.Name;

			if (this.Properties != null)
			{
				// The height column is filled only when the value is stored as an int; otherwise
				// it stays empty.
				if (this.Properties.ValueExists(Schema.GraphHeight, typeof(int)))
				{
					int height = (int)this.Properties[Schema.GraphHeight];
					item.SubItems[2].Text = height.ToString();
				}
			}

			// Filled even when Properties is null; every shown subclass then returns an empty
			// string.
			item.SubItems[1].Text = this.OnGetDetails();
        }

        public PropertyBag Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        /// <summary>
        /// A value matching no case, such as (GraphType)99, returns null, so callers must check the
        /// result.
        /// </summary>
        public static GraphEntry CreateFromType(GraphType type)
        {
            GraphEntry entry = null;

            switch (type)
            {
                case GraphType.SignalGraph:
                    entry = new SignalGraph();
                    break;
                case GraphType.MarkerGraph:
                    entry = new MarkerGraph();
                    break;
                case GraphType.MarkerBarGraph:
                    entry = new MarkerBarGraph();
                    break;
                case GraphType.Hypnogram:
                    entry = new HypnogramGraph();
                    break;
                case GraphType.LightDarkIndicator:
                    entry = new NightTimeIndicatorGraph();
                    break;
			    case GraphType.MarkerValueGraph:
				    entry = new MarkerValueGraph();
				    break;
			    case GraphType.PositionGraph:
				    entry = new PositionGraph();
				    break;
            }

            return entry;
        }
    }
    #region SignalGraph

    class SignalGraph : GraphEntry
    {
        public override GraphType Type
        {
            get { return GraphType.SignalGraph; }
        }

        public override Control CreatePropertyControl()
        {
            return new SignalViewSubReportEditor();
        }

        /// <summary>
        /// Sums up the signal source: with UseSignalGroup absent or true and InputSignalGroup "X",
        /// the result is the SignalGroup label, a space and "X".
        /// </summary>
        protected override string OnGetDetails()
        {
			if (this.Properties != null)
			{
				bool using_groups = true;

				if (this.Properties.ValueExists("UseSignalGroup", typeof(bool)))
				{
					using_groups = (bool)this.Properties["UseSignalGroup"];
				}

				// Only the key for the chosen mode is read; if it is missing, the result is empty
				// and the other key is not used as a fallback.
				if (using_groups)
				{
					if (this.Properties.ValueExists("InputSignalGroup", typeof(string)))
					{
						return CommonStrings.SignalGroup + " " + (string)this.Properties["InputSignalGroup"];
					}
				}
				else
				{
					if (this.Properties.ValueExists("InputSignalType", typeof(string)))
					{
						return CommonStrings.SignalType + " " + (string)this.Properties["InputSignalType"];
					}
				}
			}

			return string.Empty;	
		}

        protected override string Name
        {
            get { return CommonStrings.SignalGraph; }
        }
	}

	#endregion

	#region MarkerGraph

	class MarkerGraph : GraphEntry
	{
		public override GraphType Type
		{
			get { return GraphType.MarkerGraph; }
		}

		public override Control CreatePropertyControl()
		{
			return new MarkerViewSubReportEditor();
		}

        /// <summary>
        /// Prefixes the MarkerTypes string with the Marker label; MarkerValueGraph and
        /// MarkerBarGraph build their summaries the same way.
        /// </summary>
        protected override string OnGetDetails()
        {
			if (this.Properties != null)
			{
				if (this.Properties.ValueExists("MarkerTypes", typeof(string)))
				{
					return CommonStrings.Marker + " " + (string)this.Properties["MarkerTypes"];
				}
			}

			return string.Empty;
        }

		protected override string Name
		{
			get { return CommonStrings.MarkerGraph; }
		}
	}

	#endregion

	#region MarkerValueGraph

	class MarkerValueGraph : GraphEntry
	{
		public override GraphType Type
		{
			get { return GraphType.MarkerValueGraph; }
		}

		public override Control CreatePropertyControl()
		{
			return new MarkerValueSubReportEditor();
		}

		/// <summary>
		/// Same summary format as MarkerGraph, read from the same MarkerTypes key.
		/// </summary>
		protected override string OnGetDetails()
		{
			if (this.Properties != null)
			{
				if (this.Properties.ValueExists("MarkerTypes", typeof(string)))
				{
					return CommonStrings.Marker + " " + (string)this.Properties["MarkerTypes"];
				}
			}

			return string.Empty;
		}

		protected override string Name
		{
			get { return CommonStrings.Report_MarkerValueGraph; }
		}
	}

	#endregion

	#region MarkerBarGraph

	class MarkerBarGraph : GraphEntry
	{
		public override GraphType Type
		{
			get { return GraphType.MarkerBarGraph; }
		}

		public override Control CreatePropertyControl()
		{
			return new MarkerBarViewSubReportEditor();
		}

		/// <summary>
		/// Same summary format as MarkerGraph, read from the same MarkerTypes key.
		/// </summary>
		protected override string OnGetDetails()
		{
			if (this.Properties != null)
			{
				if (this.Properties.ValueExists("MarkerTypes", typeof(string)))
				{
					return CommonStrings.Marker + " " + (string)this.Properties["MarkerTypes"];
				}
			}

			return string.Empty;
		}

		protected override string Name
		{
			get { return CommonStrings.MarkerBarGraph; }
		}
	}

	#endregion

	#region HypnogramGraph

    class HypnogramGraph : GraphEntry
    {
        public override GraphType Type
        {
            get { return GraphType.Hypnogram; }
        }

        public override Control CreatePropertyControl()
        {
            return new HypnogramSubReportEditor();
        }

        /// <summary>
        /// Returns the MarkerGroup value with no label in front, unlike the marker graphs.
        /// </summary>
        protected override string OnGetDetails()
        {
			if (this.Properties != null)
			{
				if (this.Properties.ValueExists("MarkerGroup", typeof(string)))
				{
					return (string)this.Properties["MarkerGroup"];
				}
			}

			return string.Empty;
        }


        protected override string Name
        {
            get { return CommonStrings.HypnogramName; }
        }
	}

	#endregion

	#region PositionGraph

	class PositionGraph : GraphEntry
	{
		public override GraphType Type
		{
			get { return GraphType.PositionGraph; }
		}

		public override Control CreatePropertyControl()
		{
			return new PositionGraphSubReportEditor();
		}

		/// <summary>
		/// Position graphs have no summary, so their details column stays empty.
		/// </summary>
		protected override string OnGetDetails()
		{
			return string.Empty;
		}


		protected override string Name
		{
			get { return CommonStrings.Position; }
		}
	}

	#endregion

	#region NightTimeIndicatorGraph

	/// <summary>
	/// Backs the LightDarkIndicator type; CreateFromType creates this class for that member.
	/// </summary>
	class NightTimeIndicatorGraph : GraphEntry
    {
        public override GraphType Type
        {
            get { return GraphType.LightDarkIndicator; }
        }

        public override Control CreatePropertyControl()
        {
            return new NightTimeIndicatorSubReportEditor();
        }

        /// <summary>
        /// No summary for this graph, so its details column stays empty.
        /// </summary>
        protected override string OnGetDetails()
        {
			return string.Empty;
        }

        protected override string Name
        {
            get { return CommonStrings.LightDarkIndicator; }
        }
	}

	#endregion
}
