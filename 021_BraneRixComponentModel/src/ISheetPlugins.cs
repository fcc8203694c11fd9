/*
 * Lists sheet plugins and finds one by its string id.
 */
#region Namespaces

using BraneRix.ComponentModel;


#endregion

namespace BraneRix.ComponentModel
{
    public interface ISheetPlugins
    {
        ISheetPlugin[] Sheets { get; }

        ISheetPlugin FindSheet( string id );
    }
}
