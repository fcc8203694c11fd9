/*
 * Extension helpers for a WinForms ListView: find an item or group by its Tag, and filter the view
 * in place by search text, then drop any groups left empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Settings
{
    internal static class ListViewExtensions
    {
        /// <summary>
        /// Compares by reference, not Equals, so an equal but distinct tag object is not found; a
        /// null tag never matches, and null is returned on no match.
        /// </summary>
        internal static ListViewItem FindItemByTag(this ListView listView, object tag)
        {
            foreach (ListViewItem item in listView.Items)
            {
                if (item.Tag != null && item.Tag == tag)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Unlike FindItemByTag, this uses Equals, so two equal strings match; null is returned
        /// when no group has a matching tag.
        /// </summary>
        internal static ListViewGroup FindGroupByTag(this ListView listView, object tag)
        {
            foreach (ListViewGroup group in listView.Groups)
            {
                if (group.Tag != null && group.Tag.Equals(tag))
                    return group;
            }
            return null;
        }

        /// <summary>
        /// Matching ignores case: an item stays if its Text or string Tag contains the search text.
        /// An empty search text keeps every item; a null one throws.
        /// </summary>
        internal static void RemoveItemsAndGroupsByTagOrLabel(this ListView listView, string searchText)
        {
            string seachString = searchText.ToLower();
            List<ListViewItem> itemsToRemove = new List<ListViewItem>();

            foreach (ListViewItem item in listView.Items)
            {
                string tagAsString = item.Tag as string;

                bool remove = true;
                if (tagAsString != null && tagAsString.ToLower().Contains(seachString))
                {
                    remove = false;
                }
                if (item.Text.ToLower().Contains(seachString))
                {
                    remove = false;
                }

                //Test if the serach text is in either the tag or the text
                if (remove)
                {
                    itemsToRemove.Add(item);
                }
            }

            // Items are removed only after the scan so the Items collection is not changed while
            // it is being enumerated.
            foreach (ListViewItem item in itemsToRemove)
            {
                item.Remove();
            }


            //now empty groups should get removed as well...
            {
                // This runs after item removal, so groups emptied by the filter are dropped, along
                // with groups that were already empty.
                List<ListViewGroup> groupsToRemove = new List<ListViewGroup>();
                foreach (ListViewGroup group in listView.Groups)
                {
                    if (group.Items.Count == 0)
                        groupsToRemove.Add(group);
                }
                foreach (ListViewGroup group in groupsToRemove)
                {
                    listView.Groups.Remove(group);
                }
            }
        }
    }
}
