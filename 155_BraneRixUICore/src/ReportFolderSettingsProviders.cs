/*
 * Stores report templates and report snippets as files in a user folder and a shared folder,
 * mapping each file to an entry by its file name and its sub-folder relative to the root. Listing
 * walks both folders recursively, user entries first; reads find an entry's file again from its
 * folder, category and name. Save, remove and rename touch only the user folder, so shared entries
 * can be read but not changed. Both providers go to the file system on each call and keep nothing
 * but the two folder paths.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneRix.ReportEngine;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.SettingsProviders;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Report templates as word-processing files in the report folders Application sets up (PathInfo.UserReportsPath,
    /// the user's; PathInfo.AllUsersReportsPath, shared and read as global): a template's category is the sub-folder
    /// it lies in ("" for the folder itself), its name the file name; read through FileReportDescription.
    /// Saved content goes to the user's folder as .rtf when it is RTF, as .xml when it is XML, else as .docx. An .xml file is a
    /// template of the report viewer sheet (its report parts by ID), read as it is.
    /// </summary>
    public class ReportFolderSettingsProvider : IReportTemplateSettingsProvider
    {
        /// <summary>
        /// Order matters: FileOf takes the first extension that exists, so with Sleep.rtf and
        /// Sleep.docx side by side the entry Sleep opens the .rtf.
        /// </summary>
        private static readonly string[] Extensions = { ".rtf", ".doc", ".dot", ".docx", ".xml" };
        private readonly string _localFolder;
        private readonly string _globalFolder;

        public ReportFolderSettingsProvider(string localFolder, string globalFolder)
        {
            _localFolder = localFolder;
            _globalFolder = globalFolder;
        }

        /// <summary>
        /// Local entries come first; a local and a global template of the same name and category
        /// both appear, told apart by IsGlobal.
        /// </summary>
        public List<ReportTemplateEntry> GetReportTemplateEntries() => GetLocalReportTemplateEntries().Concat(GetGlobalReportTemplateEntries()).ToList();

        public List<ReportTemplateEntry> GetLocalReportTemplateEntries() => TemplateFiles(_localFolder).Select(f => Entry(f, _localFolder, false)).ToList();

        public List<ReportTemplateEntry> GetGlobalReportTemplateEntries() => TemplateFiles(_globalFolder).Select(f => Entry(f, _globalFolder, true)).ToList();

        public IReportDescription GetReportTemplate(ReportTemplateEntry reportTemplateEntry)
        {
            var file = FileOf(reportTemplateEntry);
            // Null when no file of the entry's name and a known extension is found.
            return file == null ? null : new FileReportDescription(file, reportTemplateEntry.Category);
        }

        /// <summary>Writes the content under the description's name and category; the entry it updates (if another file) goes.</summary>
        public void Save(IReportDescription reportTemplateEntry, ReportTemplateEntry toUpdate)
        {
            // A null category writes into the user folder itself.
            var folder = Path.Combine(_localFolder, reportTemplateEntry.Category ?? string.Empty);
            Directory.CreateDirectory(folder);
            // RTF content gets .rtf, otherwise a first byte of '<' means .xml, otherwise .docx;
            // content that is not RTF must hold at least one byte, or Content[0] throws.
            var file = Path.Combine(folder, reportTemplateEntry.Name + (reportTemplateEntry.Content.IsRichTextFormat() ? ".rtf" : reportTemplateEntry.Content[0] == '<' ? ".xml" : ".docx"));
            // The new file is written before the old entry's file is looked up, so the old file is
            // only removed once the new one exists.
            File.WriteAllBytes(file, reportTemplateEntry.Content);
            var old = toUpdate == null || toUpdate.IsGlobal ? null : FileOf(toUpdate);
            // Full paths are compared ignoring case so the file just written is not deleted: entry
            // A stored as A.rtf and saved with docx content writes A.docx and deletes A.rtf, while
            // RTF content overwrites A.rtf and keeps it.
            if (old != null && !string.Equals(Path.GetFullPath(old), Path.GetFullPath(file), System.StringComparison.OrdinalIgnoreCase))
            {
                File.Delete(old);
            }
        }

        public void Remove(ReportTemplateEntry reportTemplateEntry)
        {
            // Global entries are skipped silently; only a file in the user folder is deleted.
            var file = reportTemplateEntry.IsGlobal ? null : FileOf(reportTemplateEntry);
            if (file != null) File.Delete(file);
        }

        public void Rename(ReportTemplateEntry reportTemplateEntry, string newName, string newCategory)
        {
            // Global entries and entries whose file is not found are left as they are.
            var file = reportTemplateEntry.IsGlobal ? null : FileOf(reportTemplateEntry);
            if (file == null) return;
            var folder = Path.Combine(_localFolder, newCategory ?? string.Empty);
            Directory.CreateDirectory(folder);
            // The extension stays as it was, and File.Move throws if a file of the new name
            // already exists there.
            File.Move(file, Path.Combine(folder, newName + Path.GetExtension(file)));
        }

        /// <summary>
        /// A null, empty or missing root gives no files; otherwise every sub-folder is searched and
        /// files are kept by extension, compared lower-case so .RTF counts too.
        /// </summary>
        private static IEnumerable<string> TemplateFiles(string root) =>
            string.IsNullOrEmpty(root) || !Directory.Exists(root)
                ? Enumerable.Empty<string>()
                : Directory.EnumerateFiles(root, "*.*", SearchOption.AllDirectories)
                           .Where(f => Extensions.Contains(Path.GetExtension(f).ToLowerInvariant()) && !IsSnippetFolder(root, f));

        /// <summary>The snippets folder lies inside the reports folder (PathInfo.UserReportsSnippetsPath): its files are no templates.</summary>
        private static bool IsSnippetFolder(string root, string file) => CategoryOf(root, file).Split(Path.DirectorySeparatorChar)[0] == "Snippets";

        private static string CategoryOf(string root, string file)
        {
            var folder = Path.GetDirectoryName(file);
            var rootFull = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar);
            var folderFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
            // Cuts the root and one separator off the folder path: root Reports\ and file
            // Reports\Sleep\Adult\a.rtf give Sleep\Adult, and a file right in the root gives an
            // empty category; IsSnippetFolder checks the first segment against Snippets,
            // case-sensitively.
            return folderFull.Length <= rootFull.Length ? string.Empty : folderFull.Substring(rootFull.Length + 1);
        }

        /// <summary>
        /// The name drops the extension, so Sleep.rtf and Sleep.docx in one folder give two entries
        /// of the same name and category.
        /// </summary>
        private static ReportTemplateEntry Entry(string file, string root, bool isGlobal) =>
            new ReportTemplateEntry(Path.GetFileNameWithoutExtension(file), CategoryOf(root, file), isGlobal);

        private string FileOf(ReportTemplateEntry entry)
        {
            var root = entry.IsGlobal ? _globalFolder : _localFolder;
            var folder = Path.Combine(root ?? string.Empty, entry.Category ?? string.Empty);
            // Null when the category folder is missing or no file of the name has one of the known
            // extensions.
            return Directory.Exists(folder)
                       ? Extensions.Select(e => Path.Combine(folder, entry.Name + e)).FirstOrDefault(File.Exists)
                       : null;
        }
    }

    /// <summary>
    /// Report snippets as files in the snippet folders Application sets up (PathInfo.UserReportsSnippetsPath, the
    /// user's; PathInfo.AllUsersReportsSnippetPath, shared and global): category = sub-folder, name = file name, content = the file's bytes.
    /// </summary>
    public class SnippetFolderSettingsProvider : ISnippetSettingsProvider
    {
        private readonly string _localFolder;
        private readonly string _globalFolder;

        public SnippetFolderSettingsProvider(string localFolder, string globalFolder)
        {
            _localFolder = localFolder;
            _globalFolder = globalFolder;
        }

        /// <summary>
        /// User snippets come first, then shared ones.
        /// </summary>
        public List<SnippetEntry> GetSnippetEntries() => Entries(_localFolder, false).Concat(Entries(_globalFolder, true)).ToList();

        public ISnippetDescription GetSnippet(SnippetEntry snippetEntry)
        {
            var file = FileOf(snippetEntry);
            // The content is the whole file read into memory.
            return file == null ? null : new SnippetDescription(snippetEntry.Name, snippetEntry.Category, File.ReadAllBytes(file));
        }

        public void Save(string name, string category, byte[] content, SnippetEntry toUpdate)
        {
            // The old local file goes first, so a name change or a switch between .rtf and .docx
            // leaves only the new file; shared entries are never removed.
            if (toUpdate != null && !toUpdate.IsGlobal) Remove(toUpdate);
            var folder = Path.Combine(_localFolder, category ?? string.Empty);
            Directory.CreateDirectory(folder);
            // RTF content gets .rtf and anything else .docx; snippets have no .xml form.
            File.WriteAllBytes(Path.Combine(folder, name + (content.IsRichTextFormat() ? ".rtf" : ".docx")), content);
        }

        public void Remove(SnippetEntry snippetEntry)
        {
            var file = snippetEntry.IsGlobal ? null : FileOf(snippetEntry);
            if (file != null) File.Delete(file);
        }

        public void Rename(SnippetEntry snippetEntry, string newName)
        {
            var file = snippetEntry.IsGlobal ? null : FileOf(snippetEntry);
            // The file stays in its folder and keeps its extension; File.Move throws if the target
            // already exists.
            if (file != null) File.Move(file, Path.Combine(Path.GetDirectoryName(file), newName + Path.GetExtension(file)));
        }

        private static IEnumerable<SnippetEntry> Entries(string root, bool isGlobal)
        {
            // Unlike templates, every file of any extension under the root counts as a snippet,
            // with no folder left out.
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root)) return Enumerable.Empty<SnippetEntry>();
            var rootFull = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar);
            return Directory.EnumerateFiles(root, "*.*", SearchOption.AllDirectories).Select(f =>
            {
                var folder = Path.GetFullPath(Path.GetDirectoryName(f)).TrimEnd(Path.DirectorySeparatorChar);
                // Same category rule as CategoryOf: the relative folder, empty for files in the
                // root.
                var category = folder.Length <= rootFull.Length ? string.Empty : folder.Substring(rootFull.Length + 1);
                return new SnippetEntry(Path.GetFileNameWithoutExtension(f), category, isGlobal);
            });
        }

        private string FileOf(SnippetEntry entry)
        {
            var folder = Path.Combine((entry.IsGlobal ? _globalFolder : _localFolder) ?? string.Empty, entry.Category ?? string.Empty);
            return Directory.Exists(folder)
                       ? Directory.EnumerateFiles(folder, entry.Name + ".*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == entry.Name)
                       : null;
        }
    }
}
