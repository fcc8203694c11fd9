/*
 * Holds bookmark data and maps it to and from database records: GetSchema declares the fields,
 * WriteTo fills a record and ReadFrom restores from one. Bookmark keeps a time marker, notes, a
 * report flag and a sheet id, and tracks user changes through Edited. BookmarkImage stores a
 * screenshot separately as PNG bytes under a guid, and ConvertToImage turns stored bytes back into
 * an image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// A class used to store bookmark information
    /// </summary>
    public class Bookmark : IBookmark, IDbSerializable
    {
        private DateTime _time;
        private bool _inReport;
        private string _notes;

        /// <summary>
        /// A default bookmark is included in reports, has DateTime.MinValue as its time, empty
        /// notes, sheet id and guid, and Edited false.
        /// </summary>
        public Bookmark()
        {
            _inReport = true;
            _time = DateTime.MinValue;
            _notes = String.Empty;
            SheetID = String.Empty;
            Guid = String.Empty;
        }

        /// <summary>
        /// Fields are assigned directly, bypassing the setters, so a constructed bookmark starts
        /// with Edited false.
        /// </summary>
        public Bookmark(DateTime time, string notes, bool inReport, string sheetID, string guid)
        {
            _inReport = inReport;
            _time = time;
            _notes = notes;
            SheetID = sheetID;
            Guid = guid;
        }

        public bool InReports
        {
            get
            {
                return _inReport;
            }
            set
            {
                // Assigning the current value returns early, so only a real change marks the
                // bookmark as edited.
                if (value == _inReport)
                    return;
                _inReport = value;
                Edited = true;
            }
        }

        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                // String == is ordinal, so a change in letter case alone counts as an edit.
                if (value == _notes)
                    return;
                _notes = value;
                Edited = true;
            }
        }

        /// <summary>
        /// The actual time marker
        /// </summary>
        public DateTime Time
        {
            get
            {
                return _time;
            }
            // Unlike Notes and InReports, changing the time does not set Edited.
            set
            {
                _time = value;
            }
        }

        public string SheetID { get; set; }

        /// <summary>
        /// Set only by the Notes and InReports setters; nothing in this class clears it.
        /// </summary>
        public bool Edited { get; set; }

        /// <summary>
        /// Returns the bookmark screenshot
        /// </summary>
        public IBookmarkImage Screenshot { get; set; }
        public string Guid { get; set; }
        public IBookmarkTemplateDescription TemplateDescription { get; set; }
        public List<IBookmarkSignalMetaData> Metadata { get; set; }
        /// <summary>
        /// Field names must match the keys used in WriteTo and ReadFrom; the time is stored as a
        /// tick count.
        /// </summary>
        public DbSchema GetSchema()
        {
            DbSchema schema = new DbSchema("bookmark", "bookmark9");
            schema.AddField("notes", FieldType.Text);
            schema.AddField("time", FieldType.Ticks);
            schema.AddField("image", FieldType.Blob);
            schema.AddField("in_report", FieldType.Bool);
            schema.AddField("SheetID", FieldType.Text);
            schema.AddField("guid", FieldType.Text);
            return schema;
        }

        public void WriteTo(Record record)
        {
            record["notes"] = Notes;
            // Ticks round-trip through new DateTime(ticks) in ReadFrom, which does not keep
            // DateTimeKind, so a read time has Kind Unspecified; a default bookmark writes 0.
            record["time"] = _time.Ticks;
            record["in_report"] = InReports;
            record["SheetID"] = SheetID;
            record["guid"] = Guid;
        }

        public void ReadFrom(Record record)
        {
            // Notes and InReports are read through their setters, so loading values that differ
            // from the current ones sets Edited; a default bookmark reading in_report false ends
            // with Edited true.
            Notes = (string)record["notes"];
            _time = new DateTime((Int64)record["time"]);
            InReports = record.Boolean("in_report");
            Guid = (string)record["guid"];
            SheetID = (string)record["SheetID"];
        }
    }

    /// <summary>
    /// Keeps a screenshot apart from its bookmark, with its own schema holding only the image blob
    /// and a guid.
    /// </summary>
    public class BookmarkImage : IBookmarkImage, IDbSerializable
    {
        public BookmarkImage()
        {
        }

        public BookmarkImage(Image image, string guid)
        {
            Image = image;
            Guid = guid;
        }

        /// <summary>
        /// Encodes Image as PNG in memory; any failure, including a null Image, returns an empty
        /// array instead of throwing.
        /// </summary>
        public byte[] GetImageBytes()
        {
            try
            {
                using (var stream = new System.IO.MemoryStream())
                {
                    Image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    return stream.ToArray();
                }
            }
            catch
            {
                return new byte[] { };
            }
        }

        public Image Image { get; set; }
        public string Guid { get; set; }

        public DbSchema GetSchema()
        {
            DbSchema schema = new DbSchema("bookmark", "bookmarkImages");
            schema.AddField("image", FieldType.Blob);
            schema.AddField("guid", FieldType.Text);
            return schema;
        }

        public void WriteTo(Record record)
        {
            record["guid"] = Guid;

            // With no image only the guid is written, and a PNG encoding failure below is
            // swallowed, leaving the image field unset.
            if (Image == null)
            {
                return; // image can't be saved
            }
            try
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                record["image"] = ms.ToArray();
                ms.Dispose();
            }
            catch
            {
            }
        }

        public void ReadFrom(Record record)
        {
            // Guid is assigned before decoding, so if the image field is missing, not a byte array
            // or undecodable, the exception is swallowed and Image keeps its previous value.
            Guid = (string)record["guid"];

            try
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream((byte[])record["image"]);
                // GDI+ requires the stream behind an image to stay open for the image's lifetime,
                // so the loaded image is copied before the stream is disposed.
                using (var loaded = Image.FromStream(ms))
                {
                    Image = new Bitmap(loaded);
                }
                ms.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Null or empty bytes give a shared placeholder image; other bytes are decoded and copied,
        /// and undecodable bytes throw since nothing is caught here.
        /// </summary>
        public static Image ConvertToImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return CommonImages.Images.YellowCircleQuest_wide;
            }
            using (var ms = new System.IO.MemoryStream(bytes))
            {
                // The image is copied so the returned image does not depend on the disposed
                // stream, which GDI+ does not support for images loaded from a stream.
                using (var loaded = Image.FromStream(ms))
                {
                    return new Bitmap(loaded);
                }
            }

        }
    }

    /// <summary>
    /// Plain holder of a signal type with its axis range; nothing checks that AxisMin is below
    /// AxisMax.
    /// </summary>
    public class BookmarkSignalMetaData : IBookmarkSignalMetaData
    {
        public string SignalType { get; set; }
        public double AxisMin { get; set; }
        public double AxisMax { get; set; }
    }
}
