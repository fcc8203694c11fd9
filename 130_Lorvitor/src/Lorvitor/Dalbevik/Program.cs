/*
 * Starts the desktop application. It sets up log4net and Windows Forms, then runs command-line
 * handlers in three phases (Immediate, BeforeApplication, Application) around application setup.
 * An Immediate handler that activates without throwing, or arguments that MainRunner claims, end
 * the process before any UI appears. Otherwise it sets the language, initializes data, optionally
 * shows a login form and enables audit logging, and runs the message loop on
 * WorkspaceWindow.AppContext. The first Idle event runs the Application-phase handlers, and every
 * workspace that is added and not automatic gets its own window after license checks; _args and
 * _application are the state these event handlers share.
 */
using System;
using Constants = Lorvitor.ComponentModel.Constants;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;


using log4net;
using log4net.Config;
using log4net.Repository.Hierarchy;

using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Settings;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement;

using BraneRix.Licensing;
using Lorvitor.Dalbevik.Auditing;
using Lorvitor.Dalbevik.Auditing.Properties;
using Lorvitor.Dalbevik.Dialogs;
using Lorvitor.SystemUI;
using Lorvitor.Upgrader;
using BraneRix.UI.Core;
using BraneRix.Viewer;
using Strings = Lorvitor.Dalbevik.Resources.Strings;
using Application = System.Windows.Forms.Application;

namespace Lorvitor.Dalbevik
{
	internal class Program
	{
		#region CommandlineAttach (for testing)

		/// <summary>
		/// AttachConsole with -1 attaches to the console of the parent process, so
		/// Console.WriteLine output reaches the shell that started the program.
		/// </summary>
		private const int ATTACH_PARENT_PROCESS = -1;
		[DllImport("kernel32.dll")]
		static extern bool AttachConsole(int dwProcessId);

		[DllImport("kernel32.dll")]
		static extern uint SetErrorMode(uint uMode);

		#endregion

		// Variables
		private static readonly ILog _logger = LogManager.GetLogger("Dalbevik");
		/// <summary>
		/// Kept so Application_Idle can run the Application-phase handlers with the same arguments
		/// once the message loop is running.
		/// </summary>
		private static string[] _args;
		private static BraneRix.UI.Core.Application _application;
		/// <summary>
		/// Assigned only by SetUpAuditLogging, so it stays null when audit logging is off or its
		/// setup fails.
		/// </summary>
		private static ILog _auditor;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main( string[] args )
		{
			#region DEBUG

			// The result is ignored; when there is no parent console the call simply fails and
			// startup continues.
			AttachConsole(ATTACH_PARENT_PROCESS);

			#endregion

			XmlConfigurator.Configure();
			_logger.Info( "======================================================================================" );
			_logger.Info( string.Format( "Starting Dalbevik ({0})", Application.ProductVersion ) );

			foreach (string arg in args)
			{
				_logger.InfoFormat( "arg  : {0} ", arg );
			}

			_logger.Info( "======================================================================================" );

			Application.ThreadException += Application_ThreadException;

			// This resolves a problem that causes the UI Wait form to get corrupted
			// right after it is displayed (Lorvitor.UI.Core.Application.StartWaiter)
			// The common assemblies don't seem to need this but specific UI ones do.
			// This must come before the start of any UI.
			Application.EnableVisualStyles();

			Application.SetCompatibleTextRenderingDefault( false );

			DeviceClock.Renew();

			_application = new BraneRix.UI.Core.Application( false );

			_args = args; // store for later after the UI has been created
			// This is a first guess from the OS UI culture; SetLanguageID replaces it before the
			// application is initialized.
			_application.Language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

			// Immediate handlers get a null application, because none of the UI or data setup has
			// happened yet.
			if (TestAndExecuteCommandline( _args, null, CommandlineActivation.Immediate ))
			{
				return;
			}

			// the console handlers (CommandlineActivation.Compiled: `wfl`, `license-upgrade`) run through its MainRunner
			if (BraneRix.Viewer.MainRunner.CanHandle( _args ))
			{
				new BraneRix.Viewer.MainRunner( _args ).Run();
				return;
			}

			// The return value is ignored here; startup continues whether or not a
			// BeforeApplication handler matched.
			TestAndExecuteCommandline( _args, _application, CommandlineActivation.BeforeApplication );

			SetLanguageID( _application );

			if (!InitializeApplication( _application ))
			{
				_logger.Info( "InitializeApplication: Failed" );
				return;
			}

			// This runs before the EnableAuditLogging setting is read further down.
			_application.InitializeApplicationSettings();
			
            // If login is cancelled or fails, the program exits here before the message loop
            // starts. Admin mode skips the login even when authentication is required.
            if (Constants.Settings.RequireUserAuthentication && !Constants.Settings.AdminMode)
            {
                if (!AuthenticateUser())
                {
                    Application.ExitThread();
                    Application.Exit();
                    return;
                }
            }

			// A missing setting counts as false, so audit logging is off by default.
			if (_application.Settings.GetBoolValue( "EnableAuditLogging", false ))
			{
				SetUpAuditLogging();
			}

			// Microsoft file download dialog box seems to be hanging if the current database does not download properly
			// This is a workaround to help dismiss the dialog box.
			// this MS function has been deprecated, so this workaround might not be necessary in the newer .Net version.
			try
			{
				// 0x0001 is SEM_FAILCRITICALERRORS, which makes Windows return critical errors to
				// the process instead of showing a system error box.
				SetErrorMode(0x0001);
			}
			catch (Exception ex)
			{
				_logger.Error( "SetErrorMode raised", ex );
			}

			// Subscribed before Application.Run so the first idle moment of the new message loop
			// triggers the Application-phase handlers.
			Application.Idle += Application_Idle;
			try
			{
				_logger.Info( "Application.Run" );
				Application.Run( WorkspaceWindow.AppContext );
			}
			catch (HttpRequestException ex) when (ex.Message.Contains( " 401 " ))
			{
				_logger.Info( "User does not have access to Lorvitor Cloud Server" );
			}
			catch (HttpRequestException ex)
			{
				_logger.Error( "Exception running application", ex );
			}
			catch (Exception ex)
			{
				_logger.Error( "Exception running application", ex );
			}
		}

		/// <summary>
		/// Shows the login form and returns true only when it closes with OK.
		/// </summary>
		private static bool AuthenticateUser()
		{
			LocalAppSettings.Load();
			var validator = new UserValidator();
	
			(string username, string domainName) = validator.FindUserCandidate();

			var loginForm = new UserLoginForm(username, domainName, validator.CheckUserCredentials);
			var containingRect = LocalAppSettings.MainWindow.StartingBounds;
			loginForm.StartPosition = FormStartPosition.Manual;
			// Centres the form over the saved main-window bounds. For example, bounds X=100 and
			// Width=1000 with a 400-wide form give X = 100 + (1000 - 400) / 2 = 400, and
			// CorrectWindowLocation then adjusts the result.
			loginForm.Location = new Point(containingRect.X + (containingRect.Width - loginForm.Width) / 2, containingRect.Y + (containingRect.Height - loginForm.Height) / 2);
			AppUtilities.CorrectWindowLocation(loginForm);

			return loginForm.ShowDialog() == DialogResult.OK;
		}

		private static void SetUpAuditLogging()
		{
			try
			{
				_auditor = LogManager.GetLogger( "AuditLogger" );
				var auditor = (Logger)_auditor.Logger;
				// Setting the root level of the whole hierarchy affects every logger in the
				// repository that has no level of its own, not only the audit logger.
				auditor.Hierarchy.Root.Level = log4net.Core.Level.All;
				// The path is CommonDocuments\CompanyName\ProcessName\AuditLogFileName, so each
				// executable name writes its own audit store.
				string sqlLogPath = Path.Combine(
					Environment.GetFolderPath( Environment.SpecialFolder.CommonDocuments ),
					Application.CompanyName,
					Process.GetCurrentProcess().ProcessName,
					AuditResources.AuditLogFileName);
				auditor.AddAppender( SqlAppender.GetSqlAppender( sqlLogPath ) );
			}
			catch ( Exception e )
			{
				_logger.Warn( "Could not start up audit logging", e );
			}
		}

		/// <summary>
		/// Initialize the applications's Dalbevik specific data and
		/// register callbacks for future workspace UI creation.
		/// </summary>
		private static bool InitializeApplication( BraneRix.UI.Core.Application application )
		{
			_logger.Info( "Initializing application" );

			try
			{
				// Returns false when data initialization returns false or throws. A failure while
				// subscribing the workspace handlers is only logged and still returns true.
				bool initializeDataSucceeded = application.InitializeData();
				if ( !initializeDataSucceeded )
				{
					_logger.Info( "Initialize data failed" );
					return false;
				}
			}
			catch ( Exception ex )
			{
				// A thrown exception is logged and, like an explicit false result, stops startup.
				_logger.Error( "Error initializing data", ex );
				return false;
			}

			try
			{
				application.WorkspaceAdded += OnWorkspaceAdded;
				application.ActivateWorkspace += app_ActivateWorkspace;
			}
			catch ( Exception ex )
			{
				_logger.Error( "Error initializing application", ex );
			}
			
			return true;
		}

		/// <summary>
		/// The UI culture always follows the configured language ID. The formatting culture changes
		/// only when the default locale is not in use. An invalid ID throws, is logged, and leaves
		/// the earlier cultures in place.
		/// </summary>
		private static void SetLanguageID( BraneRix.UI.Core.Application application )
		{
			try
			{
				Thread.CurrentThread.Name = "Main Thread"; // so we can tell this thread in debugger

				string langID = AppUtilities.GetLanguageID();
				Thread.CurrentThread.CurrentUICulture = new CultureInfo( langID );
				Lorvitor.CommonStrings.Strings.Culture = Thread.CurrentThread.CurrentUICulture;
				application.Language = langID;
				if (!AppUtilities.GetUseDefaultLocale())
				{
					Thread.CurrentThread.CurrentCulture = new CultureInfo( langID );
				}
			}
			catch(Exception ex)
			{
				_logger.Error("Error loading languages", ex);
			}
		}

		private static void Application_Idle( object sender, EventArgs e )
		{
			// Unsubscribing first makes this handler run only on the first idle event.
			Application.Idle -= Application_Idle;

			Program.TestAndExecuteCommandline( _args, _application, CommandlineActivation.Application );

			// Ensures the user has at least one workspace after the handlers have run.
			if (_application.Workspaces.Length == 0)
			{
				_application.NewWorkspace(false);
			}
		}

		private static void Application_ThreadException( object sender, ThreadExceptionEventArgs e )
		{
			// Any choice other than Abort keeps the application running after an unhandled
			// UI-thread exception.
			if (MessageBoxEx.ShowUnhandled(e.Exception, string.Format( Strings.ExceptionDialogDescription, "Lorvitor Medical" )) != DialogResult.Abort)
			{
				return;
			}

			if (_application != null)
			{
				foreach (IWorkspace workspace in _application.Workspaces)
				{
					workspace.Close();
				}

				// The close is started on the thread pool and not awaited before Application.Exit
				// is called.
				Task.Run( async () => await _application.Close() );
			}

			Application.Exit();
		}

		private static void app_ActivateWorkspace( object sender, WorkspaceArgs e )
		{
			// Only the first matching window is activated because of the break. Every top-level
			// form is cast to WorkspaceWindow to compare its workspace.
			foreach ( Form form in WorkspaceWindow.AppContext.TopLevelForms.Where( form => ( (WorkspaceWindow)form ).Workspace == e.Workspace ) )
			{
				form.Activate();
				form.BringToFront();
				break;
			}
		}

		private static void OnWorkspaceAdded( object sender, WorkspaceArgs args )
		{
			// Avoid weirdness with import thread. It uses automatic
			// workspaces to act on backup sleep studies that shouldn't
			// be open. The call to OpenDatabase() was causing the pages
			// to not be indexed in the generated backup database causing
			// a crash whenever it tried to use it.
			if (args.Workspace.IsAutomatic)
				return;

			// Runs the Research license check first, because it can exit or restart the
			// application before a window is built.
			WorkspaceWindow workspaceWindow = null;
			HandleResearchVariantLicense();

			// A constructor never returns null, so the loop ends after one pass. Either a window
			// exists, or a LicenseException left it null, which leads to the license warning and
			// exit below.
			while ( workspaceWindow == null )
			{
				try
				{
					workspaceWindow = new WorkspaceWindow( _application );
				}
				catch ( LicenseException )
				{
					break;
				}
			}
			if ( ( workspaceWindow != null ) && !workspaceWindow.Disposing && !workspaceWindow.IsDisposed )
			{
				// When initialization fails, the window is disposed and no message is shown.
				if (!workspaceWindow.Initialize())
				{
					workspaceWindow.Dispose();
					return;
				}
				AppUtilities.CorrectWindowLocation(workspaceWindow);
				workspaceWindow.Workspace = args.Workspace;
				workspaceWindow.Show();
			}
			else
			{
				MessageBoxEx.Show( Strings.ValidLicenseNotFoundLorvitor, "", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				Application.Exit();
			}
		} // end: OnWorkspacAdded

		/// <summary>
		/// Acts only when the display name is the bare application name plus " Research". If the
		/// license has the research-variant feature but it is not activated, a license dialog is
		/// shown: Cancel exits, OK restarts the application, and any other result continues
		/// startup.
		/// </summary>
		private static void HandleResearchVariantLicense()
		{
			string applicationBrandName = ApplicationConstants.ApplicationInfo.GetDisplayName();
			string applicationResearchName = Constants.Application.BareApplicationName + @" Research";
			// Deal with 'Lorvitor Research' case where there exists an upgrade path not present in the normal license manager
			if (applicationBrandName == applicationResearchName)
			{
				var featureManager = new FeatureManager(true);

				featureManager.ActivateFeatures(LicenseReader.GetActiveLicense().Options);
				LicenseFeature researchFeature = featureManager.ListFeatures()
					.Find(x => x.Option == BraneRix.ComponentModel.LicenseOption.ApplicationResearchVariant);

				if (researchFeature != null && !researchFeature.IsActivated)
				{
					using(BraneRix.UI.Forms.Dialogs.LicenseDialog license = new BraneRix.UI.Forms.Dialogs.LicenseDialog(true, true))
					{
						var licenseResult = license.ShowDialog();
						if (licenseResult == DialogResult.Cancel)
						{
							Application.Exit();
							return;
						}

						if (licenseResult == DialogResult.OK)
						{
							Application.Restart();
						}
					}
				}
			}
		}

		public static Version GetVersion()
		{
			// ProductVersion must be in numeric major.minor[.build[.revision]] form, or the
			// Version constructor throws.
			return new Version( Application.ProductVersion );
		}

		/// <summary>
		/// Each call builds fresh handler instances, and every handler that matches the phase and
		/// accepts the arguments is run, not just the first one. The result is true if at least one
		/// of them activated without throwing.
		/// </summary>
		private static bool TestAndExecuteCommandline( string[] args, IApplication application, CommandlineActivation activation )
		{
			var handlers = GetCommandLineHandlers();

			bool handlerFound = false;

			foreach (ICommandLineHandler commandLineHandler in handlers)
			{
				if (commandLineHandler.Activation == activation && commandLineHandler.CanHandle( args ))
				{
					try
					{
						// Blocks on the activation task. An exception from it is logged, and that
						// handler does not count as found.
						var validation = commandLineHandler.Activate( application, null, args ).Result;
						if (!validation.Valid && !commandLineHandler.ContinueOnFailedActivation)
						{
							_logger.Error( "Failed to initialize " + validation.ErrorMessage );

							// SPA-6523 - Write validation.ErrorMessage to the command-line console output 
							// stream in case it's BatchLorvitor launching from the command-line.
							Console.WriteLine( validation.ErrorMessage );
							// Ends the process with exit code 1 when a handler's validation fails
							// and it does not allow continuing.
							Environment.Exit( 1 );
						}
						handlerFound = true;
					}
					catch ( Exception ex )
					{
						_logger.Error( "Error activating command line handler", ex );
					}
				}
			}

			return handlerFound;
		}

		private static ICommandLineHandler[] GetCommandLineHandlers()
		{
			List<ICommandLineHandler> handlers = new List<ICommandLineHandler>();
			// Scans every type in this assembly. Matching types that cannot be created, such as
			// abstract ones or ones without a public parameterless constructor, throw, and they
			// are logged and skipped.
			foreach (Type type in typeof( Program ).Assembly.GetTypes())
			{
				if (typeof( ICommandLineHandler ).IsAssignableFrom( type ))
				{
					try
					{
						ICommandLineHandler handler = Activator.CreateInstance( type ) as ICommandLineHandler;
						if (handler != null)
						{
							handlers.Add( handler );
						}
					}
					catch ( Exception ex )
					{
						_logger.Error( "Error creating command line handler", ex );
					}
				}
			}

			return handlers.ToArray();
		}
	}
}
