/*
 * Reads and writes the scoring folder of one recording, which holds four kinds of file: .scr
 * marker files, .add temporary marker files, .grp group files (each a revision listing scoring
 * keys), and recording.xml, the active revision not yet saved as a group. The reader gathers all
 * of them into a ScoringLoadResults. It wraps each marker file in a loader but parses revisions at
 * once, and it consumes recording.xml by deleting it after reading. The writer produces the same
 * files and names each one from a creation date, skipping names already taken. It removes marker
 * files that end up holding no markers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.XPath;

using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Groups;

namespace BraneRix.DataEngine.NGenFileFormat
{
    public class S1XmlScoringReader : IScoringReader
    {
        private IRecordingStorage _recording;

        public S1XmlScoringReader(IRecordingStorage info)
        {
            this._recording = info;
        }

        #region IScoringReader members

        /// <summary>
        /// All work runs synchronously, and the result is returned as an already completed task.
        /// </summary>
        public Task<ScoringLoadResults> Load(CancellationToken cancellationToken)
        {
            var results = new ScoringLoadResults();
            
            // Load markers
            var scoringFiles = Directory.GetFiles(_recording.StoragePath, string.Format("*.{0}", S1Xml.ScoringFileExtension));
            // Each marker file is wrapped in a loader keyed by the scoring key found in the file.
            foreach (var item in scoringFiles)
                LoadMarkers(item, ref results);

            // Read group files
            var files = Directory.GetFiles(_recording.StoragePath, string.Format("*.{0}", S1Xml.GroupFileExtension));
            // Every group file is parsed in full here, and a malformed one stops the whole load
            // with its exception.
            foreach (var item in files)
                results.Revisions.Add(LoadRevision(item));
            
            //Read temporary files
            var tempMarkers = Directory.GetFiles(_recording.StoragePath, string.Format("*.{0}", "add"));
            // Temporary marker files are registered after the saved ones, using the writable
            // container.
            foreach (var item in tempMarkers)
                LoadTemporaryMarkers(item, ref results);

            var activeTemp = Path.Combine(_recording.StoragePath, "recording.xml");
            if (File.Exists(activeTemp))
            {
                // Load the active file and copy it directly.
                var revision = LoadRevision(activeTemp);
								// Only the active revision's content is kept; its number and date
								// are dropped.
								results.Active = revision.Content;
                // The file is removed once it has been read, so the active revision is handed over
                // only once until AddToTemporary writes it again.
                File.Delete(activeTemp);
            }
            return Task.FromResult(results);
        }
        #endregion IScoringReader members

        #region Load
        /// <summary>
        /// Parses a group file or recording.xml. Title, number and date must be present under the
        /// revision root, while tags and a deleted element are optional.
        /// </summary>
        internal static IRevision LoadRevision(string path)
        {
            XPathDocument document;
            using (var xmlReader = S1XmlMarkerLoader.CreateReader(path))
                document = new XPathDocument(xmlReader);
            var navigator = document.CreateNavigator();
            var root = navigator.SelectSingleNode("revision");
            var nameNavigator = root.SelectSingleNode("title");
            var name = nameNavigator.Value;
            var deleted = false;
            if (nameNavigator.HasAttributes)
            {
              var value = nameNavigator.GetAttribute("deleted", string.Empty);
              // The attribute counts as deleted only when it reads exactly "True", which is the
              // text the writer puts there.
              deleted = (value == true.ToString());
            }
            var tagsNavigator = root.SelectSingleNode("tags");
            var tags = String.Empty;
            if (tagsNavigator != null)
              tags = tagsNavigator.Value;

            var version = Convert.ToInt32(root.SelectSingleNode("number").Value);
            var isDeleted = root.SelectSingleNode("deleted");
            if (isDeleted != null)
              deleted = Convert.ToBoolean(isDeleted.Value);
            // The date is parsed with the current culture's rules.
            var dc = Convert.ToDateTime(root.SelectSingleNode("date").Value);
            var keys = LoadScoringKeys(root);
            if (version > 0)
                return new Revision(name, version, string.Empty, new ScoringCommentsByCategory(), dc, keys, deleted);
            return new Revision(name, version, string.Empty, new ScoringCommentsByCategory(), dc, keys, deleted);
        }

        private static void LoadMarkers(string path, ref ScoringLoadResults results)
        {
            // The key comes from the file itself, not from its file name.
            var markers = new LoadOnDemandMarkers(new S1XmlMarkerLoader(path, false), 0);
            results.Add(S1XmlMarkerLoader.GetKey(path), markers);
        }

        private static void LoadTemporaryMarkers(string path, ref ScoringLoadResults results)
        {
            // Differs from LoadMarkers only in the writable container and the flag passed to the
            // loader.
            var markers = new LoadOnDemandWritableMarkers(new S1XmlMarkerLoader(path, true), 0);
            results.Add(S1XmlMarkerLoader.GetKey(path), markers);
        }

        private static List<ScoringKey> LoadScoringKeys(XPathNavigator root)
        {
            var results = new List<ScoringKey>();
            // A keys element must exist; if it has no key children, the list is empty.
            var node = root.SelectSingleNode("keys");
            var keys = node.Select("key");
            while (keys.MoveNext())
            {
                var key = S1XmlMarkerLoader.GetKey(keys.Current);
                results.Add(key);
            }
            return results;
        }
        #endregion Load
    }

    /// <summary>
    /// Writes scoring files into the recording's storage folder, in the layouts that
    /// S1XmlScoringReader reads back.
    /// </summary>
    public class S1XmlScoringWriter : IScoringWriter
    {
        #region Construction
        private IRecordingStorage _recording;
        public S1XmlScoringWriter(IRecordingStorage info)
        {
            this._recording = info;
        }

        public S1XmlScoringWriter(string path) : this(new RecordingStorage(path))
        {
        }
        #endregion Construction

        #region Write
        /// <summary>
        /// The caller supplies the writer and disposes it.
        /// </summary>
        public static void WriteRevision(IRevision revision, XmlTextWriter writer)
        {
            var content = revision.Content;
            var version = revision.Version;
            var dc = revision.DateCreated;
            WriteRevision(writer, content, version, dc);
        }

        private static void WriteRevision(XmlTextWriter writer, IRevisionContent content, int version, DateTime dc)
        {
            // Produces the layout LoadRevision reads: title (with a deleted attribute only when
            // deleted), then number, date and keys. No tags or deleted element is written, so
            // deletion travels only in the attribute.
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("revision");
            writer.WriteAttributeString("xmlns", "http://vendor.example/schema/revision.xsd");
            writer.WriteStartElement("title");
            if (content.IsDeleted)
                writer.WriteAttributeString("deleted", true.ToString());
            writer.WriteValue(content.Name);
            writer.WriteEndElement();

            writer.WriteStartElement("number");
            writer.WriteValue(version);
            writer.WriteEndElement();

            writer.WriteStartElement("date");
            writer.WriteValue(dc);
            writer.WriteEndElement();

            WriteScoringKeys(content.Keys, writer);

            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        private static void WriteScoringKeys(ScoringKey[] keys, XmlTextWriter writer)
        {
            writer.WriteStartElement("keys");
            // Each key becomes a key element holding date, title, owner and type, with the type
            // written as its integer value.
            foreach (var key in keys)
            {
                writer.WriteStartElement("key");
                WriteScoringKey(writer, key);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Removed markers go under excluded and added markers under included, each found over any
        /// period with all expressions. The markers element is always written, even when empty. The
        /// return value tells whether any marker was written, and WriteFile uses it to decide
        /// whether to keep the file.
        /// </summary>
        private static bool WriteScoringMarkers(XmlTextWriter writer, IMarkerContainer markers)
        {
            bool written = false;
            writer.WriteStartElement("markers");
            var found = markers.Find(ScoreAction.Removed, new Periods(Period.Any), Period.Relation.Overlaps, Expression.All);
            if (found.Count > 0)
            {
                writer.WriteStartElement("excluded");
                WriteScoringMarkers(writer, found);
                writer.WriteEndElement();
                written = true;
            }

            found = markers.Find(ScoreAction.Added, new Periods(Period.Any), Period.Relation.Overlaps, Expression.All);
            if (found.Count > 0)
            {
                writer.WriteStartElement("included");
                WriteScoringMarkers(writer, found);
                writer.WriteEndElement();
                written = true;
            }
            writer.WriteEndElement(); // end of marker group
            return written;
        }
        private static void WriteScoringMarkers(XmlTextWriter writer, IFindResult results)
        {
            foreach (var item in results.ToMarkers())
            {
                writer.WriteStartElement("marker");

                writer.WriteStartElement("start");
                writer.WriteValue(item.Period.From);
                writer.WriteEndElement();

                writer.WriteStartElement("end");
                writer.WriteValue(item.Period.To);
                writer.WriteEndElement();

                writer.WriteStartElement("comment");
                // Uses the legacy notes property as the comment, or an empty string when the
                // marker lacks it.
                writer.WriteValue(item.Properties.ContainsKey(MarkerProperties.LegacyNotesKey) ? item.Properties[MarkerProperties.LegacyNotesKey].Value : string.Empty);
                writer.WriteEndElement();

                writer.WriteStartElement("report");
                // Report and signal hold the marker key's type and location as text.
                writer.WriteValue(item.Key.Type.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("signal");
                writer.WriteValue(item.Key.Location.ToString());
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }

        private static void WriteScoringKey(XmlTextWriter writer, ScoringKey scoringKey)
        {
            writer.WriteStartElement("date");
            writer.WriteValue(scoringKey.DateCreated);
            writer.WriteEndElement();

            writer.WriteStartElement("title");
            writer.WriteValue(scoringKey.Name);
            writer.WriteEndElement();

            writer.WriteStartElement("owner");
            writer.WriteValue(scoringKey.Owner);
            writer.WriteEndElement();

            writer.WriteStartElement("type");
            writer.WriteValue((int)scoringKey.Type);
            writer.WriteEndElement();
        }

        private static string CreateFileName(string path, ScoringKey key, string extension)
        {
            return CreateFileName(path, key.DateCreated, extension);
        }
        
        public static string CreateFileName(string path, DateTime dateCreated, string extension)
        {
            return CreateFileName(path, dateCreated, extension, string.Empty);
        }

        private static string CreateFileName(string path, DateTime firstDateCreated, string extension, int newVersion)
        {
            // The version becomes a bracketed suffix, so version 3 gives a base name ending in
            // "(3)".
            string suffix = string.Format("({0})", newVersion);
            return CreateFileName(path, firstDateCreated, extension, suffix);
        }

        private static string CreateFileName(string path, DateTime firstDateCreated, string extension, string suffix)
        {
            string cur = Path.Combine(path, S1Xml.CreateFileName(firstDateCreated, suffix));
            int i = 0;
            // While a file with this name and extension exists, a further counter segment is
            // appended to the name and the check repeats, with the counter starting at 0. This
            // keeps an existing file from being overwritten.
            while (File.Exists(S1Xml.CreateFileName(cur, extension)))
            {
                cur = string.Format("{0}({1}", cur, i);
                ++i;
            }

            return S1Xml.CreateFileName(cur, extension);
        }

        #endregion Write

        #region Save
        private static bool WriteFile(ScoringKey key, IMarkerContainer markers, string file)
        {
            bool results;
            using (var writer = new XmlTextWriter(file, null))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("scoring");
                writer.WriteAttributeString("xmlns", "http://vendor.example/schema/revision.xsd");

                // The scoring key's fields sit directly under the scoring root, without a key
                // wrapper.
                WriteScoringKey(writer, key);

                results = WriteScoringMarkers(writer, markers);
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            // A file with no markers is deleted after the writer has closed it, and false is
            // reported to the caller.
            if (results == false)
                File.Delete(file);

            return results;
        }

        private bool SaveMarkers(ScoringKey key, IMarkerContainer markers, string file)
        {
            // The storage folder is created on the first save if it is missing.
            if (!Directory.Exists(_recording.StoragePath))
                Directory.CreateDirectory(_recording.StoragePath);
            return WriteFile(key, markers, file);
        }
        #endregion

        #region IScoringWriter members
        public bool AddToTemporary(ScoringKey key, IMarkerContainer markers)
        {
            // Example: a key created at 9:07:02 gets a name ending in "@9_7_2.add" in the storage
            // folder.
            var file = CreateFileName(_recording.StoragePath, key, "add");
            return SaveMarkers(key, markers, file);
        }

        /// <summary>
        /// Writes each pair as a temporary marker file, then writes the active revision to
        /// recording.xml, replacing any earlier one.
        /// </summary>
        public void AddToTemporary(Dictionary<ScoringKey, IMarkerContainer> scoringKey2MarkerContainer, IRevisionContent content)
        {
            foreach (var item in scoringKey2MarkerContainer)
                AddToTemporary(item.Key, item.Value);
            // Scorings.AutoSave hands no content when the active group lists no scoring.
            if (content == null)
                return;
            var file = Path.Combine(_recording.StoragePath, "recording.xml");
            using (var writer = new XmlTextWriter(file, null))
            {
                // The reader keeps only the content of this file, so the version -1 and the
                // current time are not carried back.
                WriteRevision(writer, content, -1, DateTime.Now);
            }
        }

        public void ClearTemporary()
        {
            // Removes temporary marker files and .tmp files; Directory.GetFiles requires the
            // storage folder to exist.
            ClearTemporary("add");
            ClearTemporary("tmp");
        }

        private void ClearTemporary(string ext)
        {
            var files = Directory.GetFiles(_recording.StoragePath, string.Format("*.{0}", ext));
            foreach (var item in files)
            {
                File.Delete(item);
            }
        }

        public bool Add(ScoringKey key, IMarkerContainer markers)
        {
            // Uses the same naming as AddToTemporary but with the scoring extension, so the reader
            // picks the file up as a saved marker file.
            var file = CreateFileName(_recording.StoragePath, key, "scr");
            return SaveMarkers(key, markers, file);
        }

        public bool Add(IRevision revision)
        {
            // Group files are named from the revision's creation date plus its version in
            // brackets, so versions of one revision get distinct names.
            var file = CreateFileName(_recording.StoragePath, revision.DateCreated, S1Xml.GroupFileExtension, revision.Version);
            using (var writer = new XmlTextWriter(file, null))
            {
                WriteRevision(revision, writer);
            }
            return true;
        }

        /// <summary>
        /// Deletes the group files of every version of the named revision.
        /// </summary>
        public bool DeleteAll(string revisionName)
        {
            var deleted = false;
            // Each group file is fully parsed to read its name. The match is an exact,
            // case-sensitive comparison, and a file that fails to parse stops the loop with its
            // exception.
            foreach (var item in Directory.GetFiles(_recording.StoragePath, string.Format("*.{0}", S1Xml.GroupFileExtension)))
            {
                if (S1XmlScoringReader.LoadRevision(item).Content.Name != revisionName)
                    continue;
                File.Delete(item);
                deleted = true;
            }
            // True when at least one file was deleted.
            return deleted;
        }

        public void DisposeForTesting()
        {
        }
        #endregion IScoringWriter members
    }
}
