using System.Collections.Generic;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Formatting editors registered by the sheet plugins when they register with the application, found by Name.
    /// </summary>
    public class FormattingEditors : IFormattingEditors
    {
        private readonly List<IFormattingEditor> _editors = new List<IFormattingEditor>();

        public IFormattingEditor[] Editors
        {
            get { return _editors.ToArray(); }
        }

        public void Register(IFormattingEditor editor)
        {
            if (editor != null && !_editors.Contains(editor))
                _editors.Add(editor);
        }

        public IFormattingEditor Find(string name)
        {
            return _editors.Find(editor => editor.Name == name);
        }
    }
}
