using System.Linq;
using System.Windows.Forms;

#nullable enable

namespace BraneRix.SignalSheets.ToolViews;

/// <summary>
///   A user control that allows the user to select a period.
/// </summary>
public partial class PeriodSelectionControl : UserControl
{
    public PeriodSelectionControl()
    {
        InitializeComponent();

        foreach (var namedPeriod in ParameterViewUtilities.NamedPeriodsWithTitle)
        {
            _periodDropDownList.Items.Add(namedPeriod);
        }

        // Starts with the first named period selected. If the list is empty, FirstOrDefault yields
        // null and nothing is selected.
        Period = ParameterViewUtilities.NamedPeriodsWithTitle.FirstOrDefault();
    }

    /// <summary>
    ///   Gets or sets the selected period.
    /// </summary>
    public NamedPeriodWithTitle? Period
    {
        get => _periodDropDownList.SelectedItem as NamedPeriodWithTitle;
        // Assigning null falls back to the first named period instead of clearing the selection.
        // The getter still returns null when the list is empty.
        set => _periodDropDownList.SelectedItem = value ?? ParameterViewUtilities.NamedPeriodsWithTitle.FirstOrDefault();
    }

    /// <summary>
    ///   Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
}
