/*
 * Renders a bar plot of markers as a picture inside a report part. When the detail section formats
 * and the workspace is loaded, LoadProperties refills the shared _markerTypes list according to
 * the MarkerFilterType and MarkerGroup properties. Merged marker entries for those types over the
 * enclosing analysis period feed a MarkerBarViewControl. The control's height grows with the
 * number of entries, and it is drawn off-screen into an image that is assigned to the picture
 * control. Context must be set before the report runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.ReportingSheets
{
	public class MarkerPlotSubReport : ActiveReport, IReportPart
	{
		#region Members

		private IReportContext _context;
		/// <summary>
		/// Filter modes: 0 keeps the recording's types that are flagged ShowInOverviewList, 1 keeps
		/// all of the recording's non-period types, and 2 uses the types of a named group. The
		/// value is only overwritten when the property exists, so it persists between runs.
		/// </summary>
		private int _filterType = 0;
		/// <summary>
		/// Types are cleared and loaded again on each LoadProperties call.
		/// </summary>
		private readonly List<IEventType> _markerTypes = new List<IEventType>();

		#endregion

		#region Controls

		private Detail detail;
		private Container components = null;
		private Picture _markerRadarImage;

		#endregion

		#region Constructors + Destructors

		public MarkerPlotSubReport()
		{
			InitializeComponent();
			Utils.UpdateTranslations(detail.Controls);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Required so that a page break is forced after this report part.
		/// </summary>
		public bool KeepWithNext
		{
			get { return false; }
		}

		#endregion

		#region Report events

		private void OnPopulateSection(object sender, System.EventArgs e)
		{
			_markerRadarImage.Width = base.PrintWidth;

            // The width is still applied when the workspace is not loaded, but no plot is
            // rendered.
            if (!Context.Workspace.IsLoaded)
            {
                return;
            }

			LoadProperties();

			// Render off-screen
			Period p = new Periods(Context.AnalysisPeriods).Enclosing;
			MarkerBarViewControl mbar = new MarkerBarViewControl(p);
			MarkerEntry[] entries = MarkerEntry.ListMerged(_markerTypes.ToArray(), Context.Workspace.Recording.Scorings.Active, p);
			mbar.AddMarkers(_markerTypes.ToArray(), entries);

			// Gives 16 px per marker row plus 50 px of fixed space. For example, 5 entries give
			// 130 px, which is about 1.35 in at 96 DPI.
			int height = entries.Length * 16 + 50;
		
			Graphics g = mbar.CreateGraphics();
			_markerRadarImage.Height = (1f * height) / g.DpiY;
			mbar.Size = Size.Truncate(
				new SizeF(
					_markerRadarImage.Width * g.DpiX, 
					_markerRadarImage.Height * g.DpiY));

			IntPtr hdc = g.GetHdc();
			// Mono: libgdiplus records nothing into a metafile (an empty 0x0 one that saves nothing); a bitmap of the plot's size takes the drawing
			Image file = Type.GetType("Mono.Runtime") == null ? (Image)new Metafile(hdc, EmfType.EmfOnly) : new Bitmap(mbar.Width, mbar.Height);
			using (Graphics graph_g = Graphics.FromImage(file))
			{
				mbar.RenderTo(graph_g);
			}
			g.ReleaseHdc(hdc);
			g.Dispose();

			_markerRadarImage.SizeMode = SizeModes.Zoom;
			_markerRadarImage.Image = file;
		}				

		#endregion

		#region Methods

		private void LoadProperties()
		{
			_markerTypes.Clear();

			// With no properties the list stays empty, so the plot shows no markers.
			if (Context.Properties == null) { return; }

			//
			// Filter type property
			//
			if (Context.Properties.ValueExists("MarkerFilterType", typeof(int)))
			{
				_filterType = (int)(Context.Properties["MarkerFilterType"]);
			}

			// If the group name is empty or the group is not found, execution falls through and
			// leaves the list empty.
			if (_filterType == 2) // FieldName property must be defined for group
			{
				if (Context.Properties.ValueExists("MarkerGroup", typeof(string)))
				{
					string fieldName = ((string)(Context.Properties["MarkerGroup"]));
					if (fieldName != null && fieldName.Length > 0)
					{
						IEventGroup group = Context.Workspace.Application.Events.Groups[fieldName];
						
						if (group != null)
						{
							foreach (IEventType type in group.Types)
							{
								this._markerTypes.Add(type);
							}
							return;
						}
					}
				}
			}
			else
			{
				//
				// Other filter types: marker types in recording
				//
				MarkerKey[] keys = Context.Workspace.Recording.Scorings.Active.MarkerKeys;

				// Markers repeat their types, so the ContainsKey check keeps Add from throwing on
				// a duplicate key. The SortedList also orders the result by MarkerType.
				SortedList<MarkerType, IEventType> sortedMarkerTypes = new SortedList<MarkerType, IEventType>();

				foreach (MarkerKey key in keys)
				{
					if (!sortedMarkerTypes.ContainsKey(key.Type))
					{
						IEventType type = Context.Workspace.Application.Events.Types[key.Type];
						// Period types are always excluded. Filter values other than 0, 1 or 2 add
						// nothing.
						if (!type.IsPeriod)
						{
							if (_filterType == 0 && type.Properties.ShowInOverviewList)
							{
								sortedMarkerTypes.Add(key.Type, type);
							}
							else if (_filterType == 1)
							{
								sortedMarkerTypes.Add(key.Type, type);
							}
						}
					}
				}

				// Values come out in ascending MarkerType order.
				_markerTypes.AddRange(sortedMarkerTypes.Values);
			}
			return;
		}
		#endregion

		#region IReportPart Members

		/// <summary>
		/// OnPopulateSection and LoadProperties both dereference this, so it must be assigned
		/// before formatting.
		/// </summary>
		public IReportContext Context
		{
			get { return _context; }
			set { _context = value; }
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region ActiveReports Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			new System.Resources.ResourceManager(typeof(MarkerPlotSubReport));
			this.detail = new DataDynamics.ActiveReports.Detail();
			this._markerRadarImage = new DataDynamics.ActiveReports.Picture();
			((System.ComponentModel.ISupportInitialize)(this._markerRadarImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// detail
			// 
			this.detail.ColumnSpacing = 0F;
			this.detail.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._markerRadarImage});
			this.detail.Height = 0.2083333F;
			this.detail.KeepTogether = true;
			this.detail.Name = "detail";
			this.detail.Format += new System.EventHandler(this.OnPopulateSection);
			// 
			// _markerRadarImage
			// 
			this._markerRadarImage.Border.BottomColor = System.Drawing.Color.Black;
			this._markerRadarImage.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._markerRadarImage.Border.LeftColor = System.Drawing.Color.Black;
			this._markerRadarImage.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._markerRadarImage.Border.RightColor = System.Drawing.Color.Black;
			this._markerRadarImage.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._markerRadarImage.Border.TopColor = System.Drawing.Color.Black;
			this._markerRadarImage.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._markerRadarImage.Height = 0.125F;
			this._markerRadarImage.Image = null;
			this._markerRadarImage.ImageData = null;
			this._markerRadarImage.Left = 0F;
			this._markerRadarImage.LineWeight = 0F;
			this._markerRadarImage.Name = "_markerRadarImage";
			this._markerRadarImage.Top = 0F;
			this._markerRadarImage.Width = 6.5F;
			// 
			// MarkerPlotSubReport
			// 
			this.MasterReport = false;
			this.PageSettings.PaperHeight = 11F;
			this.PageSettings.PaperWidth = 8.5F;
			this.Sections.Add(this.detail);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font" +
									"-size: 10pt; color: Black; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; " +
									"", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			((System.ComponentModel.ISupportInitialize)(this._markerRadarImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}

		#endregion
		#endregion
	}
}
