/*
 * Abstract base for every serializable view on a sheet. It declares how a view is restored into a
 * sheet and what axis, group and signal type it reports.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel.SheetModels.SignalViews
{
    [Serializable]
    public abstract class SheetViewModel : ISheetViewModel
    {
        public abstract ISheetView Restore(ISignalSheet sheet, bool useStrictTyping);

        public abstract (double, double) GetAxis();

        public abstract Guid GroupID { get; set; }

        public abstract SignalType GetSignalType();

        /// <summary>
        /// Falls back to GroupID, and then to an empty string, including when GetSignalType throws.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return GetSignalType()?.FullType ?? (GroupID != Guid.Empty ? GroupID.ToString() : "");
            }
            catch (Exception)
            {
                return GroupID != Guid.Empty ? GroupID.ToString() : "";
            }
        }
    }
}
