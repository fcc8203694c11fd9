/*
 * Event data naming a tool view plug-in, with IsNew telling handlers whether it was just created.
 */
using System;

namespace Lorvitor.ApplicationModel
{
    public class ToolViewArgs : EventArgs
    {
        private IToolViewPlugin _toolView;
        private bool _isNew;

        public ToolViewArgs(IToolViewPlugin toolView, bool isNew)
        {
            _isNew = isNew;
            _toolView = toolView;
        }

        public bool IsNew { get { return _isNew; } }
        public IToolViewPlugin ToolView { get { return _toolView; } }
    }
}
