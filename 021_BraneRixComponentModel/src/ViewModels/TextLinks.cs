/*
 * Builds text with clickable regions for a WinForms LinkLabel. Each link records its start offset,
 * its length and an id, and the id maps to the action that runs on click. Populate copies the text
 * and link ranges onto a label and hooks the click handler.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace BraneRix.ComponentModel.ViewModels
{
    using System;
    using System.Linq;
    using System.Text;

    class TextLinks
    {
        private class Link
        {
            public Link(string id, int position, int length)
            {
                Id = id; Position = position; Length = length;
            }

            public string Id { get; private set; }
            public int Position { get; private set; }
            public int Length { get; private set; }
        }

        private StringBuilder _text;
        private Dictionary<string, Action<string>> _idsToActions;
        private List<Link> _links;

        public TextLinks()
        {
            _text = new StringBuilder();
            _links = new List<Link>();
            _idsToActions = new Dictionary<string, Action<string>>();
        }

        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
		    // LinkData holds the id set in Populate; ids with no registered action are ignored.
		    var id = (string)(e.Link.LinkData);
		    if (_idsToActions.ContainsKey(id))
		    {
                _idsToActions[id](id);
		    }
        }

        public void AppendText(string text)
        {
            _text.Append(text);
        }

        public void AppendLinkText(string text, string linkId, Action<string> linkAction)
        {
            // The offset is taken before appending. For example, after "Hello " a link text "here"
            // gets Position 6 and Length 4.
            var position = _text.Length;
            var length = text.Length;

            // A repeated id replaces the earlier action but still adds another range, so every
            // range with that id runs the latest action.
            _idsToActions[linkId] = linkAction;

            AppendText(text);

            _links.Add(new Link(linkId,position,length));
        }

        internal void Populate(LinkLabel label)
        {
            label.Text = _text.ToString();

            label.Links.Clear();
            label.LinkClicked += OnLinkClicked;
            _links.ForEach(l => label.Links.Add(new LinkLabel.Link(l.Position, l.Length, l.Id)));

        }
    }
}
