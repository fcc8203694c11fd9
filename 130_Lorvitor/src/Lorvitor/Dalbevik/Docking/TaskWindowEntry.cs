/*
 * Holds one task-strip item: its title, image, content control, pinned flag and the bounds last
 * laid out for it. A change to Title raises TitleChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.Dalbevik.Docking
{
    public class TaskWindowEntry
    {
        private string _title;

        public TaskWindowEntry(string title, Image image, Control content)
        {
            Title = title;
            Image = image;
            Content = content;
        }

        public event EventHandler TitleChanged;

        public string Title
        {
            get { return _title; }
            internal set
            {
                // The event fires only on a real change, and the constructor's assignment raises
                // nothing because no handler exists yet.
                if (_title != value)
                {
                    _title = value;

                    if (TitleChanged != null)
                    {
                        TitleChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public Image Image { get; private set; }

        public Control Content { get; private set; }

        public Rectangle Bounds { get; set; }

        public bool IsPinned { get; set; }
    }
}
