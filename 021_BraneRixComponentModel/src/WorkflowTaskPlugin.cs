/*
 * Base class for workflow task plugins. Subclasses supply ID, Name, Version and factories for the
 * task, its wizard and its editor control. The base class fixes the supplier details and the
 * WorkflowTask plugin type, and stores a settable Status. Licensing is decided by calling
 * CreateTask and catching LicenseException, so the task factory also serves as the licence check.
 * WorkflowTask.Save writes PluginID with every "BraneRix." removed, and WorkflowTaskPlugins.Find
 * compares ids to ID ignoring case, which is why ID is kept without that prefix.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.ComponentModel
{
    public abstract class WorkflowTaskPlugin : IWorkflowTaskPlugin
    {
        /// <summary>
        /// Only stores the value; nothing in this class reads or changes it apart from the Status
        /// property.
        /// </summary>
        private Lorvitor.ComponentModel.PluginStatus _status;

        /// <summary>
        /// Must be set to the name of the file, NOT containing the "BraneRix." prefix.
        /// </summary>
        public abstract string ID { get; }

        /// <summary>
        /// Empty unless a subclass overrides it.
        /// </summary>
        public virtual string Description { get { return string.Empty; } }
        public abstract string Name { get; }

        /// <summary>
        /// Supplier details are not virtual, so every subclass reports the same values.
        /// </summary>
        public string Supplier
        {
            get
            {
                return "TelmeTec";
            }
        }

        public string SupplierURL
        {
            get
            {
                return "http://www.telmetec.example";
            }
        }

        public Lorvitor.ComponentModel.LicensingStatus Licensing
        {
            get
            {
                try
                {
                    // Builds a task only to see whether it throws, and then discards it. Any
                    // exception other than LicenseException reaches whoever reads Licensing, and
                    // any cost of creating a task is paid on every read.
                    CreateTask();
                    return Lorvitor.ComponentModel.LicensingStatus.HasValidLicense;
                }
                catch (LicenseException)
                {
                    return Lorvitor.ComponentModel.LicensingStatus.LicenseIsInvalid;
                }
            }
        }

        public abstract Version Version { get; }

        public Lorvitor.ComponentModel.PluginType Type
        {
            get
            {
                // Fixed, so the host treats every subclass as a workflow task plugin.
                return Lorvitor.ComponentModel.PluginType.WorkflowTask;
            }
        }

        public Lorvitor.ComponentModel.PluginStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Empty unless a subclass overrides it.
        /// </summary>
        public virtual string Category
        {
            get
            {
                return string.Empty;
            }
        }

        public abstract WorkflowTask CreateTask();
        public abstract Control CreateWizard();
        public abstract Control CreateEditor();
    }
}
