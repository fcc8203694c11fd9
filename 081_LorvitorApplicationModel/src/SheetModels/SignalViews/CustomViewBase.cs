/*
 * View model for a non-signal view, kept by type, position, height, id and property bag. It has no
 * axis or signal type, and Restore builds nothing and returns null.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel.SheetModels.SignalViews
{
    [Serializable]
    public class CustomViewBase : SheetViewModel
    {
        public CustomViewBase()
        {
        }

        public string ViewType { get; set; }

        public int YPosition { get; set; }

        public int Height { get; set; }

        public Guid ID { get; set; }

        public PropertyBag Properties { get; set; }

        public override Guid GroupID { get; set; }

        public override (double, double) GetAxis()
        {
            return (0, 0);
        }

        /// <summary>
        /// Returning null makes SheetViewModel.ToString fall back to GroupID.
        /// </summary>
        public override SignalType GetSignalType()
        {
            return null;
        }

        public override ISheetView Restore(ISignalSheet sheet, bool useStrictTyping)
        {
            return null;
        }
    }
}
