/*
 * Hosts a tuning screen for the sleep scoring detector: a property page edits a
 * SleepDetectorSettings object, four combo boxes map recording signals to the detector's named
 * input sources, and a signal sheet under a hypnogram shows the chosen signals. On Load the
 * editor, sheet and hypnogram are built before the combos get their default selections, because
 * each selection raises SelectedIndexChanged, which rebuilds the sheet. Run Analysis applies the
 * page's edits and starts a RodentSleepScoringDetector2 on the active period. Workspace analysis
 * events are marshalled to the UI thread to lock the inputs and show progress. Save as and Load
 * move the settings into and out of application analysis protocols.
 */
namespace BraneRix.RodentDetectors
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Resources;
	using System.Diagnostics.CodeAnalysis;

	using Lorvitor.ComponentModel;
	using Lorvitor.ApplicationModel;
	using BraneRix.UI.Forms;
	using BraneRix.UI.Forms.Controls;

	public class RodentScoring2TuningControl : UserControl
	{
		/// <summary>
		/// Supplies the recording's signals, active period, epoch size, analysis service and
		/// application registries; the constructor subscribes to its events and Dispose removes the
		/// subscriptions.
		/// </summary>
		private readonly IWorkspace workspace;
		/// <summary>
		/// Created in CreateDetector and null if the signal sheet plugin is not found;
		/// AssignWorkspaceChannelsToCombos rebuilds its contents on every channel change.
		/// </summary>
		private ISignalSheet sheet = null;
		private RodentScoring2PropertyPage detectorPage = null;
		/// <summary>
		/// UI of the signal sheet, placed in row 1 of tableLayoutPanel1 and disposed in Dispose.
		/// </summary>
		private Control control = null;
		private delegate void AnalysisEventDelegate(object obj, AnalysisEventArgs e);
		private delegate void ProgressTextDelegate(int p);
		/// <summary>
		/// The settings object shared by the property page, the input-source mapping and each run;
		/// LoadProtocolDialog_Click replaces it with a new instance and rebinds the page.
		/// </summary>
		private SleepDetectorSettings settings = new SleepDetectorSettings();
		/// <summary>
		/// Handed to every detector started by RetuneClick, so successive runs share one log until
		/// a channel change or an active-period change makes ResetEpochLog swap in an empty one.
		/// </summary>
		private EpochLog epochLog = new EpochLog();

		#region Designer members
		private IContainer components = null;
		private GroupBox groupBoxChannel = null;
		private TableLayoutPanel tableLayoutPanelChannels = null;
		private Label labelChannel1 = null;
		private ComboBox comboBoxChannel1 = null;
		private Label labelChannel2 = null;
		private ComboBox comboBoxChannel2 = null;
		private Label labelChannel3 = null;
		private ComboBox comboBoxChannel3 = null;
		private Label labelChannel4 = null;
		private ComboBox comboBoxChannel4 = null;
		private Panel panelEditor = null;
		private TableLayoutPanel tableLayoutPanel1 = null;
		private HypnogramControl hypnogramControl = null;
		private FlowLayoutPanel flowLayoutPanel1 = null;
		private Button buttonSaveAs = null;
		private Button buttonRetune = null;
		private LoadingCircle loadingCircleAnalysis = null;
		private Panel panelLoadingAnalysis = null;
		private Label labelAnalysisTime = null;
		private Button buttonLoadProtocol = null;
		private Label labelNowEditing = null;
		#endregion

		public RodentScoring2TuningControl( IWorkspace workspace )
		{
			this.InitializeComponent();
			this.workspace = workspace;
			// Analysis events can arrive off the UI thread, so each handler re-enters itself
			// through Invoke before touching controls.
			this.workspace.Periods.ActivePeriodChanged += new EventHandler( this.ActivePeriodChanged );
			this.workspace.Analysis.AnalysisStarted += new EventHandler<AnalysisEventArgs>( this.AnalysisStarted );
			this.workspace.Analysis.AnalysisEnded += new EventHandler<AnalysisEventArgs>( this.AnalysisEnded );
			this.workspace.Analysis.ProgressUpdate += new EventHandler<AnalysisEventArgs>( this.AnalysisProgressChanged );
		}

		private void AnalysisProgressChanged( object sender, AnalysisEventArgs e )
		{
			if( this.InvokeRequired )
			{
				var d = new AnalysisEventDelegate( this.AnalysisProgressChanged );
				this.Invoke( d, new object[] { sender, e } );
				return;
			}

			// Progress is scaled to a whole percent and truncated by the int cast: 0.456 becomes
			// 45.
			this.ProgressUpdate( (int)( e.Analysis.Progress * 100 ) );
		}

		private void AnalysisEnded( object sender, AnalysisEventArgs e )
		{
			if( this.InvokeRequired )
			{
				var d = new AnalysisEventDelegate( this.AnalysisEnded );
				this.Invoke( d, new object[] { sender, e } );
				return;
			}

			// Undoes each step of AnalysisStarted: the editor, channel choices and run button come
			// back and the spinner stops and hides.
			this.panelEditor.Enabled = true;
			this.groupBoxChannel.Enabled = true;
			this.buttonRetune.Enabled = true;
			this.loadingCircleAnalysis.Active = false;
			this.panelLoadingAnalysis.Visible = false;
		}

		[SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0" )]
		private void ProgressUpdate( int p )
		{
			this.labelAnalysisTime.Text = string.Format( Strings.MS5_DETECTOR_ANALYZING, p );
		}

		private void AnalysisStarted( object sender, AnalysisEventArgs e )
		{
			if( this.InvokeRequired )
			{
				var d = new AnalysisEventDelegate( this.AnalysisStarted );
				this.Invoke( d, new object[] { sender, e } );
				return;
			}

			// Locks the editor, channel choices and run button for the length of the run and shows
			// the spinner with 0 percent.
			this.panelEditor.Enabled = false;
			this.groupBoxChannel.Enabled = false;
			this.buttonRetune.Enabled = false;
			this.loadingCircleAnalysis.Active = true;
			this.panelLoadingAnalysis.Visible = true;
			this.ProgressUpdate( 0 );
		}

		private void ActivePeriodChanged( object sender, EventArgs e )
		{
			this.ResetEpochLog();
		}

		private void RodentSleepScoringDetectorTuningControl_Load( object sender, EventArgs e )
		{
			// Order matters: CreateHypnogram hands over the sheet made by CreateDetector, and
			// InitializeSignalCombos selects entries, which fires AssignWorkspaceChannelsToCombos
			// and needs both the sheet and the settings.
			this.CreateEditor();
			this.CreateDetector();
			this.CreateHypnogram();
			this.InitializeSignalCombos();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );

			// Unsubscribing keeps the workspace from holding on to and calling into this control
			// once it is disposed.
			if( disposing )
			{
				this.workspace.Periods.ActivePeriodChanged -= this.ActivePeriodChanged;
				this.workspace.Analysis.AnalysisStarted -= this.AnalysisStarted;
				this.workspace.Analysis.AnalysisEnded -= this.AnalysisEnded;
				this.workspace.Analysis.ProgressUpdate -= this.AnalysisProgressChanged;

				if( null != control )
					control.Dispose();
			}
		}

		/// <summary>
		/// Puts the unassigned placeholder at index 0 of each combo, followed by every recording
		/// signal, then preselects for each input source the signal InputSelection resolves.
		/// </summary>
		private void InitializeSignalCombos()
		{
			if( null == this.settings )
				return;

			this.comboBoxChannel1.Items.Add( Strings.DETECTOR_MS5_EDIT_UNASSIGNED );
			this.comboBoxChannel2.Items.Add( Strings.DETECTOR_MS5_EDIT_UNASSIGNED );
			this.comboBoxChannel3.Items.Add( Strings.DETECTOR_MS5_EDIT_UNASSIGNED );
			this.comboBoxChannel4.Items.Add( Strings.DETECTOR_MS5_EDIT_UNASSIGNED );

			foreach( var s in this.workspace.Recording.Signals )
			{
				this.comboBoxChannel1.Items.Add( s );
				this.comboBoxChannel2.Items.Add( s );
				this.comboBoxChannel3.Items.Add( s );
				this.comboBoxChannel4.Items.Add( s );
			}

			// Combo 1 pairs with the EOGHIQ source, 2 with EOGLOW, 3 with EEGPARIETAL and 4 with
			// EMG; a name absent from the settings gives null and so no preselection.
			var emg = this.FindSource( Strings.MS5_CHANNEL_EMG );
			var eoghiq = this.FindSource( Strings.MS5_CHANNEL_EOGHIQ );
			var eoglow = this.FindSource( Strings.MS5_CHANNEL_EOGLOW );
			var eegParietal = this.FindSource( Strings.MS5_CHANNEL_EEGPARIETAL );

			this.comboBoxChannel1.SelectedItem = this.InputSelection( eoghiq );
			this.comboBoxChannel2.SelectedItem = this.InputSelection( eoglow );
			this.comboBoxChannel3.SelectedItem = this.InputSelection( eegParietal );
			this.comboBoxChannel4.SelectedItem = this.InputSelection( emg );

			// Null means no signal resolved; index 0 selects the placeholder, which also raises
			// SelectedIndexChanged.
			if( comboBoxChannel1.SelectedItem == null )
				comboBoxChannel1.SelectedIndex = 0;
			if( comboBoxChannel2.SelectedItem == null )
				comboBoxChannel2.SelectedIndex = 0;
			if( comboBoxChannel3.SelectedItem == null )
				comboBoxChannel3.SelectedIndex = 0;
			if( comboBoxChannel4.SelectedItem == null )
				comboBoxChannel4.SelectedIndex = 0;
		}

		/// <summary>
		/// Resolves a source first by its signal type, then, if that finds nothing, by its
		/// signal-type group; with an empty Type and a known Group only the group lookup runs, and
		/// with neither the result is null.
		/// </summary>
		private object InputSelection( InputSourceDescription source )
		{
			if( null == source )
				return null;

			ISignal signal = null;
			if( !string.IsNullOrEmpty( source.Type ) )
			{
				signal = this.workspace.Recording.Signals[ source.Type ];
			}

			if( null == signal && !string.IsNullOrEmpty( source.Group ) )
			{
				var group = this.workspace.Application.SignalTypes.Groups.Find( source.Group );
				if( null != group )
				{
					signal = this.workspace.Recording.Signals[ group ];
				}
			}

			return signal;
		}

		/// <summary>
		/// Returns the first source whose name matches ignoring case under the current culture, or
		/// null when none does.
		/// </summary>
		private InputSourceDescription FindSource( string name )
		{
			foreach( var source in this.settings.InputSources )
			{
				if( string.Compare( source.Name, name, StringComparison.CurrentCultureIgnoreCase ) == 0 )
				{
					return source;
				}
			}
			return null;
		}

		private void CreateHypnogram()
		{
			// Binds the hypnogram to the sheet made in CreateDetector.
			this.hypnogramControl.Initialize( this.sheet, false );
		}

		private void CreateDetector()
		{
			// The signal view under the hypnogram is the program's signal sheet: the sheet plugin under the scoring
			// plugin's ID is the tuning sheet's own, which would host itself again.
			var plugin = this.workspace.Application.SheetPlugins.FindSheet( "BraneRix.SignalSheet" );
			if( null != plugin && plugin is ISheetPlugin )
			{
				this.sheet = ( (ISheetPlugin)plugin ).CreateSheet( workspace ) as ISignalSheet;

				var template = this.workspace.Application.Templates.FindTemplate( Lorvitor.ComponentModel.Constants.Sheets.BlankTemplateID );
				if( null != template )
				{
					template.Apply( this.sheet );
				}

				if( null != this.sheet )
				{
					// The UI fills row 1 of tableLayoutPanel1, under the hypnogram in row 0, with
					// signals auto-arranged and a 30-second window.
					this.sheet.IsVisible = true;
					this.control = this.sheet.CreateUI();
					this.control.Dock = DockStyle.Fill;
					this.tableLayoutPanel1.Controls.Add( this.control, 0, 1 );

					this.sheet.AutoArrangeSignals = true;
					this.sheet.TimeAxis.WindowSpan = TimeSpan.FromSeconds( 30 );
				}
			}
		}

		private void CreateEditor()
		{
			// Bound to this.settings; RetuneClick and SaveAsButton_Click call ApplyEditor first so
			// the page's pending edits reach the settings before use.
			detectorPage = new RodentScoring2PropertyPage();
			detectorPage.Dock = DockStyle.Fill;
			detectorPage.DataSource = this.settings;
			this.panelEditor.Controls.Add( detectorPage );
		}

		/// <summary>
		/// Shared by all four combos: clears the sheet, then for each combo with a selection
		/// updates the matching source and adds its signal, in the order EMG, EEG parietal, EOG
		/// low, EOG high; the epoch log is reset because the inputs changed, and the view is
		/// rescaled to fit.
		/// </summary>
		private void AssignWorkspaceChannelsToCombos( object sender, EventArgs e )
		{
			this.sheet.RemoveAll();

			if( null != this.comboBoxChannel4.SelectedItem )
			{
				this.AssignSelection( this.comboBoxChannel4.SelectedItem, Strings.MS5_CHANNEL_EMG );
			}
			if( null != this.comboBoxChannel3.SelectedItem )
			{
				this.AssignSelection( this.comboBoxChannel3.SelectedItem, Strings.MS5_CHANNEL_EEGPARIETAL );
			}
			if( null != this.comboBoxChannel2.SelectedItem )
			{
				this.AssignSelection( this.comboBoxChannel2.SelectedItem, Strings.MS5_CHANNEL_EOGLOW );
			}
			if( null != this.comboBoxChannel1.SelectedItem )
			{
				this.AssignSelection( this.comboBoxChannel1.SelectedItem, Strings.MS5_CHANNEL_EOGHIQ );
			}
			this.ResetEpochLog();

			this.sheet.SignalCanvas.FitAllSignals();
		}

		private void ResetEpochLog()
		{
			this.epochLog = new EpochLog();
		}

		/// <summary>
		/// Clears the source's manual-selection flag and binds it to the chosen signal; the
		/// placeholder string is not an ISignal, so choosing it clears the source's signal and
		/// turns its input off. A name not in the settings leaves them untouched but still reaches
		/// the sheet.
		/// </summary>
		private void AssignSelection( object selection, string name )
		{
			var source = this.FindSource( name );
			if( null != source )
			{
				source.ManualInputSelection = false;

				if( selection is ISignal )
				{
					source.UseInput = true;
					source.Signal = selection as ISignal;
				}
				else
				{
					source.Signal = null;
					source.UseInput = false;
				}
			}

			this.sheet.Add( selection as ISignal );
		}

		private void SaveAsButton_Click( object sender, EventArgs e )
		{
			// Applies pending page edits first, so the saved protocol holds what the page shows.
			this.ApplyEditor();
			var dlg = new RodentScoring2SaveAsDialog();

			try
			{
				// Only OK creates and saves a protocol; on cancel the protocol manager is not
				// touched.
				if( dlg.ShowDialog( this ) == DialogResult.OK )
				{
					var protocol = this.workspace.Application.AnalysisProtocolManager.Create( dlg.ProtocolName );
					// the newer base's protocol entry takes the settings themselves (ApplySettings); its protocols
					// are the application's, bound to no recording or subject (the dialog's SaveLocal/SavePerID)
					var entry = new AnalysisProtocolEntry( RodentScoring2DetectorPlugin.PLUGINID, new RodentScoring2DetectorPlugin().Version );
					entry.ApplySettings( this.settings );
					protocol.AddDetector( entry );

					this.workspace.Application.AnalysisProtocolManager.Protocols.Save( protocol );
				}
			}
			finally
			{
				// The dialog is disposed whether it returns OK, is cancelled or throws.
				dlg.Dispose();
			}
		}

		/// <summary>
		/// Retunes detector with new settings.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Not used.</param>
		private void RetuneClick( object sender, EventArgs e )
		{
			this.ApplyEditor();

			var detector = new RodentSleepScoringDetector2( this.epochLog );
			var settingsContainer = detector as ISettingsContainer;
			if( null != settingsContainer )
			{
				settingsContainer.Settings = this.settings;
			}
			// The detector gets the shared epoch log and, through ISettingsContainer, the same
			// settings object; it runs over the active period with the workspace epoch size.
			this.workspace.Analysis.Start( new IDetector[] { detector }, this.workspace.EpochSize, this.workspace.Periods.Active, false );
		}

		private void ApplyEditor()
		{
			( (ITaskControl)this.detectorPage ).Apply();
		}

		/// <summary>
		/// Loads the detector settings of a saved analysis protocol into the editor.
		/// </summary>
		/// <param name="sender">What object event originates from.</param>
		/// <param name="e">Not used.</param>
		private void LoadProtocolDialog_Click( object sender, EventArgs e )
		{
			var dlg = new RodentScoring2LoadProtocolDialog( this.workspace );

			try
			{
				// Nothing changes unless the dialog returns OK, a protocol is selected, it holds
				// an entry for this detector's plugin ID and that plugin is registered.
				if( dlg.ShowDialog( this ) == DialogResult.OK )
				{
					var protocol = dlg.SelectedProtocol;
					if( null != protocol )
					{
						var entry = protocol.FindEntry( RodentScoring2DetectorPlugin.PLUGINID );
						var plugin = this.workspace.Application.AnalysisProtocolManager.FindDetector( RodentScoring2DetectorPlugin.PLUGINID );
						if( null != entry && null != plugin )
						{
							// The plugin rebuilds settings from the stored description; the new
							// object replaces this.settings, so the page, later runs and saves all
							// use it, and the label names the protocol.
							this.settings = plugin.CreateSettings( entry.SettingsDescription ) as SleepDetectorSettings;
							( (ITaskControl)this.detectorPage ).DataSource = this.settings;
							this.labelNowEditing.Text = Strings.MS5_DETECTOR_EDITING + protocol.Name;
						}
					}
				}

			}
			finally
			{
				dlg.Dispose();
			}
		}
		/// <summary>
		/// Designer layout: hypnogram over signal sheet at the top, editor panel bottom left,
		/// inputs group, spinner panel and buttons bottom right; every combo's SelectedIndexChanged
		/// goes to AssignWorkspaceChannelsToCombos and Load to
		/// RodentSleepScoringDetectorTuningControl_Load.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( RodentScoring2TuningControl ) );
			this.groupBoxChannel = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanelChannels = new System.Windows.Forms.TableLayoutPanel();
			this.labelChannel1 = new System.Windows.Forms.Label();
			this.comboBoxChannel1 = new System.Windows.Forms.ComboBox();
			this.labelChannel2 = new System.Windows.Forms.Label();
			this.comboBoxChannel2 = new System.Windows.Forms.ComboBox();
			this.labelChannel3 = new System.Windows.Forms.Label();
			this.comboBoxChannel3 = new System.Windows.Forms.ComboBox();
			this.labelChannel4 = new System.Windows.Forms.Label();
			this.comboBoxChannel4 = new System.Windows.Forms.ComboBox();
			this.panelEditor = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.hypnogramControl = new BraneRix.UI.Forms.Controls.HypnogramControl();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonSaveAs = new System.Windows.Forms.Button();
			this.buttonLoadProtocol = new System.Windows.Forms.Button();
			this.buttonRetune = new System.Windows.Forms.Button();
			this.loadingCircleAnalysis = new BraneRix.UI.Forms.LoadingCircle();
			this.panelLoadingAnalysis = new System.Windows.Forms.Panel();
			this.labelAnalysisTime = new System.Windows.Forms.Label();
			this.labelNowEditing = new System.Windows.Forms.Label();
			this.groupBoxChannel.SuspendLayout();
			this.tableLayoutPanelChannels.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.panelLoadingAnalysis.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxChannel
			// 
			this.groupBoxChannel.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.groupBoxChannel.Controls.Add( this.tableLayoutPanelChannels );
			this.groupBoxChannel.Location = new System.Drawing.Point( 805, 378 );
			this.groupBoxChannel.MaximumSize = new System.Drawing.Size( 500, 150 );
			this.groupBoxChannel.Name = "groupBoxChannel";
			this.groupBoxChannel.Size = new System.Drawing.Size( 406, 136 );
			this.groupBoxChannel.TabIndex = 2;
			this.groupBoxChannel.TabStop = false;
			this.groupBoxChannel.Text = "Choose inputs";
			// 
			// tableLayoutPanelChannels
			// 
			this.tableLayoutPanelChannels.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tableLayoutPanelChannels.ColumnCount = 2;
			this.tableLayoutPanelChannels.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this.tableLayoutPanelChannels.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.tableLayoutPanelChannels.Controls.Add( this.labelChannel1, 0, 0 );
			this.tableLayoutPanelChannels.Controls.Add( this.comboBoxChannel1, 1, 0 );
			this.tableLayoutPanelChannels.Controls.Add( this.labelChannel2, 0, 1 );
			this.tableLayoutPanelChannels.Controls.Add( this.comboBoxChannel2, 1, 1 );
			this.tableLayoutPanelChannels.Controls.Add( this.labelChannel3, 0, 2 );
			this.tableLayoutPanelChannels.Controls.Add( this.comboBoxChannel3, 1, 2 );
			this.tableLayoutPanelChannels.Controls.Add( this.labelChannel4, 0, 3 );
			this.tableLayoutPanelChannels.Controls.Add( this.comboBoxChannel4, 1, 3 );
			this.tableLayoutPanelChannels.Location = new System.Drawing.Point( 6, 19 );
			this.tableLayoutPanelChannels.Name = "tableLayoutPanelChannels";
			this.tableLayoutPanelChannels.RowCount = 5;
			this.tableLayoutPanelChannels.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tableLayoutPanelChannels.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tableLayoutPanelChannels.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tableLayoutPanelChannels.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tableLayoutPanelChannels.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tableLayoutPanelChannels.Size = new System.Drawing.Size( 394, 111 );
			this.tableLayoutPanelChannels.TabIndex = 0;
			// 
			// labelChannel1
			// 
			this.labelChannel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.labelChannel1.AutoSize = true;
			this.labelChannel1.Location = new System.Drawing.Point( 3, 7 );
			this.labelChannel1.Name = "labelChannel1";
			this.labelChannel1.Size = new System.Drawing.Size( 102, 13 );
			this.labelChannel1.TabIndex = 0;
			this.labelChannel1.Text = "EOG - Striatum:";
			// 
			// comboBoxChannel1
			// 
			this.comboBoxChannel1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.comboBoxChannel1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChannel1.FormattingEnabled = true;
			this.comboBoxChannel1.Location = new System.Drawing.Point( 111, 3 );
			this.comboBoxChannel1.Name = "comboBoxChannel1";
			this.comboBoxChannel1.Size = new System.Drawing.Size( 280, 21 );
			this.comboBoxChannel1.TabIndex = 1;
			this.comboBoxChannel1.SelectedIndexChanged += new System.EventHandler( this.AssignWorkspaceChannelsToCombos );
			// 
			// labelChannel2
			// 
			this.labelChannel2.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.labelChannel2.AutoSize = true;
			this.labelChannel2.Location = new System.Drawing.Point( 42, 34 );
			this.labelChannel2.Name = "labelChannel2";
			this.labelChannel2.Size = new System.Drawing.Size( 63, 13 );
			this.labelChannel2.TabIndex = 0;
			this.labelChannel2.Text = "EOG - Thal:";
			// 
			// comboBoxChannel2
			// 
			this.comboBoxChannel2.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.comboBoxChannel2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChannel2.FormattingEnabled = true;
			this.comboBoxChannel2.Location = new System.Drawing.Point( 111, 30 );
			this.comboBoxChannel2.Name = "comboBoxChannel2";
			this.comboBoxChannel2.Size = new System.Drawing.Size( 280, 21 );
			this.comboBoxChannel2.TabIndex = 1;
			this.comboBoxChannel2.SelectedIndexChanged += new System.EventHandler( this.AssignWorkspaceChannelsToCombos );
			// 
			// labelChannel3
			// 
			this.labelChannel3.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.labelChannel3.AutoSize = true;
			this.labelChannel3.Location = new System.Drawing.Point( 71, 61 );
			this.labelChannel3.Name = "labelChannel3";
			this.labelChannel3.Size = new System.Drawing.Size( 34, 13 );
			this.labelChannel3.TabIndex = 0;
			this.labelChannel3.Text = "EEG: ";
			// 
			// comboBoxChannel3
			// 
			this.comboBoxChannel3.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.comboBoxChannel3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChannel3.FormattingEnabled = true;
			this.comboBoxChannel3.Location = new System.Drawing.Point( 111, 57 );
			this.comboBoxChannel3.Name = "comboBoxChannel3";
			this.comboBoxChannel3.Size = new System.Drawing.Size( 280, 21 );
			this.comboBoxChannel3.TabIndex = 1;
			this.comboBoxChannel3.SelectedIndexChanged += new System.EventHandler( this.AssignWorkspaceChannelsToCombos );
			// 
			// labelChannel4
			// 
			this.labelChannel4.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.labelChannel4.AutoSize = true;
			this.labelChannel4.Location = new System.Drawing.Point( 61, 88 );
			this.labelChannel4.Name = "labelChannel4";
			this.labelChannel4.Size = new System.Drawing.Size( 44, 13 );
			this.labelChannel4.TabIndex = 0;
			this.labelChannel4.Text = "EMG:";
			// 
			// comboBoxChannel4
			// 
			this.comboBoxChannel4.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.comboBoxChannel4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChannel4.FormattingEnabled = true;
			this.comboBoxChannel4.Location = new System.Drawing.Point( 111, 84 );
			this.comboBoxChannel4.Name = "comboBoxChannel4";
			this.comboBoxChannel4.Size = new System.Drawing.Size( 280, 21 );
			this.comboBoxChannel4.TabIndex = 1;
			this.comboBoxChannel4.SelectedIndexChanged += new System.EventHandler( this.AssignWorkspaceChannelsToCombos );
			// 
			// panelEditor
			// 
			this.panelEditor.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.panelEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelEditor.Location = new System.Drawing.Point( 0, 382 );
			this.panelEditor.Name = "panelEditor";
			this.panelEditor.Size = new System.Drawing.Size( 799, 242 );
			this.panelEditor.TabIndex = 3;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 50F ) );
			this.tableLayoutPanel1.Controls.Add( this.hypnogramControl, 0, 0 );
			this.tableLayoutPanel1.Location = new System.Drawing.Point( 0, 0 );
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 107F ) );
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 50F ) );
			this.tableLayoutPanel1.Size = new System.Drawing.Size( 1244, 376 );
			this.tableLayoutPanel1.TabIndex = 4;
			// 
			// hypnogramControl
			// 
			this.hypnogramControl.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.hypnogramControl.BackColor = System.Drawing.Color.White;
			// the older control's CanCalculateInBackground, RestrictMaxTimeSpan, RibbonVisible (Initialize's default), saved
			// Properties and HypnogramTime.SpinningWheel axis: HypnogramControl has none of them
			this.hypnogramControl.DrawSelection = true;
			this.hypnogramControl.Location = new System.Drawing.Point( 3, 3 );
			this.hypnogramControl.Name = "hypnogramControl";
			this.hypnogramControl.Size = new System.Drawing.Size( 1238, 101 );
			this.hypnogramControl.TabIndex = 0;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.flowLayoutPanel1.Controls.Add( this.buttonSaveAs );
			this.flowLayoutPanel1.Controls.Add( this.buttonLoadProtocol );
			this.flowLayoutPanel1.Controls.Add( this.buttonRetune );
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel1.Location = new System.Drawing.Point( 805, 589 );
			this.flowLayoutPanel1.MaximumSize = new System.Drawing.Size( 500, 100 );
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size( 406, 39 );
			this.flowLayoutPanel1.TabIndex = 5;
			// 
			// buttonSaveAs
			// 
			this.buttonSaveAs.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.buttonSaveAs.AutoSize = true;
			this.buttonSaveAs.Image = ImageResources.GetSecondBitmap();
			this.buttonSaveAs.Location = new System.Drawing.Point( 279, 3 );
			this.buttonSaveAs.Name = "buttonSaveAs";
			this.buttonSaveAs.Size = new System.Drawing.Size( 124, 26 );
			this.buttonSaveAs.TabIndex = 1;
			this.buttonSaveAs.Text = "Save as...";
			this.buttonSaveAs.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.buttonSaveAs.UseVisualStyleBackColor = true;
			this.buttonSaveAs.Click += new System.EventHandler( this.SaveAsButton_Click );
			// 
			// buttonLoadProtocol
			// 
			this.buttonLoadProtocol.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.buttonLoadProtocol.AutoSize = true;
			this.buttonLoadProtocol.Image = ImageResources.GetSecondBitmap();
			this.buttonLoadProtocol.Location = new System.Drawing.Point( 165, 3 );
			this.buttonLoadProtocol.Name = "buttonLoadProtocol";
			this.buttonLoadProtocol.Size = new System.Drawing.Size( 108, 26 );
			this.buttonLoadProtocol.TabIndex = 1;
			this.buttonLoadProtocol.Text = "Load...";
			this.buttonLoadProtocol.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.buttonLoadProtocol.UseVisualStyleBackColor = true;
			this.buttonLoadProtocol.Click += new System.EventHandler( this.LoadProtocolDialog_Click );
			// 
			// buttonRetune
			// 
			this.buttonRetune.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.buttonRetune.AutoSize = true;
			this.buttonRetune.Image = ImageResources.GetFirstBitmap();
			this.buttonRetune.Location = new System.Drawing.Point( 68, 3 );
			this.buttonRetune.Name = "buttonRetune";
			this.buttonRetune.Size = new System.Drawing.Size( 91, 26 );
			this.buttonRetune.TabIndex = 0;
			this.buttonRetune.Text = "Run Analysis";
			this.buttonRetune.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.buttonRetune.UseVisualStyleBackColor = true;
			this.buttonRetune.Click += new System.EventHandler( this.RetuneClick );
			// 
			// loadingCircleAnalysis
			// 
			this.loadingCircleAnalysis.Active = false;
			this.loadingCircleAnalysis.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.loadingCircleAnalysis.Color = System.Drawing.Color.DarkGray;
			this.loadingCircleAnalysis.InnerCircleRadius = 5;
			this.loadingCircleAnalysis.Location = new System.Drawing.Point( 106, 5 );
			this.loadingCircleAnalysis.Name = "loadingCircleAnalysis";
			this.loadingCircleAnalysis.NumberSpoke = 12;
			this.loadingCircleAnalysis.OuterCircleRadius = 11;
			this.loadingCircleAnalysis.RotationSpeed = 100;
			this.loadingCircleAnalysis.Size = new System.Drawing.Size( 53, 36 );
			this.loadingCircleAnalysis.SpokeThickness = 2;
			this.loadingCircleAnalysis.StylePreset = BraneRix.UI.Forms.LoadingCircle.StylePresets.MacOSX;
			this.loadingCircleAnalysis.TabIndex = 6;
			this.loadingCircleAnalysis.Text = "loadingCircleAnalysis";
			// 
			// panelLoadingAnalysis
			// 
			this.panelLoadingAnalysis.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.panelLoadingAnalysis.Controls.Add( this.labelAnalysisTime );
			this.panelLoadingAnalysis.Controls.Add( this.loadingCircleAnalysis );
			this.panelLoadingAnalysis.Location = new System.Drawing.Point( 805, 533 );
			this.panelLoadingAnalysis.MaximumSize = new System.Drawing.Size( 500, 100 );
			this.panelLoadingAnalysis.Name = "panelLoadingAnalysis";
			this.panelLoadingAnalysis.Size = new System.Drawing.Size( 412, 51 );
			this.panelLoadingAnalysis.TabIndex = 7;
			this.panelLoadingAnalysis.Visible = false;
			// 
			// labelAnalysisTime
			// 
			this.labelAnalysisTime.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.labelAnalysisTime.Location = new System.Drawing.Point( 162, 5 );
			this.labelAnalysisTime.Name = "labelAnalysisTime";
			this.labelAnalysisTime.Size = new System.Drawing.Size( 178, 36 );
			this.labelAnalysisTime.TabIndex = 7;
			this.labelAnalysisTime.Text = "labelAnalyzingTime";
			this.labelAnalysisTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelNowEditing
			// 
			this.labelNowEditing.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.labelNowEditing.AutoSize = true;
			this.labelNowEditing.Location = new System.Drawing.Point( 808, 515 );
			this.labelNowEditing.Name = "labelNowEditing";
			this.labelNowEditing.Size = new System.Drawing.Size( 10, 13 );
			this.labelNowEditing.TabIndex = 8;
			this.labelNowEditing.Text = " ";
			// 
			// RodentScoring2TuningControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add( this.labelNowEditing );
			this.Controls.Add( this.panelLoadingAnalysis );
			this.Controls.Add( this.flowLayoutPanel1 );
			this.Controls.Add( this.tableLayoutPanel1 );
			this.Controls.Add( this.panelEditor );
			this.Controls.Add( this.groupBoxChannel );
			this.Name = "RodentScoring2TuningControl";
			this.Size = new System.Drawing.Size( 1244, 631 );
			this.Load += new System.EventHandler( this.RodentSleepScoringDetectorTuningControl_Load );
			this.groupBoxChannel.ResumeLayout( false );
			this.tableLayoutPanelChannels.ResumeLayout( false );
			this.tableLayoutPanelChannels.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout( false );
			this.flowLayoutPanel1.ResumeLayout( false );
			this.flowLayoutPanel1.PerformLayout();
			this.panelLoadingAnalysis.ResumeLayout( false );
			this.ResumeLayout( false );
			this.PerformLayout();

		}
	}
}
