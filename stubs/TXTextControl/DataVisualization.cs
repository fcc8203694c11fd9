// Part of the TX Text Control stand-in (which can't be had here): chart frames and images in a document, as far
// as the charts call them. The internal format (.docx) keeps them (ServerTextControl.Save/Load): a chart frame as a
// content control tagged with its size and position, named by its definition; an image as an inline picture of its bytes.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace TXTextControl
{
    public enum ImageSaveMode { SaveAsEmbedded }
    public enum ImageInsertionMode { AsCharacter, InFrontOfText }
    public enum FrameAlignment { Left }

    /// <summary>A framed object in the text: name, size (twips), position and layout settings.</summary>
    public abstract class FrameBase
    {
        public string Name { get; set; }
        public Size Size { get; set; }
        public FrameAlignment Alignment { get; set; }
        public Point Location { get; set; }
        public bool Moveable { get; set; }
        public int[] TextDistances { get; set; }
        public int TextPosition { get; set; }
    }

    public class Image : FrameBase
    {
        /// <summary>Reads the picture's file; the image's size (twips) is the picture's.</summary>
        public Image(string fileName, int filterIndex)
        {
            FileName = fileName;
            if (!System.IO.File.Exists(fileName)) return;
            Data = System.IO.File.ReadAllBytes(fileName);
            using (var picture = System.Drawing.Image.FromStream(new System.IO.MemoryStream(Data)))
                Size = new Size((int)(picture.Width * 1440 / picture.HorizontalResolution), (int)(picture.Height * 1440 / picture.VerticalResolution));
        }
        internal Image(byte[] data) { Data = data; }
        public string FileName { get; }
        /// <summary>The picture's file as read when the image was made (the caller deletes the file after adding it).</summary>
        public byte[] Data { get; }
        public int HorizontalScaling { get; set; } = 100;
        public int VerticalScaling { get; set; } = 100;
        public ImageSaveMode SaveMode { get; set; }
        public ImageInsertionMode InsertionMode { get; set; }
    }

    public class ImageCollection : List<Image>
    {
        public Image GetItem(string name) => this.FirstOrDefault(i => i.Name == name);
        public void Add(Image image, int textPosition) { image.TextPosition = textPosition; Add(image); }
    }
}

namespace TXTextControl.DataVisualization
{
    /// <summary>A chart in the text: a System.Windows.Forms.DataVisualization chart and the frame's name (its definition).</summary>
    public class ChartFrame : FrameBase
    {
        public ChartFrame(object chart) { Chart = chart; }
        public object Chart { get; }
    }

    public class ChartCollection : List<ChartFrame>
    {
        public ChartFrame GetItem(string name) => this.FirstOrDefault(c => c.Name == name);
    }
}
