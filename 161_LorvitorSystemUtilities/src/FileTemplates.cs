/*
 * Keeps file templates in insertion order, built from strings or added ready-made, and enumerates
 * them generically and non-generically.
 */
using System.Collections.Generic;

namespace Lorvitor.SystemUtilities
{
    public class FileTemplates : IEnumerable<FileTemplate>
    {
        private readonly List<FileTemplate> _fileTemplates = new List<FileTemplate>();

        public int Count => _fileTemplates.Count;

        public void Add(string file)
        {
            // The size before adding is passed along, so strings added to an empty list get 0, 1,
            // 2 in turn.
            FileTemplate fileTemplate = new FileTemplate(file, _fileTemplates.Count);
            _fileTemplates.Add(fileTemplate);
        }

        /// <summary>
        /// The template goes in as given, with no count assigned.
        /// </summary>
        public void Add(FileTemplate file) { _fileTemplates.Add(file); }

        public void AddRange(IEnumerable<string> files)
        {
            foreach (string file in files) Add(file);
        }

        public void AddRange(IEnumerable<FileTemplate> files) { _fileTemplates.AddRange(files); }

        /// <summary>
        /// Afterwards the next added string again receives 0.
        /// </summary>
        public void Clear() { _fileTemplates.Clear(); }

        #region IEnumerable<FileTemplate> Members

        public IEnumerator<FileTemplate> GetEnumerator() { return _fileTemplates.GetEnumerator(); }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Walks the same list as the generic enumerator.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _fileTemplates.GetEnumerator();
        }

        #endregion
    }
}
