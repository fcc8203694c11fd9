/*
 * Merges workspace perspectives from a required local store and an optional global store and
 * returns them sorted by label. Global perspectives are marked locked each time they are loaded.
 * Perspectives with an empty label can take a localized name looked up by their ID. Writes and
 * deletions go to the local store only. Every property read queries the stores again and builds
 * new arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel.Resources;
using BraneRix.ParameterLibrary;

namespace BraneRix.ComponentModel
{
    public class WorkspacePerspectives
    {
        private readonly IData _localData;
        private readonly IData _globalData;
        private WorkspacePerspective _temp;

        public WorkspacePerspectives(IData localData, IData globalData)
        {
            _localData = localData;
            _globalData = globalData;
        }

        public WorkspacePerspective[] AllPerspectives
        {
            get
            {
                var list = new List<WorkspacePerspective>();

                list.AddRange(LocalPerspectives);

                // Local perspectives are added first, so a global one with the same ID is skipped
                // and the local copy wins. For example, local {A} and global {A, B} give {A from
                // local, B}.
                if (_globalData != null)
                {
                    foreach (WorkspacePerspective globalPerspective in GlobalPerspectives)
                    {
                        if (!list.Any(x => (x.ID.CompareTo(globalPerspective.ID) == 0)))
                            list.Add(globalPerspective);
                    }
                }

                if (_temp != null && !list.Contains(_temp))
                    list.Add(_temp);

                // OrderBy is stable, so equal labels keep the local-before-global order, and null
                // labels sort first.
                return list.OrderBy(x => x.Label).ToArray();
            }
        }

        public WorkspacePerspective[] LocalPerspectives
        {
            get
            {
                var list = new List<WorkspacePerspective>();

                list.AddRange(_localData.All<WorkspacePerspective>().ConvertTo<WorkspacePerspective>());
                if (_temp != null)
                    list.Add(_temp);
                // Empty local labels are filled in only in admin mode; otherwise they stay empty.
                if (Constants.Settings.AdminMode)
                {
                    foreach (WorkspacePerspective perspective in list)
                    {
                        if (string.IsNullOrEmpty(perspective.Label))
                        {
                            // The resource key is "Name" plus the ID without hyphens, e.g.
                            // 1b4e28ba-2fa1-11d2-883f-0016d3cca427 gives
                            // Name1b4e28ba2fa111d2883f0016d3cca427; if the key is missing, the
                            // label is left as it is.
                            string localizedString = WorkspacePerspectivenames.ResourceManager.GetString("Name" + perspective.ID.ToString().Replace("-", ""));
                            if (!string.IsNullOrEmpty(localizedString))
                            {
                                perspective.Label = localizedString;
                            }
                        }
                    }
                }
                return list.OrderBy(x => x.Label).ToArray();
            }
        }

        public WorkspacePerspective[] GlobalPerspectives
        {
            get
            {

                var list = new List<WorkspacePerspective>();

                if (_globalData != null)
                {
                    list.AddRange(_globalData.All<WorkspacePerspective>().ConvertTo<WorkspacePerspective>());
                    foreach (WorkspacePerspective perspective in list)
                    {
                        // Locking is applied at every load because IsLocked is not stored, so
                        // global perspectives always come back locked.
                        perspective.IsLocked = true;
                        if (string.IsNullOrEmpty(perspective.Label))
                        {
                            string localizedString = WorkspacePerspectivenames.ResourceManager.GetString("Name" + perspective.ID.ToString().Replace("-", ""));
                            if (!string.IsNullOrEmpty(localizedString))
                            {
                                perspective.Label = localizedString;
                            }
                        }
                    }
                }

                return list.OrderBy(x => x.Label).ToArray();
            }
        }

        /// <summary>
        /// The perspective is deleted before it is written, so one that is already stored gets
        /// removed and written again.
        /// </summary>
        public void Add(WorkspacePerspective perspective)
        {
            _localData.Delete(perspective);
            _localData.Write(perspective);
        }

        public void Delete(Guid id)
        {
            if (_temp != null && _temp.ID == id)
                _temp = null;
            // The lookup covers local and global perspectives, but the deletion goes to the local
            // store only.
            var toDelete = AllPerspectives.FirstOrDefault(x => (x.ID.CompareTo(id) == 0));

            if (toDelete != null)
                _localData.Delete(toDelete);
        }

        public WorkspacePerspective Get(Guid id)
        {
            if (_temp != null && _temp.ID == id)
                return _temp;
            _localData.Filtered<WorkspacePerspective>("Guid = '?'", id.ToString()).FirstOrDefault();
            // Searches the merged list, so a local perspective hides a global one that has the
            // same ID.
            return AllPerspectives.FirstOrDefault(x => (x.ID.CompareTo(id) == 0));
        }

        public WorkspacePerspective GetGlobal(Guid id)
        {
            if (_temp != null && _temp.ID == id)
                return _temp;
            // Searches the global store only, so the perspective returned is always marked locked.
            return GlobalPerspectives.FirstOrDefault(x => (x.ID.CompareTo(id) == 0));
        }
    }
}
