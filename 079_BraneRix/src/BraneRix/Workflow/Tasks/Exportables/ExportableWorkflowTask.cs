/*
 * Builds one exportable item from the values of workspace parameters that a subclass supplies, in
 * the medium chosen by ExportMedium. When the task starts, OnStarted asks GetParameters for the
 * parameters, resolves each one against the current workspace through
 * ApplicationParameterTranslator, and hands them to one of four builders. Two builders fill a
 * label-to-value collection; the other two fill a key walker created for the recording's ID. The
 * built item is kept in _exportable and published through ExportableItems. ExportName, Group and
 * ExportMedium are the persisted settings: they are saved and loaded as XML child elements and
 * copied by the copy constructor.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;

namespace BraneRix.Workflow.Tasks.Exportables
{
    /// <summary>
    /// Subclasses choose what to export by implementing GetParameters; the export item itself is
    /// built here when the task starts.
    /// </summary>
    public abstract class ExportableWorkflowTask : WorkflowTask
    {
        /// <summary>
        /// Set by OnStarted. It stays null until then, and also when GetParameters returns an empty
        /// array or ExportMedium matches none of the four cases.
        /// </summary>
        private IExportableItem _exportable;

        /// <summary>
        /// Passed unchanged, together with Instance.ExportPath, to each export item constructor.
        /// </summary>
        private string _exportName;
        /// <summary>
        /// Used only by the text and Excel builders, where a non-empty value is appended to each
        /// parameter label as " - " plus the group.
        /// </summary>
        private string _group;
        /// <summary>
        /// Defaults to TextFile, so a task loaded from XML without an ExportFormat element exports
        /// as text.
        /// </summary>
        private ExportType _exportMedium = ExportType.TextFile;

        /// <summary>
        /// Saved as the member name and read back with Enum.Parse, so renaming a member makes
        /// previously saved tasks throw on load.
        /// </summary>
        public enum ExportType
        {
            TextFile = 0,
            Excel = 1,
            Access = 2,
            SQLite = 3
        }

        /// <summary>
        /// Called once per start. Null entries in the returned array are skipped by every builder,
        /// and an empty array means nothing is built.
        /// </summary>
        protected abstract IWorkspaceParameter[] GetParameters();

        public ExportableWorkflowTask()
        {

        }

        /// <summary>
        /// Copies only the three persisted settings, not the built item, so the copy has nothing to
        /// export until it starts.
        /// </summary>
        public ExportableWorkflowTask(ExportableWorkflowTask other)
            : base(other)
        {
            ExportName = other.ExportName;
            Group = other.Group;
            ExportMedium = other.ExportMedium;
        }

        public string ExportName
        {
            get
            { 
                return _exportName;
            }
            set
            {
                _exportName = value;
            }

        }

        public string Group
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
            }
        }

        public ExportType ExportMedium
        {
            get
            {
                return _exportMedium;
            }
            set
            {
                _exportMedium = value;
            }
        }

        /// <summary>
        /// Returns true on every path, including when there are no parameters.
        /// </summary>
        protected override bool OnStarted()
        {
            IWorkspaceParameter[] parameters = GetParameters();
            // With no parameters, _exportable keeps whatever an earlier start left in it, which is
            // null if no start ever built one.
            if (parameters.Length == 0)
                return true;

            // A value outside the four ExportType members matches no case and leaves _exportable
            // unchanged.
            switch (ExportMedium)
            {
                case ExportType.TextFile:
                    _exportable = CreateTextFile(parameters);
                    break;
                case ExportType.Excel:
                    _exportable = CreateXlsFile(parameters);
                    break;
                case ExportType.Access:
                    _exportable = CreateMDBFile(parameters);
                    break;
                case ExportType.SQLite:
                    _exportable = CreateSQLiteFile(parameters);
                    break;

            }
            return true;
        }

        protected override void OnCompleted()
        {
        }

        protected override void OnReset()
        {
        }

        protected override void OnStopped()
        {

        }

        protected override void OnContinue()
        {

        }

        /// <summary>
        /// Holds at most one item: an empty array before an item is built, otherwise a one-element
        /// array.
        /// </summary>
        public override IExportableItem[] ExportableItems
        {
            get
            {
                if (_exportable == null)
                    return new IExportableItem[0] { };
                else
                    return new IExportableItem[1] { _exportable };
            }
        }

        /// <summary>
        /// Elements are found by name, so their order does not matter. A missing element leaves the
        /// current value, or the TextFile default, in place.
        /// </summary>
        public override void Load(System.Xml.XmlNode node)
        {
            
            base.Load(node);

            if (node["Group"] != null)
            {
                Group = node["Group"].InnerText;
            }

            if (node["ExportName"] != null)
            {
                ExportName = node["ExportName"].InnerText;
            }

            if (node["ExportFormat"] != null)
            {
                // Enum.Parse throws ArgumentException when the text is not an ExportType name or
                // number.
                ExportMedium = (ExportType)Enum.Parse(typeof(ExportType), node["ExportFormat"].InnerText);
            }
        }

        public override void Save(System.Xml.XmlWriter writer)
        {
            base.Save(writer);

            writer.WriteElementString("ExportFormat", this.ExportMedium.ToString());
            writer.WriteElementString("ExportName", ExportName);
            writer.WriteElementString("Group", Group);
        }

        /// <summary>
        /// Builds a label-to-text collection. For example, a parameter labelled "Heart Rate" with
        /// Group "Night" and value 72 is added as "Heart Rate - Night" -&gt; "72"; with an empty
        /// Group the key is just "Heart Rate".
        /// </summary>
        private IExportableItem CreateTextFile(IWorkspaceParameter[] parameters)
        {
            string groupField;
            ExportValueCollection siei = new ExportValueCollection();
            object value;
            foreach (IWorkspaceParameter parameter in parameters)
            {
                if (parameter != null)
                {
                    value = ApplicationParameterTranslator.GetValue(parameter, Instance.Workspace);
                    groupField = Group;
                    if (!string.IsNullOrEmpty(groupField))
                    {
                        groupField = " - " + groupField;
                    }

                    string key = parameter.Label + groupField;

                    // A NamedValue sequence becomes one entry per NamedValue, keyed by that
                    // value's own label, so neither the parameter label nor the group suffix is
                    // used.
                    if (value is IEnumerable<NamedValue>)
                    {
                        IEnumerable<NamedValue> namedValues = value as IEnumerable<NamedValue>;
                        foreach (NamedValue nv in namedValues)
                            siei.Add(nv.Label, nv.Value.ToString());
                    }
                    else
                    {
                        siei.Add(key, value.ToString());
                    }
                }
            }
                
            return new TextExportItem(Instance.ExportPath, ExportName, siei);
        }

        /// <summary>
        /// Uses the same keys as CreateTextFile, but stores the values as objects in a
        /// ConfigKeyWalker for the recording's ID instead of converting them to strings.
        /// </summary>
        private IExportableItem CreateXlsFile(IWorkspaceParameter[] parameters)
        {
            string groupField;
            ConfigKeyWalker values = new ConfigKeyWalker(Instance.Workspace.Recording.Info.RecID);
            object value;

            foreach (IWorkspaceParameter parameter in parameters)
            {
                if (parameter != null)
                {
                    value = ApplicationParameterTranslator.GetValue(parameter, Instance.Workspace);
                    groupField = Group;
                    if (!string.IsNullOrEmpty(groupField))
                    {
                        groupField = " - " + groupField;
                    }

                    string key = parameter.Label + groupField;

                    if (value is IEnumerable<NamedValue>)
                    {
                        IEnumerable<NamedValue> namedValues = value as IEnumerable<NamedValue>;
                        foreach (NamedValue nv in namedValues)
                            values.Set(nv.Label, nv.Value);
                    }
                    else
                    {
                        values.Set(key, value);
                    }
                }
            }

            return new ExcelExportItem(Instance.ExportPath, ExportName, values);
        }

        /// <summary>
        /// Single values are keyed by parameter.GetName() and Group is ignored. NamedValue
        /// sequences still use each NamedValue's label.
        /// </summary>
        private IExportableItem CreateMDBFile(IWorkspaceParameter[] parameters)
        {
            CacheKeyWalker values = new CacheKeyWalker(Instance.Workspace.Recording.Info.RecID);
            object value;

            foreach (IWorkspaceParameter parameter in parameters)
            {
                if (parameter != null)
                {
                    value = ApplicationParameterTranslator.GetValue(parameter, Instance.Workspace);

                    if (value is IEnumerable<NamedValue>)
                    {
                        IEnumerable<NamedValue> namedValues = value as IEnumerable<NamedValue>;
                        foreach (NamedValue nv in namedValues)
                            values.Set(nv.Label, nv.Value);
                    }
                    else
                    {
                        values.Set(parameter.GetName(), value);
                    }
                }

            }

            return new AccessExportItem(Instance.ExportPath, ExportName, values);
        }

        /// <summary>
        /// Keys values the same way as CreateMDBFile, but fills an IndexKeyWalker through SetValue
        /// and wraps it in a SqliteExportItem.
        /// </summary>
        private IExportableItem CreateSQLiteFile(IWorkspaceParameter[] parameters)
        {
            IndexKeyWalker values = new IndexKeyWalker(Instance.Workspace.Recording.Info.RecID);
            object value;

            foreach (IWorkspaceParameter parameter in parameters)
            {
                if (parameter != null)
                {
                    value = ApplicationParameterTranslator.GetValue(parameter, Instance.Workspace);

                    if (value is IEnumerable<NamedValue>)
                    {
                        IEnumerable<NamedValue> namedValues = value as IEnumerable<NamedValue>;
                        foreach (NamedValue nv in namedValues)
                            values.SetValue(nv.Label, nv.Value);
                    }
                    else
                    {
                        values.SetValue(parameter.GetName(), value);
                    }
                }

            }

            return new SqliteExportItem(Instance.ExportPath, ExportName, values);
        }
    }
}
