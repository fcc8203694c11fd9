/*
 * Starts the viewer. Main configures log4net, routes UI-thread exceptions to a dialog and creates
 * the application. It then runs command-line handlers in three phases. The OnApplicationLoad phase
 * can end startup before any UI appears, the OnLoadLast phase runs next, and the OnIdle phase runs
 * on the first idle event with the real application. After the language and application are
 * initialized, the message loop runs on WorkspaceWindow.AppContext. Each non-automatic workspace
 * that is added gets its own WorkspaceWindow through OnWorkspaceAdded, and ActivateWorkspace
 * brings the matching window forward.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Viewer.Dialogs;

using Docking;
using BraneRix.Viewer.Resources;
using BraneRix.UI.Forms.Dialogs;
using log4net;
using log4net.Config;
using Application = BraneRix.UI.Core.Application;

namespace BraneRix.Viewer
{
	class Program
	{
		#region Member Variables and Contstants

		/// <summary>
		/// When true, UI-thread exceptions are dropped without logging or a dialog.
		/// </summary>
		static bool _ignoreUnhandledExceptions = false;

		static ILog _logger = LogManager.GetLogger("Dalbevik");
		/// <summary>
		/// Kept in static fields so the Idle handler can run the last command-line phase after the
		/// message loop starts.
		/// </summary>
		static string[] _args;
		static Application _application;

		#endregion

		#region Private Methods

		#region Native Methods

		/// <summary>
		/// The previous error mode that the function returns is ignored.
		/// </summary>
		[DllImport("kernel32.dll")]
		static extern uint SetErrorMode(uint uMode);

		#endregion

		[STAThread]
		static void Main(string[] args)
		{
			XmlConfigurator.Configure();
			_logger.Info("Starting Dalbevik");
			System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

			_logger.Info("Creating application");
			_application = new Application();
			_args = args;
			_logger.Info("Test and execute command line (1)");
			// The first two phases pass a null application. If any OnApplicationLoad handler
			// completes, Main returns and the UI never starts.
			if (TestAndExecuteCommandline(_args, null, CommandlineActivation.OnApplicationLoad))
				return;

			_logger.Info("Test and execute command line (2)");
			TestAndExecuteCommandline(_args, null, CommandlineActivation.OnLoadLast);

			_logger.Info("Setting language ID");
			// This runs before InitializeApplication, so the UI culture is already set while data
			// and settings load.
			SetLanguageID(_application);
			_logger.Info("Initializing application");
			if (!InitializeApplication(_application))
			{
				_logger.Info("InitializeApplication: Failed");
				return;
			}

			//turn off missed mount point error dialogs
			try
			{
				_logger.Info("Setting error mode");
				SetErrorMode(0x0001);
			}
			catch (Exception ex)
			{
				_logger.Error("SetErrorMode raised", ex);
			}

			// Idle first fires once Run has started the loop. The handler removes itself, so the
			// OnIdle phase runs only once.
			System.Windows.Forms.Application.Idle += new EventHandler(Application_Idle);
			_logger.Info("Application.Run");
			try
			{
				// An exception that escapes Run is only logged, and Main then returns.
				System.Windows.Forms.Application.Run(WorkspaceWindow.AppContext);
			}
			catch (Exception ex)
			{
				_logger.Error("Could exception on application run", ex);
			}
		}

		/// <summary>
		/// Returns false if data initialization returns false or throws, or if settings
		/// initialization throws. Main then exits without starting the loop. The workspace handlers
		/// are attached only after settings initialize.
		/// </summary>
		static bool InitializeApplication(Application application)
		{
			_logger.Info("Program.InitializeApplication");

			try
			{
				// A false result or an exception from InitializeData stops startup.
				if (application.InitializeData() == false)
				{
					_logger.Info("Initialize data failed");
					return false;
				}
			}
			catch (Exception ex)
			{
				_logger.Error("Error initializing data", ex);
				return false;
			}

			try
			{
				application.InitializeApplicationSettings();

				application.WorkspaceAdded += new EventHandler<WorkspaceArgs>(OnWorkspaceAdded);
				application.ActivateWorkspace += new EventHandler<WorkspaceArgs>(app_ActivateWorkspace);
			}
			catch (Exception ex)
			{
				_logger.Error("Error initiallizing application", ex);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Uses the first two characters of the language ID; for example, "de-DE" gives "de", and
		/// "zh-TW" gives "zh", which is widened to "zh-cn". The UI culture is always set. The
		/// formatting culture changes only when the default locale is not used. Any failure is
		/// logged and startup continues with the current cultures, for example an ID shorter than
		/// two characters making Substring throw, or an unknown culture.
		/// </summary>
		static void SetLanguageID(Application application)
		{
			try
			{
				Thread.CurrentThread.Name = "Main Thread";
				string id = AppUtilities.GetLanguageID().Substring(0, 2);

				if (id == "zh")
					id = "zh-cn";

				Thread.CurrentThread.CurrentUICulture = new CultureInfo(id);
				application.Language = id;

				bool value = AppUtilities.GetUseDefaultLocale();
				if (value == false)
					Thread.CurrentThread.CurrentCulture = new CultureInfo(id);
			}
			catch (Exception ex)
			{
				_logger.Error("Error loading languages", ex);
			}
		}

		static void Application_Idle(object sender, EventArgs e)
		{
			System.Windows.Forms.Application.Idle -= new EventHandler(Application_Idle);
			TestAndExecuteCommandline(_args, _application, CommandlineActivation.OnIdle);
			// A default workspace is created only if no command-line handler produced one.
			if (_application.Workspaces.Length == 0)
				_application.NewWorkspace(false);
		}

		/// <summary>
		/// If the user chooses to exit, each workspace is closed before the application itself, and
		/// then the Windows Forms application exits.
		/// </summary>
		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			if (!_ignoreUnhandledExceptions)
			{
				Utilities.LogException(e.Exception, _application.Logger, "application");
				using (UnhandledExceptionDialog dialog = new UnhandledExceptionDialog(e.Exception))
				{
					dialog.ShowDialog();
					if (dialog.ExitApplication)
					{
						if (_application != null)
						{
							foreach (var workspace in _application.Workspaces) workspace.Close();
							_application.Close();
						}
						System.Windows.Forms.Application.Exit();
					}
				}
			}
		}

		/// <summary>
		/// Each registered top-level form is cast to WorkspaceWindow, so every form added to
		/// AppContext must be one. Only the first window showing the workspace is activated.
		/// </summary>
		static void app_ActivateWorkspace(object sender, WorkspaceArgs e)
		{
			foreach (Form form in WorkspaceWindow.AppContext.TopLevelForms)
			{
				if (((WorkspaceWindow)form).Workspace == e.Workspace)
				{
					form.Activate();
					form.BringToFront();
					break;
				}
			}
		}

		/// <summary>
		/// Automatic workspaces get no window. Window creation is retried after each license
		/// activation. If the wizard ends without activating, the loop stops with no window, a
		/// message is shown and the application exits. Exceptions other than LicenseException
		/// propagate.
		/// </summary>
		static void OnWorkspaceAdded(object sender, WorkspaceArgs args)
		{
			if (!args.Workspace.IsAutomatic)
			{
				WorkspaceWindow window = null;
				while (window == null)
				{
					try
					{
						window = new WorkspaceWindow(_application);
					}
					catch (System.ComponentModel.LicenseException)
					{
						using (LicensingWizard licenseWizard = new LicensingWizard())
						{
							licenseWizard.ShowDialog();
							if (licenseWizard.LicenseActivated == false)
								break;
						}
					}
				}
				if (window != null)
				{
					// The location is corrected and the workspace assigned before Show, so the
					// window first appears in place with its content.
					AppUtilities.CorrectWindowLocation(window);
					window.Workspace = args.Workspace;
					window.Show();
				}
				else
				{
					MessageBox.Show(Strings.ValidLicenseNotFoundLorvitor);
					System.Windows.Forms.Application.Exit();
				}
			}
		}

		/// <summary>
		/// Associates the "ndb" extension with this executable, using icon index 1 from the running
		/// assembly. The quoted "%1" keeps paths with spaces as one argument. Any failure is
		/// ignored.
		/// </summary>
		static void RegisterDatabaseFileExtensions()
		{
			try
			{
				FileAssociation association = new FileAssociation();
				association.Extension = "ndb";
				association.ContentType = "application/Dalbevik";
				association.FullName = "Dalbevik Database File";
				association.ProperName = "Dalbevik Database File";
				association.IconPath = Assembly.GetExecutingAssembly().Location;
				association.IconIndex = 1;
				association.AddCommand("open", System.Windows.Forms.Application.ExecutablePath + " \"%1\"");
				association.Create();
			}
			catch { }
		}

		/// <summary>
		/// Same as the database association, for the "ndf" extension.
		/// </summary>
		static void RegisterDataFileExtensions()
		{
			try
			{
				FileAssociation association = new FileAssociation();
				association.Extension = "ndf";
				association.ContentType = "application/Dalbevik";
				association.FullName = "Dalbevik Data File";
				association.ProperName = "Dalbevik Data File";
				association.IconPath = Assembly.GetExecutingAssembly().Location;
				association.IconIndex = 1;
				association.AddCommand("open", System.Windows.Forms.Application.ExecutablePath + " \"%1\"");
				association.Create();
			}
			catch { }
		}

		public static Version GetVersion()
		{
			// The Version constructor throws if ProductVersion is not a dotted numeric string.
			return new Version(System.Windows.Forms.Application.ProductVersion);
		}

		/// <summary>
		/// Every matching handler runs, not just the first. The result is true if at least one
		/// Activate call completes without throwing. Exceptions from handlers are swallowed.
		/// </summary>
		private static bool TestAndExecuteCommandline(string[] args, IApplication application, CommandlineActivation activation)
		{
			// Handlers are rebuilt by reflection on every call, so each phase gets new instances.
			ICommandLineHandler[] handlers = GetCommandLineHandlers(args);
			bool result = false;
			foreach (ICommandLineHandler handler in handlers)
			{
				if (handler.Activation == activation && handler.CanHandle(args))
				{
					try
					{
						handler.Activate(application, null, args);
						result = true;
					}
					catch { ; }
				}
			}

			return result;
		}

		private static ICommandLineHandler[] GetCommandLineHandlers(string[] args)
		{
			List<ICommandLineHandler> handlers = new List<ICommandLineHandler>();
			Type[] types = typeof(Program).Assembly.GetTypes();

			foreach (Type type in types)
			{
				// The interface itself and abstract types also pass this test. CreateInstance
				// throws for them and for types without a parameterless constructor, and the catch
				// skips those types.
				if (typeof(ICommandLineHandler).IsAssignableFrom(type))
				{
					try
					{
						ICommandLineHandler handler = Activator.CreateInstance(type) as ICommandLineHandler;
						if (handler != null)
							handlers.Add(handler);
					}
					catch { ; }
				}
			}

			return handlers.ToArray();
		}
		#endregion
	}
}
