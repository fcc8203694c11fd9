/*
 * Starts the viewer as a Windows Forms program and wires its life cycle around a single static
 * Application object. Main hooks the global exception handler, registers the database file
 * association, then runs any agent-style command-line handlers. If one of them succeeds, the
 * program ends there. Otherwise settings are loaded, workspace events are wired and the message
 * loop starts. On the first idle, delayed command-line handlers run and an empty workspace is
 * created if none exists. Each new non-automatic workspace gets its own window, behind a licence
 * check that can loop through the licensing wizard.
 */
namespace BraneRix.Viewer
{
  using System;
  using System.Windows.Forms;
  using System.Threading;
  using System.IO;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Reflection;
  using System.Data;
  using System.Drawing;
  using BraneRix.DataEngine;
  using BraneRix.UI.Core;
  using BraneRix.UI.Forms;
  using BraneRix.UI.Forms.Dialogs;
  using BraneRix.Viewer.Dialogs;
  using BraneRix.Viewer.Resources;
  using BraneRix.ComponentModel;
  using BraneRix.ComponentModel.Signals;
 
  using BraneRix.Viewer.Properties;
  using BraneRix.WebClients.S1;
  using BraneRix.Licensing;
  using System.Linq;

  #region FileType Initialization structure

  /// <summary>
  /// A pair of ArrayLists named Captions and Commands, grouped for the FileType structure below.
  /// </summary>
  internal struct CommandList 
  {
    public ArrayList Captions;
    public ArrayList Commands;
  }

  internal struct FileType 
  {
    public CommandList Commands; 
    public string Extension;
    public string ProperName;
    public string FullName;
    public string ContentType;
    public string IconPath;
    public short IconIndex;
  }

  #endregion

  class Program
  {
    //---- Command line methods ------------------
    #region Command Line Methods
    public static Version GetVersion()
    {
      return new System.Version(System.Windows.Forms.Application.ProductVersion);
    }

    /// <summary>
    /// Handler instances are rebuilt by reflection on each call. Every handler whose Activation
    /// equals the requested mode and whose CanHandle accepts the arguments is activated in turn. A
    /// handler that throws is logged and the rest still run. The result is true if at least one
    /// activation completed without throwing.
    /// </summary>
    private static bool TestAndExecuteCommandline(string[] args, IApplication application, CommandlineActivation activation)
    {
      var handlers = GetCommandLineHandlers(args);
      var executed = false;

      foreach (ICommandLineHandler handler in handlers.Where(handler => handler.Activation == activation && handler.CanHandle(args)))
      {
        try
        {
          handler.Activate(application, null, args);
          executed = true;
        }
        catch (Exception exception)
        {
          _logger.Error("Filed to execute command line.", exception);
        }
      }

      return executed;
    }

    /// <summary>
    /// Takes every type in this assembly that is assignable to ICommandLineHandler. Types that
    /// cannot be created, such as the interface itself, abstract classes or classes without a
    /// parameterless constructor, throw in CreateInstance. Those are logged and skipped, so the
    /// result holds only the handlers that were built.
    /// </summary>
    private static IEnumerable<ICommandLineHandler> GetCommandLineHandlers(string[] args)
    {
      List<ICommandLineHandler> handlers = new List<ICommandLineHandler>();
      Type[] types = typeof(Program).Assembly.GetTypes();
      foreach (Type type in types.Where((Type type) => { return typeof(ICommandLineHandler).IsAssignableFrom(type); }))
      {
        try
        {
          ICommandLineHandler handler = Activator.CreateInstance(type) as ICommandLineHandler;
          if (handler != null)
          {
            handlers.Add(handler);
          }
        }
        catch (Exception exception)
        {
          _logger.Error("Filed to create command line handler.", exception);
        }

      }

      return handlers.ToArray();
    }

    #endregion

    //---- Entry point--------------------------
    #region Program Entry Point

    [STAThread]
    static void Main(string[] args)
    {
      _logger.Info("Starting NeuroScore");

      // The handler is hooked first so that exceptions raised on the UI thread during startup
      // reach the dialog.
      System.Windows.Forms.Application.ThreadException +=
        new ThreadExceptionEventHandler(Application_ThreadException);

      // Visual styles and text rendering must be set before any window is created.
      System.Windows.Forms.Application.EnableVisualStyles();
      System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

      _application = new BraneRix.UI.Core.Application();
      _args        = args;

      RegisterDatabaseFileExtensions();
      RegisterDataFileExtensions();

      // Viewer must not use comadline activation, so this removal and close will not happen.
      if (TestAndExecuteCommandline(_args, null, CommandlineActivation.Agent))
        return;

      SetLanguageID(_application);
      InitializeApplication(_application);

      // The Idle hook defers the remaining startup work until the message loop is running.
      System.Windows.Forms.Application.Idle += 
        new EventHandler(Application_Idle);

      System.Windows.Forms.Application.Run(WorkspaceWindow.AppContext);
    }

    static void InitializeApplication(BraneRix.UI.Core.Application application)
    {
      // Data is initialized before the settings are attached, and the settings are attached before
      // InitializeApplicationSettings reads them.
      application.InitializeData();

      // The upgrade runs once: the previous version's values are copied in, then the flag is
      // cleared and saved so later starts skip this block.
      if (BraneRix.Viewer.Properties.Settings.Default.UpgradeRequired)
      {
        BraneRix.Viewer.Properties.Settings.Default.Upgrade();
        BraneRix.Viewer.Properties.Settings.Default.UpgradeRequired = false;
        BraneRix.Viewer.Properties.Settings.Default.Save();
      }

      _application.SetSettings(BraneRix.Viewer.Properties.Settings.Default);
      application.InitializeApplicationSettings();
      Constants.Path.ApplicationPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

      // Workspace events are wired last, so any workspace made during initialization does not yet
      // open a window.
      application.WorkspaceAdded += new EventHandler<WorkspaceArgs>(OnWorkspaceAdded);
      application.ActivateWorkspace += new EventHandler<WorkspaceArgs>(app_ActivateWorkspace);
    }

    static void SetLanguageID(BraneRix.UI.Core.Application application)
    {
      // A thread's Name can only be set once, and a second assignment throws. The catch keeps
      // startup going and only logs the failure.
      try
      {
        // Moved to Viewer
        Thread.CurrentThread.Name = "Main Thread";
      }
      catch
      {
        _logger.Error("Failed to set language");
      }
    }
    #endregion

    //---- Event Handlers -------------------
    #region Event Handlers

    private static void Application_Idle(object sender, EventArgs e)
    {
      // The handler removes itself first so this block runs only on the first idle.
      System.Windows.Forms.Application.Idle -= new EventHandler(Application_Idle);

      TestAndExecuteCommandline(_args, _application, CommandlineActivation.Delayed);
      
      // An empty window is created when the delayed handlers opened no workspace, so the user
      // always sees one.
      if (_application.Workspaces.Length == 0)
      {
        _application.NewWorkspace(false);
      }
    }

    private static bool _ignoreUnhandledExceptions = false;
    private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
      // Note that this handler is only used when running as a windows form app
      if (_ignoreUnhandledExceptions == false)
      {
        _logger.Error("Unhandled exception!", e.Exception);

          // If the user chooses to exit, each workspace is closed before the Application object,
          // and Windows Forms is told to exit last.
          using (UnhandledExceptionDialog form = new UnhandledExceptionDialog(e.Exception))
          {
            form.ShowDialog();
            if (form.ExitApplication)
            {
              if (_application != null)
              {
                foreach (IWorkspace workspace in _application.Workspaces)
                  workspace.Close();

                _application.Close();
              }

              System.Windows.Forms.Application.Exit();
            }
          }
      }
    }

    private static void app_ActivateWorkspace(object sender, WorkspaceArgs e)
    {
      // Every top-level form in the app context is cast to WorkspaceWindow, so this assumes the
      // context holds only workspace windows.
      foreach (Form form in WorkspaceWindow.AppContext.TopLevelForms)
      {
        if (((WorkspaceWindow)form).Workspace == e.Workspace)
        {
          form.Activate();
        }
      }
    }

    private static void OnWorkspaceAdded(object sender, WorkspaceArgs args)
    {
      // Automatic workspaces get no window.
      if (args.Workspace.IsAutomatic == false)
      {
        WorkspaceWindow test = null;
        // Creating a window throws LicenseException when no valid licence exists. The wizard is
        // then shown, and after a successful activation the loop tries again. If activation fails,
        // the loop breaks with test still null, which leads to the message and the program's exit
        // below.
        while (test == null)
        {// Retry loop for in-app activation after installation and expiration
          try
          {
            test = new WorkspaceWindow(_application);
          }
          catch (LicenseException)
          {
            using (LicensingWizard licenceWizard = new LicensingWizard())
            {
              licenceWizard.ShowDialog();

              if (!licenceWizard.LicenseActivated)
                break;
            }

          }
        }

        if (test != null)
        {
          // The location is corrected before the workspace is assigned and the window is shown.
          AppUtilities.CorrectWindowLocation(test);

          // Don't add the workspace until after all the other visible ones
          // have been loaded. The workspace call will indirectly fire the
          // ControlCreated event is being hooked up to here, and we don't need to
          // process it, besides it causes and a problem to happen.
          test.Workspace = args.Workspace;

          test.Show();
        }
        else
        {
          MessageBox.Show(Strings.ValidLicenseNotFoundEVRALIX);
          System.Windows.Forms.Application.Exit();
        }
      }
    }
  #endregion //Event Handlers
  #region File Extension Association
  
  /// <summary>
  /// Associates the "zdb" extension with this executable, using icon index 1 of the assembly file.
  /// The open command passes the chosen file as one quoted argument. Any failure is logged, and
  /// startup carries on.
  /// </summary>
  private static void RegisterDatabaseFileExtensions()
  {
    try
    {
      FileAssociation fileAssociation = new FileAssociation();
      fileAssociation.Extension = "zdb";
      fileAssociation.ContentType = "application/NeuroScore";
      fileAssociation.FullName = "NeuroScore Database File";
      fileAssociation.ProperName = "NeuroScore Database File";
      fileAssociation.IconPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
      fileAssociation.IconIndex = 1;
      fileAssociation.AddCommand("open", System.Windows.Forms.Application.ExecutablePath + " \"%1\"");
      fileAssociation.Create();
    }
    catch (Exception ex)
    {
      _logger.Error("Failed to register extensions.", ex);
    }
  }

  private static void RegisterDataFileExtensions()
  {
      // Don't register the file extensions.
  }
 
  #endregion // File extension association

    //---- Variables ----------------------
    #region Variables

    static string[] _args;

    /// <summary>
    /// The Application object
    /// </summary>
    private static BraneRix.UI.Core.Application _application = null;

    /// <summary>
    /// Created when the type initializes, so logging is ready before Main's first line.
    /// </summary>
    static private log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(Program));

    #endregion
  }
}
