namespace BraneRix.TXReportingSheets
{
	using System;
	using System.Drawing.Imaging;
	using System.Runtime.InteropServices;
	using System.Windows.Forms.DataVisualization.Charting;
	using TXTextControl;
	using TXTextControl.DataVisualization;

	/// <summary>
	/// A ChartReplacer is responsible for replacing an image at a certain position with a chart and vice versa
	/// </summary>
	public abstract class TXChart
	{
		/// <summary>
		/// Shows a dialog that allows the user to edit the chart values
		/// </summary>
		/// <param name="control">The text control that must be parent for the dialog</param>
		/// <param name="frame">The chart frame that is to be edited</param>
		/// <param name="workspace">The workspace the worksheet resides in</param>
		public abstract void OpenEditDialog(TXTextControl.TextControl control, ChartFrame frame, Lorvitor.ApplicationModel.IWorkspace workspace);

		/// <summary>
		/// Updates the editor in the given panel to show the values from the given chart frame
		/// </summary>
		/// <param name="panel">The panel containing the editor</param>
		/// <param name="frame">The frame the values are taken from</param>
		/// <param name="workspace">The workspace the worksheet resides in</param>
		public abstract void UpdateEditor(System.Windows.Forms.Panel panel, ChartFrame frame, Lorvitor.ApplicationModel.IWorkspace workspace);

		/// <summary>
		/// An abstract method which the inherited classes use to create an empty
		/// jsonCreator instance for a new chart
		/// </summary>
		/// <returns>An IJsonCreator instance</returns>
		public abstract Charts.ChartDataBase CreateEmptyData();

		/// <summary>
		/// The chart's settings read from the JSON part of a chart's definition
		/// </summary>
		public abstract Charts.ChartDataBase GetBaseDataObject(string jsonString);

		/// <summary>
		/// Update the label
		/// </summary>
		/// <param name="chart">The Chart object with one series containing the label</param>
		/// <param name="label">The Text of the label. It will be displayed in chart.</param>
		protected void UpdateLabel(Chart chart, string label)
		{
			chart.Titles[0].Text = label;
		}

		/// <summary>
		/// Gets the chart's name shown when creating an empty chart
		/// </summary>
		public abstract string Label { get; }

		/// <summary>
		/// Gets the id of the chart. This is used to find the chart replacer with a certain id when a chart
		/// is to be replaced.
		/// </summary>
		public abstract string Id { get; }

		/// <summary>
		/// Gets the name of the category the graph belongs to
		/// </summary>
		public abstract string Category { get; }

		/// <summary>
		/// Gets a value indicating whether this chart provides a dialog to edit its values
		/// </summary>
		public abstract bool HasSettings { get; }

		#region GetEnhMetaFileBits
		/// <summary>
		/// Native GDI function that copies the contents of an enhanced metafile into a buffer
		/// </summary>
		[DllImport("gdi32")]
		public static extern int GetEnhMetaFileBits(int hemf, int cbBuffer, byte[] lpbBuffer);

		/// <summary>
		/// Native GDI function that deletes an enhanced metafile handle
		/// </summary>
		[DllImport("gdi32")]
		private static extern bool DeleteEnhMetaFile(IntPtr hemf);
		#endregion

		/// <summary>
		/// Creates a placeholder image for a not yet implemented chart, or if charts are unavailable for this plugin
		/// </summary>
		public virtual ChartFrame CreatePlaceholderChart(TextControl control)
		{
			System.Windows.Forms.DataVisualization.Charting.Chart chart = new System.Windows.Forms.DataVisualization.Charting.Chart();

			Title labelTitle = chart.Titles.Add(Label);
			labelTitle.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
			labelTitle.Font = new System.Drawing.Font("Tahoma", 7);
			labelTitle.ForeColor = System.Drawing.Color.CornflowerBlue;
			if (HasSettings)
			{
				labelTitle = chart.Titles.Add(BraneRix.CommonStrings.Strings.DoubleClickToEdit);
				labelTitle.Position = new System.Windows.Forms.DataVisualization.Charting.ElementPosition(0, 0, 100, 100);
				labelTitle.Alignment = System.Drawing.ContentAlignment.BottomCenter;
				labelTitle.Font = new System.Drawing.Font("Tahoma", 6);
				labelTitle.ForeColor = System.Drawing.Color.CornflowerBlue;
			}

			chart.BorderlineColor = System.Drawing.Color.LightGray;
			chart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
			chart.BorderlineWidth = 1;
			chart.BackHatchStyle = System.Windows.Forms.DataVisualization.Charting.ChartHatchStyle.BackwardDiagonal;
			chart.BackColor = System.Drawing.Color.WhiteSmoke;
			chart.Size = PlaceholderSize;

			ChartFrame result = new ChartFrame(chart);

			result.Name = CalculateName(CreateEmptyData());
			return result;
		}

		/// <summary>
		/// Calculates the image name for a chart ('Charting;id;json')
		/// </summary>
		/// <param name="jsonCreator">The chart data to be stored in the name</param>
		/// <returns>The calculated name</returns>
		public virtual string CalculateName(IJsonCreator jsonCreator)
		{
			string jsCode = string.Empty;
			if(null != jsonCreator)
			{
				jsCode = jsonCreator.ToJson();
			}

			// Produces "Charting;<Id>;<json>". Matches reads piece 1 as the id and the editors
			// read piece 2 as the JSON, so the id must not contain ';'. With a null creator the
			// name ends in an empty JSON part, as in "Charting;<Id>;".
			return $"Charting;{Id};{jsCode}";
		}
		
		/// <summary>
		/// Gets a value indicating whether this chart type can be used in the current environment
		/// </summary>
		public virtual bool IsAvailable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Writes a metafile into a stream in an EMF file format
		/// </summary>
		protected void SaveMetafile(System.IO.Stream stream, System.Drawing.Imaging.Metafile metafile)
		{
			IntPtr henhmetafileIntPtr = metafile.GetHenhmetafile();
			try
			{
            // The handle is narrowed to 32 bits to fit the int-typed import signature.
            int henhmetafile = henhmetafileIntPtr.ToInt32();
			// The first call with a null buffer returns only the byte size needed. The second call
			// fills a buffer of exactly that size.
			int bufferSize = GetEnhMetaFileBits(henhmetafile, 0, null);

			byte[] buffer = new byte[bufferSize];
			int resultCode = GetEnhMetaFileBits(henhmetafile, bufferSize, buffer);
			// A result of zero or less means the native copy failed, so nothing is written to the
			// stream.
			if (resultCode <= 0)
			{
				throw new System.ApplicationException("GetEnhMetaFileBits failed");
			}
			stream.Write(buffer, 0, bufferSize);
			}
			finally
			{
				DeleteEnhMetaFile(henhmetafileIntPtr);
			}
		}

		/// <summary>
		/// Draws the vector graphics for the chart using the given definition
		/// </summary>
		/// <param name="canvas">The surface to draw on</param>
		/// <param name="size">The size of the picture to draw (in points)</param>
		/// <param name="definition">The user-defined parameters, separated by ';'</param>
		/// <param name="workspace">The workspace the report is called from</param>
		public virtual void DrawContents(System.Drawing.Graphics canvas, System.Drawing.Size size, string definition, Lorvitor.ApplicationModel.IWorkspace workspace)
		{
			// Does not do anything by default, only is there as place holder and in case no vector graphics could be generated
		}

		/// <summary>
		/// Replaces the image with the specified name with a currently
		/// selected chart and stores the parameters in the image name
		/// </summary>
		/// <param name="sheet">The sheet the image is located on</param>
		/// <param name="imageName">The name of the image which is to be replaced or recalculated</param>
		/// <param name="serverControl">The TX Text Control</param>
		public virtual void ReplaceImage(TXReportEditorSheet sheet, string imageName, ServerTextControl serverControl)
		{
			System.Drawing.Graphics screenGraphics = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero);

			// Will enlarge/reduce image by this factor
			const float scale = 20;

			TXTextControl.Image image = serverControl.Images.GetItem(imageName);

			IntPtr hdc = screenGraphics.GetHdc();

			// Create graphic with the size of the image
			System.Drawing.Size size = new System.Drawing.Size(image.Size.Width / 20, image.Size.Height / 20);
			// Applies the image's percentage scaling, so 200 pt at 150 % gives 300 pt. The frame
			// therefore follows the displayed size.
			size = new System.Drawing.Size((int)(size.Width * (image.HorizontalScaling / 100f)), (int)(size.Height * (image.VerticalScaling / 100f)));
			System.Drawing.Imaging.Metafile metafile = new System.Drawing.Imaging.Metafile(hdc, new System.Drawing.RectangleF(0, 0, size.Width, size.Height), System.Drawing.Imaging.MetafileFrameUnit.Point);

			System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(metafile);
			try
			{
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

				System.Drawing.Imaging.MetafileHeader hdr = metafile.GetMetafileHeader();
				// Maps reference-device units onto the metafile's own resolution, so drawing does
				// not depend on the screen DPI.
				graphics.ScaleTransform(hdr.DpiX / graphics.DpiX, hdr.DpiY / graphics.DpiY);

				// Converts to points (72 per inch), so DrawContents can work in the same point
				// units as the frame.
				graphics.ScaleTransform(graphics.DpiX / 72, graphics.DpiY / 72);

				// These apply the image's percentage scaling, so the drawn area matches the
				// frame computed above.
				int width = (int)(image.Size.Width / scale * (image.HorizontalScaling / 100f));
				int height = (int)(image.Size.Height / scale * (image.VerticalScaling / 100f));

				// A border around the vector graphics would otherwise cut off the lines
				graphics.TranslateTransform(1, 1);

				// Two points are taken off the size to match the 1-point offset, leaving a margin
				// on each side. The image name, which holds the chart definition, is passed as the
				// definition.
				DrawContents(graphics, new System.Drawing.Size(width - 2, height - 2), image.Name, sheet.Workspace);
			}
			finally
			{
				if (graphics != null)
					graphics.Dispose();
			}

			// The reference HDC must stay acquired until the metafile is fully recorded. It is
			// released only after the recording graphics has been disposed.
			screenGraphics.ReleaseHdc(hdc);
			screenGraphics.Dispose();

			// Save metafile to a file with EMF format (EMF = 7 (constant from ImageFormat in TX Text Control))
			string temporaryFilename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetTempFileName());
			using (System.IO.FileStream fileStream = new System.IO.FileStream(temporaryFilename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
			{
				// The EMF bytes are written from the completed metafile, so the metafile is
				// disposed only after this.
				SaveMetafile(fileStream, metafile);
			}
			metafile.Dispose();

			// Load the EMF file from disk and insert with unchanged image format
			TXTextControl.Image resultImage = new TXTextControl.Image(temporaryFilename, 7);

			// Update alignment, location and all other attributes which the image could possibly have
			resultImage.Alignment = image.Alignment;
			resultImage.Location = image.Location;
			resultImage.Moveable = image.Moveable;
			resultImage.SaveMode = TXTextControl.ImageSaveMode.SaveAsEmbedded;
			resultImage.TextDistances = image.TextDistances;
			resultImage.InsertionMode = TXTextControl.ImageInsertionMode.InFrontOfText;
			resultImage.Name = image.Name;

			// The new picture is placed one position before the old one and then the old one is
			// removed, so it takes the old picture's place in the text.
			serverControl.Images.Add(resultImage, image.TextPosition - 1);
			serverControl.Images.Remove(image);

			// Deleted only after the control has loaded the file into the new image.
			System.IO.File.Delete(temporaryFilename);
		}

		/// <summary>
		/// Replaces the chart with the specified name with a currently
		/// selected chart and stores the parameters in the image name
		/// </summary>
		/// <param name="workspace">The workspace the report is located in</param>
		/// <param name="charts">The available charts</param>
		/// <param name="chartFrameName">The name of the chart frame which is to be replaced or recalculated</param>
		/// <param name="serverControl">The TX Text Control</param>
		public virtual void ReplaceChart(Lorvitor.ApplicationModel.IWorkspace workspace, Charts.TXCharts charts, string chartFrameName, TXTextControl.ServerTextControl serverControl, bool clearTempFiles = true)
		{
			System.Drawing.Graphics screenGraphics = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero);

			const float scale = 20;

			TXTextControl.DataVisualization.ChartFrame chart = serverControl.Charts.GetItem(chartFrameName);

			IntPtr hdc = screenGraphics.GetHdc();

			// The frame is the chart size divided by 20, in points. For example, 4000 x 2000
			// becomes 200 x 100 pt. Unlike ReplaceImage, no scaling percentage is applied.
			System.Drawing.Imaging.Metafile metafile = new System.Drawing.Imaging.Metafile(hdc, new System.Drawing.RectangleF(0, 0, chart.Size.Width / 20, chart.Size.Height / 20), System.Drawing.Imaging.MetafileFrameUnit.Point);
			byte[] picture = null;
			System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(metafile);
			try
			{
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
				graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
				
				System.Drawing.Imaging.MetafileHeader hdr = metafile.GetMetafileHeader();
				graphics.ScaleTransform((float)hdr.DpiX / graphics.DpiX, (float)hdr.DpiY / graphics.DpiY);

				graphics.ScaleTransform((float)graphics.DpiX / 72, (float)graphics.DpiY / 72);

				int width = (int)(chart.Size.Width / scale);
				int height = (int)(chart.Size.Height / scale);

				// A border around the vector graphics would otherwise cut off the lines
				graphics.TranslateTransform(1, 1);

				// The chart name carries the "Charting;id;json" definition that DrawContents
				// receives.
				DrawContents(graphics, new System.Drawing.Size(width - 2, height - 2), chart.Name, workspace);
			}
			catch (ArgumentException)
			{
				// Mono: the metafile's graphics have no resolution (ScaleTransform throws); the chart is drawn into a picture
				picture = DrawPicture(chart.Size.Width / 20, chart.Size.Height / 20, chart.Name, workspace);
			}
			finally
			{
				if (graphics != null)
					graphics.Dispose();
			}

			screenGraphics.ReleaseHdc(hdc);
			screenGraphics.Dispose();

			// Save metafile to a file with EMF format (EMF = 7)
			string temporaryFilename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetTempFileName());

			using (System.IO.FileStream fileStream = new System.IO.FileStream(temporaryFilename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
			{
				if (picture != null)
					fileStream.Write(picture, 0, picture.Length);
				else
					SaveMetafile(fileStream, metafile);
			}
			metafile.Dispose();

			// Insert chart as image into text with the new file and with unchanged image format
			TXTextControl.Image resultImage = new TXTextControl.Image(temporaryFilename, 7);

			// Update alignment, location and all other attributes which the chart could possibly have
			resultImage.Alignment = chart.Alignment;
			resultImage.Location = chart.Location;
			resultImage.Moveable = chart.Moveable;
			resultImage.SaveMode = TXTextControl.ImageSaveMode.SaveAsEmbedded;
			resultImage.TextDistances = chart.TextDistances;
			resultImage.InsertionMode = TXTextControl.ImageInsertionMode.InFrontOfText;

			serverControl.Images.Add(resultImage, chart.TextPosition - 1);
			// The chart is removed only after the picture is inserted. This keeps the text
			// position that was read from it valid.
			serverControl.Charts.Remove(chart);

			// Preserve name
			resultImage.Name = chart.Name;

			System.IO.File.Delete(temporaryFilename);
		}

		/// <summary>
		/// Mono's stand-in for the chart's metafile: DrawContents into a PNG of width x height points (at 96 dpi), with
		/// the metafile's one-point margin.
		/// </summary>
		private byte[] DrawPicture(int width, int height, string definition, Lorvitor.ApplicationModel.IWorkspace workspace)
		{
			using (var bitmap = new System.Drawing.Bitmap(width * 96 / 72, height * 96 / 72))
			using (var stream = new System.IO.MemoryStream())
			{
				using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
				{
					graphics.ScaleTransform(96f / 72, 96f / 72);
					graphics.TranslateTransform(1, 1);
					DrawContents(graphics, new System.Drawing.Size(width - 2, height - 2), definition, workspace);
				}
				bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// The size of a new chart's placeholder
		/// </summary>
		protected virtual System.Drawing.Size PlaceholderSize => new System.Drawing.Size(200, 100);

		/// <summary>
		/// The height a new chart takes, where it has its own
		/// </summary>
		public virtual int? DefaultHeight => null;

		/// <summary>
		/// Gets a value indicating whether the chart is to be resized horizontally to the width of
		/// the text (default false - a chart can be resized arbitrarily)
		/// </summary>
		public virtual bool AutoFitToWidth
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Creates a placeholder image when the chart cannot be displayed because it has an empty dataset
		/// </summary>
		/// <param name="control">The text control it will be placed into</param>
		/// <param name="size">The size of the image to create</param>
		/// <returns>The placeholder image</returns>
		protected virtual System.Drawing.Imaging.Metafile CreatePlaceholderImage(TXTextControl.TextControl control, System.Drawing.Size size)
		{
			// Create new vector graphics which will be saved after the chart has been painted
			System.Drawing.Imaging.Metafile result; 
			using (System.Drawing.Graphics graphicsObject = control.CreateGraphics())
			{
				IntPtr hdc = graphicsObject.GetHdc();

				// Recorded in pixel frame units as EMF-only, against the control's device context.
				result = new System.Drawing.Imaging.Metafile(hdc, 
					new System.Drawing.RectangleF(System.Drawing.Point.Empty, (System.Drawing.SizeF)size),
					System.Drawing.Imaging.MetafileFrameUnit.Pixel,
					System.Drawing.Imaging.EmfType.EmfOnly);
				graphicsObject.ReleaseHdc(hdc);


				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(result))
				{
					System.Drawing.Imaging.MetafileHeader hdr = result.GetMetafileHeader();
					// The first transform converts from points to the metafile DPI. The second
					// corrects for the difference between the recording context and the control's
					// DPI.
					g.ScaleTransform((float)hdr.DpiX / 72, (float)hdr.DpiY / 72);
					g.ScaleTransform((float)g.DpiX / graphicsObject.DpiX, (float)g.DpiY / graphicsObject.DpiY);
					System.Drawing.Rectangle rc = new System.Drawing.Rectangle(System.Drawing.Point.Empty, size);
					g.FillRectangle(System.Drawing.Brushes.WhiteSmoke, rc);
					// Shrunk by one pixel so the 1-pixel outline's right and bottom edges stay
					// inside the frame.
					rc.Width--;
					rc.Height--;

					g.DrawRectangle(System.Drawing.Pens.LightGray, rc);

					using (System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericDefault)
					{
						Alignment = System.Drawing.StringAlignment.Center,
						LineAlignment = System.Drawing.StringAlignment.Center
					})
					{
					}

					// Mark the corners of the placeholder
					using (System.Drawing.Pen cornerPen = new System.Drawing.Pen(System.Drawing.Color.Black, 1))
					{
						// Draws 10-unit corner ticks. Each corner gets one horizontal and one
						// vertical line.
						g.DrawLine(cornerPen, rc.Left, rc.Y, rc.Left + 10, rc.Y);
						g.DrawLine(cornerPen, rc.Left, rc.Y, rc.Left, rc.Y + 10);
						g.DrawLine(cornerPen, rc.Right, rc.Y, rc.Right - 10, rc.Y);
						g.DrawLine(cornerPen, rc.Right, rc.Y, rc.Right, rc.Y + 10);
						g.DrawLine(cornerPen, rc.Left, rc.Bottom, rc.Left + 10, rc.Bottom);
						g.DrawLine(cornerPen, rc.Left, rc.Bottom, rc.Left, rc.Bottom - 10);
						g.DrawLine(cornerPen, rc.Right, rc.Bottom, rc.Right - 10, rc.Bottom);
						g.DrawLine(cornerPen, rc.Right, rc.Bottom, rc.Right, rc.Bottom - 10);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Used to find the replacer for a certain image name. Iterates through all available replacers, so
		/// one instance takes up care of replacing charts for several sheets.
		/// </summary>
		/// <param name="label">The label of the replacer</param>
		/// <returns>true, if it is responsible for this label</returns>
		public virtual bool Matches(string label)
		{
			// Only the second ';'-separated piece is compared, so "Charting;X;..." matches the
			// chart whose Id is X. A null or empty label, or one with no ';', never matches.
			if (!string.IsNullOrEmpty(label))
			{
				string[] labelPieces = label.Split(';');
				if (labelPieces.Length > 1)
				{
					return labelPieces[1] == Id;
				}
			}
			return false;
		}
	}
}
