/*
 * A template that is applied to a sheet, either in full or for layout only, or used to create a
 * sheet in a workspace. It carries an id, name, thumbnail, shortcut keys and several flags, and
 * has a Validate check.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvitor.ApplicationModel {
    public interface ISheetTemplate {
        void Apply(ISheet sheet);
        void ApplyOnlyLayout(ISheet sheet);

        Guid ID { get; set; }
        bool IsSystem { get; set; }
        string Name { get; set; }

        Image Thumbnail { get; set; }

        bool IsOverviewSheet { get; set; }
        bool IsGridSheet { get; set; }

        // Make sure the template contains the right data
        bool Validate();

        Keys ShortcutKeys { get; }

        ISheet CreateSheet(IWorkspace workspace);
    }
}
