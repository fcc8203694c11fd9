/*
 * Captures a sheet view as a serializable record and rebuilds it later. The ISheetView constructor
 * stores the wrapped child view's type name, group ID, position, height and own properties.
 * Restore instantiates that type by reflection, feeds it the saved properties, places it on the
 * sheet's canvas and adds its signal, marker group or marker key to the sheet. The record keeps
 * the ID, so every restore after the first gives the view the same identity.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.SheetModels;
using Lorvitor.ApplicationModel.SheetModels.SignalViews;
using Lorvitor.ComponentModel;
using BraneRix.SignalSheets.Core;

namespace BraneRix.SignalSheets.Model
{
    [Serializable]
    public class CustomView : CustomViewBase
    {
        public CustomView()
        {
            Properties = new PropertyBag();
        }

        public CustomView(ISheetView view)
        {
            Properties = new PropertyBag();
            // The direct cast throws InvalidCastException for a view that is not a
            // SheetViewWrapper; the type recorded is the inner child's, not the wrapper's.
            SheetViewWrapper wrapper = (SheetViewWrapper)view;
            ViewType = wrapper.ChildView.GetType().FullName;
            if (view.SignalGroup != null)
            {
                GroupID = view.SignalGroup.ID;
            }
            else
            {
                GroupID = Guid.Empty;
            }
            YPosition = view.YPosition;
            Height = view.Height;
            wrapper.ChildView.SaveProperties(Properties);
        }

        public override ISheetView Restore(ISignalSheet sheet, bool useStrictTyping)
        {
            if (ViewType == null)
                return null;

            // An unresolvable name makes Restore return null instead of throwing.
            Type viewType = Type.GetType(ViewType);
            if (viewType == null)
            {
                return null;
            }

            object ctdView = Activator.CreateInstance(viewType);
            ISheetView view = null;
            SheetView ctdSheetView = ctdView as SheetView;
            if (ctdSheetView != null)
            {
                ctdSheetView.SignalSheet = sheet;
                ctdSheetView.RestoreProperties(Properties);
                if (ctdSheetView.Signal != null)
                {
                    // If the sheet already holds the restored item, the new instance is left
                    // unattached and null is returned.
                    if (sheet.Contains(ctdSheetView.Signal))
                        return null;
                }

                if (ctdSheetView.MarkerGroup != null)
                {
                    if (sheet.Contains(ctdSheetView.MarkerGroup))
                        return null;
                }

                if (ctdSheetView.MarkerKey != null)
                {
                    if (sheet.Contains(ctdSheetView.MarkerKey))
                        return null;
                }

                sheet.SignalCanvas.AddView(ctdSheetView);

                ctdSheetView.ViewContainer.SetPositionHeight(YPosition, Height);

                if (ctdSheetView.Signal != null)
                {
                    sheet.Add(ctdSheetView.Signal);
                    view = sheet.SignalCanvas.GetView(ctdSheetView.Signal);
                }
                else if (ctdSheetView.MarkerGroup != null)
                {
                    sheet.Add(ctdSheetView.MarkerGroup);
                    view = sheet.SignalCanvas.GetView(ctdSheetView.MarkerGroup);
                }

                // Checked apart from the branch above: a marker key's view replaces any view found
                // for a signal or marker group.
                if (ctdSheetView.MarkerKey != null)
                {
                    sheet.Add(ctdSheetView.MarkerKey);
                    view = sheet.SignalCanvas.GetView(ctdSheetView.MarkerKey);
                }
            }

            if (view != null)
            {
                // The ID is generated only when unset and stored on this record, so later restores
                // reuse it.
                if (ID == Guid.Empty)
                    ID = Guid.NewGuid();
                
                view.ID = ID;
            }
            return view;
        }
    }
}
