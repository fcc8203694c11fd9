/*
 * Declares sheet descriptors with id, name, category and instance count that create a sheet for a
 * workspace, plus a holder listing them.
 */
#region Namespaces



#endregion

namespace BraneRix.ComponentModel
{
    public interface ISheetInfo
    {
        ISheet CreateSheet( IWorkspace workspace );
        string ID { get; }
        string Name { get; }
        SheetCategory Category { get; }
        InstanceCount InstanceCount { get; }
    }

    public interface ISheetInfos
    {
        ISheetInfo[] Sheets { get;} 
    }
}
