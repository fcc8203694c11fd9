using System;
namespace BraneRix.DataEngine.SignalTyping
{
    /// <summary>
    /// Carries a group together with its old and new name.
    /// </summary>
    public class SignalGroupEventArgs : EventArgs
    {
        private readonly string _oldName;
        private readonly string _newName;
        private readonly SignalGroup _signalGroup;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalGroupEventArgs"/> class.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="oldName">The old name.</param>
        /// <param name="newName">The new name.</param>
        public SignalGroupEventArgs(SignalGroup group, string oldName, string newName) 
        {
            _oldName = oldName;
            _newName = newName;
            _signalGroup = group;
        }

        /// <summary>
        /// Gets the signal group.
        /// </summary>
        /// <value>The signal group.</value>
        public SignalGroup SignalGroup
        {
            get { return _signalGroup; }
        }

        /// <summary>
        /// Gets the new name.
        /// </summary>
        /// <value>The new name.</value>
        public string NewName
        {
            get { return _newName; }
        }

        /// <summary>
        /// Gets the old name.
        /// </summary>
        /// <value>The old name.</value>
        public string OldName
        {
            get { return _oldName; }
        }
    }
}
