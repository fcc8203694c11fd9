/*
 * Declares shared types for this namespace. Two delegates cover bitmap cache work items and
 * supplying a signal on demand. Two enums cover when a group view shows and which category groups
 * a parameter.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using log4net;

namespace BraneRix.PelmeRel
{
    internal delegate void DoBitmapWork(object sender, BitmapCacheWorkItem item);

    internal delegate Lorvitor.ComponentModel.ISignal GetSignal();

    internal enum GroupViewVisibility
    {
        AlwaysWhenActive,
        ActiveAndAnyChildVisible,
        ActiveAndAnySignalViewVisible
    }

    /// <summary>
    /// Each parameter manager reports one of these values through its Category override.
    /// </summary>
    public enum ParameterCategory
    {
        Sleep,
        Respiratory,
        Oximetry,
        Audio,
        CO2,
        Other,
        Indicator
    }
}
