/*
 * Contract shared by connection-entry controls: report edits, export values as a property bag,
 * validate input.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Controls.ConnectionTypes
{
    public interface IConnectionTypeControl
    {
        event EventHandler DataChanged;

        PropertyBag GetProperties();

        bool DataValid();
    }
}
