/*
 * Holds an editable copy of one signal group: its ID, label, ordered type names and deletion flag,
 * plus the group it was copied from, if any. Changes stay in the copy until CreateGroup adds a new
 * workspace group from it or ApplyChanges overwrites the original's name, label and types.
 */
#region Using Directives

using System.Collections.Generic;

using BraneRix.ComponentModel;

#endregion

namespace BraneRix.UI.Forms.Settings
{
    public class SignalGroupInfo
    {
        private ISignalGroup _originalGroup;

        private bool _deleted;    // should the item be removed?
        private string _id;       // the id for the group
        private string _name;     // the name of the group

        /// <summary>
        /// Full type names in group order; the editor reorders this list in place through Types.
        /// </summary>
        private List<string> _types = new List<string>();

        #region Constructors

        /// <summary>This is the default constructor for <see cref="SignalGroupInfo" />.</summary>
        public SignalGroupInfo(ISignalGroup group)
        {
            // A null group gives an empty copy with no ID, name or types, which OnApply treats as
            // a new group.
            _originalGroup = group;

            if (_originalGroup != null)
            {
                // The group's Name serves as the ID and its Label as the display name;
                // ApplyChanges writes them back the same way.
                _id = group.Name;
                _name = group.Label;
                
                foreach (var type in group)
                {
                    _types.Add(type.FullType);
                }
            }
        }

        #endregion

        #region Properties

        public ISignalGroup Original
        {
            get { return _originalGroup; }
        }


        public bool Deleted
        {
            get { return _deleted; }
            set { _deleted = value; }
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public List<string> Types
        {
            get { return _types; }
        }

        #endregion
        #region Methods

        internal void CreateGroup(IWorkspace _workspace)
        {
            var group = _workspace.Application.SignalTypes.Groups.Add(_id, _name);
            AddTypesToGroup(group, _workspace);
        }

        /// <summary>
        /// Resolves each stored type name to a workspace signal type and creates the type when
        /// FindType returns null, so every listed name is added to the group.
        /// </summary>
        private void AddTypesToGroup(ISignalGroup group, IWorkspace _workspace)
        {
            foreach (var type in _types)
            {
                var signalType = _workspace.Application.SignalTypes.FindType(type);
                if (signalType == null)
                {
                    signalType = _workspace.Application.SignalTypes.CreateType(type);
                }

                group.AddType(signalType);
            }
        }

        /// <summary>
        /// Works only on a copy with an original. The types are cleared before being re-added, so
        /// the group ends up with exactly the copy's types in its order.
        /// </summary>
        internal void ApplyChanges(IWorkspace _workspace)
        {
            _originalGroup.Name = _id;
            _originalGroup.Label = _name;

            _originalGroup.ClearTypes();
            AddTypesToGroup(_originalGroup, _workspace);
        }

        #endregion
    }
}
