/*
 * Holds one task window's title, image, hosted control, id, bounds and pinned flag. Only Title
 * carries logic: it raises TitleChanged when it is set to a different value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Docking
{
    public class TaskWindowEntry
    {
        public event EventHandler TitleChanged;

        public TaskWindowEntry()
        {
        }

        public TaskWindowEntry(string title, Image image)
        {
            this.Title = title;
            this.Image = image;
        }

        private string _title;

        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                // Strings compare by value, so assigning an equal title raises nothing. A title
                // given to the constructor raises the event before anyone can have subscribed.
                if (this._title != value)
                {
                    this._title = value;

                    if (this.TitleChanged != null)
                    {
                        this.TitleChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public Image Image
        {
            get;
            set;
        }

        public Control Content
        {
            get;
            set;
        }

        public Guid Id
        {
            get;
            set;
        }

        public Rectangle Bounds
        {
            get;
            set;
        }

        public bool IsPinned
        {
            get;
            set;
        }
    }
}
