// Written from its callers: the editors the moving-average and AR-spectrum plugins and NaN-substitution plugin create.
// Worked out from their signals' public settings: the moving average's window size (seconds), and the AR
// spectrum's model order with the epoch duration of the general epoch editor.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
    /// <summary>One number for every derived signal shown: read from the first, written to all on Apply.</summary>
    [DesignTimeVisible(false)]
    public abstract class ValueEditor<TSignal> : UserControl, IDerivedSignalEditor where TSignal : class, ISignal
    {
        /// <summary>
        /// The minimum is set per editor in the constructor, while the one-decimal display and
        /// upper limit of 10000 are shared by all editors.
        /// </summary>
        private readonly NumericUpDown _value = new NumericUpDown { Dock = DockStyle.Top, DecimalPlaces = 1, Maximum = 10000 };
        /// <summary>
        /// Starts empty, so Initialize and Apply do nothing until DerivedSignals is set.
        /// </summary>
        private TSignal[] _signals = new TSignal[0];

        protected ValueEditor(string label, decimal minimum)
        {
            _value.Minimum = minimum;
            Controls.Add(_value);
            // Docked controls added later are docked first, so the label sits above the number
            // box.
            Controls.Add(new Label { Text = label, Dock = DockStyle.Top });
        }

        protected abstract decimal Read(TSignal signal);
        protected abstract void Write(TSignal signal, decimal value);

        /// <summary>
        /// Clamps instead of letting NumericUpDown throw on an out-of-range value: with minimum
        /// 0.1, setting 0.05 gives 0.1, and 20000 gives 10000.
        /// </summary>
        public decimal Value { get => _value.Value; set => _value.Value = Math.Max(_value.Minimum, Math.Min(_value.Maximum, value)); }
        /// <summary>
        /// A null array becomes empty, and signals of any other type are dropped.
        /// </summary>
        public virtual ISignal[] DerivedSignals { set { _signals = (value ?? new ISignal[0]).OfType<TSignal>().ToArray(); } }
        public ISignal[] InputSignals { set { } }
        public virtual TimeSpan EpochDuration { set { } }
        public virtual bool SynchronizeEpochs { set { } }
        public virtual bool IsFixedEpochDuration { set { } }
        /// <summary>
        /// Only the first signal is read, so when signals differ, the box shows the first one's
        /// setting.
        /// </summary>
        public virtual void Initialize() { if (_signals.Length > 0) Value = Read(_signals[0]); }
        /// <summary>
        /// Every signal gets the same value, overwriting any differences between them.
        /// </summary>
        public virtual void Apply() { foreach (var signal in _signals) Write(signal, Value); }
    }

    public class MovingAverageEditor : ValueEditor<MovingAverageSignal>
    {
        public MovingAverageEditor() : base("Window size (s)", 0.1m) { }
        protected override decimal Read(MovingAverageSignal signal) => (decimal)signal.WindowSize;
        protected override void Write(MovingAverageSignal signal, decimal value) => signal.WindowSize = (double)value;
    }

    public class ARSpectrumEditor : ValueEditor<ARSpectrumSignal>
    {
        private readonly GeneralEpochSignalEditor _epoch = new GeneralEpochSignalEditor { Dock = DockStyle.Fill };

        /// <summary>
        /// The number box and its label sit on top, with the general epoch editor taking the rest
        /// of the control.
        /// </summary>
        public ARSpectrumEditor() : base("AR order", 1) { Controls.Add(_epoch); _epoch.SendToBack(); }
        protected override decimal Read(ARSpectrumSignal signal) => signal.AROrder;
        /// <summary>
        /// The decimal-to-int cast truncates, so 3.7 becomes order 3.
        /// </summary>
        protected override void Write(ARSpectrumSignal signal, decimal value) => signal.AROrder = (int)value;
        /// <summary>
        /// The same signals go to the epoch editor, so one Apply sets both the AR order and the
        /// epoch settings on each signal.
        /// </summary>
        public override ISignal[] DerivedSignals { set { base.DerivedSignals = value; _epoch.DerivedSignals = value; } }
        public override TimeSpan EpochDuration { set => _epoch.EpochDuration = value; }
        public override bool SynchronizeEpochs { set => _epoch.SynchronizeEpochs = value; }
        public override bool IsFixedEpochDuration { set => _epoch.IsFixedEpochDuration = value; }
        public override void Initialize() { base.Initialize(); _epoch.Initialize(); }
        /// <summary>
        /// The base Apply writes the AR order before the epoch editor writes its settings.
        /// </summary>
        public override void Apply() { base.Apply(); _epoch.Apply(); }
    }
}

namespace BraneRix.DataEngine.DerivedSignals.UI
{
    /// <summary>NaN-substitution editor: how a missing sample is replaced, and the value for "replace by a value".</summary>
    public class NanSubstitutionEditor : Lorvitor.DerivedSignals.CustomDerivedSignals.UI.ValueEditor<NanSubstitutionSignal>
    {
        private readonly ComboBox _type = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        /// <summary>
        /// The minimum of -10000 allows negative replacement values, with the shared maximum of
        /// 10000.
        /// </summary>
        public NanSubstitutionEditor() : base("Value", -10000)
        {
            _type.Items.AddRange(Enum.GetValues(typeof(NanSubstitutionSignal.NanSubstitutionType)).Cast<object>().ToArray());
            // Selecting the first item keeps SelectedItem non-null, even if Read is never called.
            _type.SelectedIndex = 0;
            Controls.Add(_type);
        }
        /// <summary>
        /// Reading also moves the combo box to the signal's type, so Initialize loads both settings
        /// from the first signal.
        /// </summary>
        protected override decimal Read(NanSubstitutionSignal signal) { _type.SelectedItem = signal.SubstitutionType; return (decimal)signal.SubstitutionValue; }
        protected override void Write(NanSubstitutionSignal signal, decimal value)
        {
            // The type comes from the combo box rather than from value, and is the same for every
            // signal.
            signal.SubstitutionType = (NanSubstitutionSignal.NanSubstitutionType)_type.SelectedItem;
            signal.SubstitutionValue = (double)value;
        }
    }
}
