namespace BraneRix.ComponentModel
{
    using System;

    public partial class WorkflowProtocolInfo
    {
        private sealed partial class ProtocolInfo
        {
            /// <summary>
            /// 0 when id, name, description and output path are all equal (IsDirty asks this);
            /// otherwise the first field that differs decides the order.
            /// </summary>
            public int CompareTo(ProtocolInfo other)
            {
                int result = ID.CompareTo(other.ID);
                if (result == 0) result = string.CompareOrdinal(Name, other.Name);
                if (result == 0) result = string.CompareOrdinal(Description, other.Description);
                if (result == 0) result = string.CompareOrdinal(OutputPath, other.OutputPath);
                return result;
            }
        }
    }
}
