/*
 * Runs a headless batch job from command-line switches. It parses them into settings, starts the
 * application and opens the recording found under the base folder. It then optionally analyzes the
 * recording, exports it, and writes per-night parameter XML and trend images. WmCommandLineHandler
 * claims argument lists that start with /wm and passes them to HandleCommandLine, which threads
 * one WmCommandContext through every step. The context holds the settings, application, workspace,
 * per-night echo fragments and an XML error log, and steps append coded errors to that log instead
 * of stopping. Analysis runs before export because it saves the Automatic scoring group that the
 * export activates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.ReportEngine;
using BraneRix.UI.Forms.Controls;
using System.Drawing.Imaging;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using System.Drawing;
using System.IO;
using System.Xml;

namespace BraneRix.Viewer.CommandLineHandlers.WmCommandLine
{
   // Sample command:
   // NeuroScore.exe /wm /d "F:\Patients\F3CC6I" /a "Global Limits" /i "BodyPositionScore.xml" /e "Default Device.xml"

   // Errorcodes
   // 0 - unknown error
   // 1 - analysis did not finish because of an error
   // 2 - failed to load analysis protocol
   // 3 - plug-in not located
   // 4 - failed to load recording
   // 6 - Report template not located
   // 8 - Failed to generate image

   class WmCommandContext
   {
      /// <summary>
      /// Echo fragments keyed by night number. Each value holds the raw outer XML of every echo
      /// element read from that night's stripe file, in document order.
      /// </summary>
      Dictionary<int, List<string>> _echos = new Dictionary<int,List<string>>();

      /// <summary>
      /// Open error log writer. It stays null when OpenErrorLog was not called or could not create
      /// the file, and WriteError and CloseErrorLog then do nothing.
      /// </summary>
      System.Xml.XmlTextWriter _writer;

      internal WmCommandSettings Settings { get; set; }

      internal IApplication Application { get; set; }

      internal IWorkspace Workspace { get; set; }

      internal void Close()
      {
         // The workspace is closed before the application. Either may be null when start-up
         // stopped early, and that close is then skipped.
         if (this.Workspace != null)
            this.Workspace.Close();

         if (this.Application != null)
            this.Application.Close();
      }

      internal void AddEcho(int nightNumber, string echo)
      {
         // The night's list is created on first use, so nights can be added in any order.
         if (!_echos.ContainsKey(nightNumber))
            _echos.Add(nightNumber, new List<string>());

         _echos[nightNumber].Add(echo);
      }

      internal string[] GetEcho(int nightNumber)
      {
         // Returns a copy of the night's echoes, or null when that night had none, so callers must
         // check for null.
         if (_echos.ContainsKey(nightNumber))
            return _echos[nightNumber].ToArray();

         return null;
      }

      internal void WriteError(int code, string comment, string stack)
      {
         if (_writer != null)
         {
            // Appends one error element with code, comment and stack children; for example, code 4
            // carries the failed base path as comment and an empty stack.
            _writer.WriteStartElement("error");

            _writer.WriteElementString("code", code.ToString());
            _writer.WriteElementString("comment", comment);
            _writer.WriteElementString("stack", stack);

            _writer.WriteEndElement();
         }
      }

      internal void OpenErrorLog()
      {
         // The log is written as ErrorLog.xml directly in the base folder, so the base path must
         // exist before this is called.
         string fileName = Path.Combine(this.Settings.BasePath, "ErrorLog.xml");

         System.Xml.XmlTextWriter writer = null;
         try
         {
            writer = new System.Xml.XmlTextWriter(fileName, System.Text.Encoding.UTF8);
            _writer = writer;
            
            _writer.WriteStartDocument();
            // The root errors element is opened here and ended by CloseErrorLog, so the two calls
            // must be paired for the file to be complete XML.
            _writer.WriteStartElement("errors");
         }
         catch
         {
            // Creation failures are swallowed, and the job continues without a log.
            if (writer != null)
               writer.Close();
         }

      }

      internal void CloseErrorLog()
      {
         if (_writer != null)
         {
            // Ends the root element and the document started by OpenErrorLog, then releases the
            // file.
            _writer.WriteEndElement();
            _writer.WriteEndDocument();
            _writer.Close();
         }
      }
   }


   class WmCommandLineHandler : ICommandLineHandler
   {
      #region ICommandLineHandler Members

      public CommandlineActivation Activation
      {
         get { return CommandlineActivation.Default; }
      }

      public bool CanHandle(string[] args)
      {
         // Claims the arguments only when the first one is /wm in any letter case, such as "/WM".
         // Null or empty argument lists are declined.
         if (args != null && args.Length > 0 && args[0].ToLower() == "/wm")
            return true;

         return false;
      }

      public CommandDescription Description
      {
         get { return null; }
      }

      /// <summary>
      /// State and activation info are ignored. The full argument list, including the leading /wm,
      /// goes to the batch handler.
      /// </summary>
      public void Activate(object state, CommandActivationInfo info, params string[] args)
      {
         WmCommands.HandleCommandLine(args);
      }

      #endregion
   }

   static class WmCommands
   {
      public static void HandleCommandLine(string[] args)
      {
         // Lower the min analysis duration since some white sampels are less than 30 sec.
         BraneRix.ComponentModel.Constants.Settings.MinimumAnalysisRegionDuration = 0;

         // One context is shared by every step, and the finally block closes it whatever succeeded
         // before a failure.
         WmCommandContext context = new WmCommandContext();

         try
         {
            context.Settings = ProcessCommandLine(args);

            // Settings are null when fewer than two entries were parsed, and invalid when no
            // single /d value was given. Both cases end with a console message only, because the
            // error log is not open yet; the finally calls then find nothing to close.
            if (context.Settings == null || !context.Settings.IsValid)
            {
               System.Console.WriteLine("Error! Base path invalid or no study ID set.");
               return;
            }

            // This is checked before the error log opens, because ErrorLog.xml is created in this
            // folder.
            if (!System.IO.Directory.Exists(context.Settings.BasePath))
            {
               System.Console.WriteLine("Error! Base path folder not available.");
               return;
            }

            // Initiate error log.
            context.OpenErrorLog();

            // The application must exist before OpenRecording, which scans through it. Exceptions
            // from here on are logged as code 0 by the catch below.
            InitializeApplication(context);

            // Locate the recording and open it
            OpenRecording(context);

            // Set the RecID.
            if(!string.IsNullOrEmpty(context.Settings.StudyID))
            {
               // A /id value replaces the recording's RecID. If no recording could be opened,
               // Workspace is null here and the resulting exception is logged as error 0.
               context.Workspace.Recording.Info.RecID = context.Settings.StudyID;
            }
            else
            {
               // Without /id, the recording's own ID is copied back, so statistics file names
               // still carry an ID.
               context.Settings.StudyID = context.Workspace.Recording.Info.RecID;
            }

            // Analysis runs before export so that the Automatic group it saves is the one
            // ExportRecording activates. Images and statistics come last and share one per-night
            // pass.
            if (context.Settings.Analyze)
               AnalyzeRecording(context);

            if (context.Settings.ExportRecording)
               ExportRecording(context);

            if (context.Settings.ExportImages || context.Settings.ExportStatistics)
               ExportAllStatistics(context);
         }
         catch (Exception x)
         {
            // Any exception that escapes a step skips the remaining steps and is recorded as error
            // code 0 with its message and stack trace.
            context.WriteError(0, x.Message, x.StackTrace);
         }
         finally
         {
            // The log is closed before the workspace and application, so the last error element is
            // written even if closing them throws.
            context.CloseErrorLog();
            context.Close();
         }
      }

      static void TestRecording(WmCommandContext context)
      {
         if (!context.Workspace.IsLoaded)
            context.WriteError(1000, "Recording has not been loaded", string.Empty);

         TimeSpan recordingDuration = context.Workspace.Recording.Duration;
         if (recordingDuration < TimeSpan.FromHours(1))
            context.WriteError(1001, 
               string.Format("Recording is too short, need to be at lest 1 hour but is {0} hours.", recordingDuration.TotalHours), string.Empty);

         ISignal saturationSignal = context.Workspace.Recording.Signals[BraneRix.ComponentModel.SignalTypes.Saturation];
         if (saturationSignal == null)
            context.WriteError(1002, "Oximetry signals are missing.", string.Empty);
         else if (saturationSignal.NumberOfSamples == 0)
            context.WriteError(1003, "Oximetry signals contain no data.", string.Empty);
      }

      static void ExportAllStatistics(WmCommandContext context)
      {
         // Set the whole recording.
         context.Workspace.ActivePeriod = new WholeRecordingPeriod(context.Workspace.Recording, "Whole Recording");

         // Create the scoring controller
         ScoringsController controller = new ScoringsController(context.Workspace.Recording, context.Workspace.ScoringWriter);

         // Get recording periods
         ISignal[] signals = context.Workspace.Recording.Signals.ToArray();
         Period[] recordingPeriods = GetNightPeriods(signals);

         // Get report periods
         ReportPeriods actualFullPeriods = new ReportPeriods();
         // Day periods come from the report engine, initialized while the whole-recording period
         // set above is active.
         actualFullPeriods.Initialize(context.Workspace);

         // Loop through the recording periods
         int nightCounter = 1;
         // Night numbers count only days that have a matching stripe file. With three days and
         // files for _n1_ and _n2_, day one loads n1, day two loads n2, and day three finds no
         // _n3_ file and is skipped. If day one had no _n1_ file, day two would look for _n1_
         // instead.
         foreach (ReportPeriod actualRecordingPeriod in actualFullPeriods.Days)
         {
            // Clearing happens for every day, including days later skipped for lack of a stripe
            // file.
            controller.Clear();

            // Get the ful recording period
            Period periodEnclosureForStatistics = actualRecordingPeriod.Enclosure;

            // Load scoring
            string outputFolder = LoadStripesScoring(nightCounter, periodEnclosureForStatistics, context, controller);
            // An empty folder means no stripe file was found for this night, so the day is skipped
            // and the counter is not advanced. Otherwise OutputFolder becomes the stripe file's
            // folder, replacing any /o value for this night and the ones after it.
            if (String.IsNullOrEmpty(outputFolder) == false)
            {
               // Set the analysis period
               context.Workspace.ActivePeriod = new RecordingPeriod(periodEnclosureForStatistics.From, periodEnclosureForStatistics.To, string.Format("N{0}", nightCounter));

               // Set the output folder.
               context.Settings.OutputFolder = outputFolder;

               // Write out parameter files
               if (context.Settings.ExportStatistics)
                  ExportStatistics(context, nightCounter);

               // Write out image files.
               if (context.Settings.ExportImages)
                  ExportImages(context, nightCounter, actualRecordingPeriod.AnalysisTimeStatistics.Time.Periods.Enclosing);

               nightCounter++;
            }
         }
      }

      /// <summary>
      /// Gets an array of periods that describes the nights in the recording.
      /// </summary>
      /// <param name="signals"></param>
      /// <returns></returns>
      static Period[] GetNightPeriods(ISignal[] signals)
      {
         // The enclosing period is built from the signals' start and stop times. The out argument
         // then reassigns it, and only the explicit day periods are returned.
         Period enclosingPeriod = new Period(SignalUtility.GetStartTime(signals), SignalUtility.GetStopTime(signals));

         Period[] periods = ReportUtilities.GetExplicitDayPeriods(enclosingPeriod, SignalUtility.SignalsToPeriods(signals),
            out enclosingPeriod);
         return periods;
      }

      static string LoadStripesScoring(int nightCounter, Period period, WmCommandContext context, ScoringsController controller)
      {
         // We need to work with obfuscated recording paths in the testing env. So finding stripe files is now 
         // focused on locating strings of the typical format per night.
         string postfix = string.Format("_n{0}_", nightCounter);
         string stripesFilename = string.Empty;
         // For night 2 the suffix is _n2_, and names are lower-cased before matching, so
         // Study_N2_Stripes.xml matches. The trailing underscore keeps night 1 from matching
         // _n10_. When several files match, the last one listed is used because the loop does not
         // stop.
         foreach (string filename in context.Settings.StripesFileNames)
         {
            if (filename.ToLower().Contains(postfix))
            {
               stripesFilename = filename;
            }
         }

         // With no match the name stays empty, File.Exists returns false, and the empty return
         // tells the caller to skip the night.
         if(File.Exists(stripesFilename))
         {
            WmCommandScoringReader reader = new WmCommandScoringReader(stripesFilename, period.From, context.Settings.IgnoreUpright, nightCounter);
            context.Workspace.Recording.Scorings.Load(reader);

            // Exctact and load echos..
            controller.ActivateGroup("Watermark Annotation " + nightCounter.ToString());
            // Scorings are read first, then the night's annotation group is activated, and the
            // same file is read again as XML for its echo elements.
            LoadEchos(stripesFilename, nightCounter, context);

            // The stripe file's folder becomes the night's output folder.
            return Path.GetDirectoryName(stripesFilename);
         }

         return string.Empty;
      }

      static void LoadEchos(string stripesFile, int nightNumber, WmCommandContext context)
      {
         // Any load or parse failure is ignored and leaves the night without echoes.
         try
         {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external references in the stripe file are not fetched while it
            // loads.
            doc.XmlResolver = null;
            doc.Load(stripesFile);

            // This matches echo elements at any depth below the root.
            XmlNodeList echoNodes = doc.DocumentElement.SelectNodes(".//echo");

            foreach (XmlNode echoNode in echoNodes)
            {
               context.AddEcho(nightNumber, echoNode.OuterXml);
            }
         }
         catch
         {
         }
      }

      static void ExportImages(WmCommandContext context, int nightCounter, Period period)
      {
         // The /i value is looked up as a report template by name. Without a match, error 6 is
         // logged and no images are written.
         IReportDescription reportDescription = context.Application.ReportManager.FindReport(context.Settings.ReportTemplate);

         // Not Generic :/ BEGIN
         // To much crosslinking to change when your a hurry.
         // This was moved from the Export method in the plugin to avoid summaries per
         // individual nights in a recording.
         if (reportDescription != null)
         {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // The template's Description is itself XML, and its ReportPart elements are walked in
            // document order.
            doc.LoadXml(reportDescription.Description);

            XmlNodeList reportParts = doc.DocumentElement.SelectNodes(".//ReportPart");

            // Locate the title from the template
            string headerName = string.Empty;

            // Order matters: a title part sets the name used by every TrendOverview part after it.
            // A trend part placed before any title yields file names like _N1.png.
            foreach (XmlNode reportPart in reportParts)
            {

               // Parts without an ID child are skipped.
               if (reportPart["ID"] != null)
               {
                  string templateID = reportPart["ID"].InnerText;

                  // Export image and header..
                  if (templateID == "BraneRix.ReportPart.Title" || templateID == "BraneRix.ReportPart.SimpleTitle")
                     headerName = GetHeaderName(reportPart, reportDescription);
                  else if (templateID == "BraneRix.ReportPart.TrendOverview")
                     ExportImage(reportPart, context, nightCounter, period, headerName);
               }
            }
         }
         else
         {
            context.WriteError(6, "Image report not located: " + context.Settings.ReportTemplate, string.Empty);
         }
      }

      static void ExportImage(XmlNode reportPartNode, WmCommandContext context, int nightCounter, Period period, string name)
      {
         XmlNodeList itemNodes = reportPartNode.SelectNodes(".//Item");

         // Images go to an Images subfolder of OutputFolder, which ExportAllStatistics has set to
         // the stripe file's folder for this night.
         string outputFolder = GetOuputDirectory(context, nightCounter);
         outputFolder = System.IO.Path.Combine(outputFolder, "Images");

         // If the dirctory does not exist, create it here.
         try
         {
            // Creation errors are ignored here. A later save into a missing folder throws, and
            // HandleCommandLine catches it as error 0.
            if (!System.IO.Directory.Exists(outputFolder))
               System.IO.Directory.CreateDirectory(outputFolder);
         }
         catch { }

         // The time periods of the statistics under FullTypes.Signal.Invalid for this period are
         // passed to the renderer with every trend.
         CategoryStatisticsCollection statistics = context.Workspace.ActiveStatistics[period][FullTypes.Signal.Invalid];

         foreach (XmlNode itemNode in itemNodes)
         {
            // Only Item elements keyed TrendOverview are rendered. Their Value text is the trend
            // parameter string, drawn at ImageWidth, which is 700 unless /iw gave a number.
            if (itemNode["Key"] != null && itemNode["Key"].InnerText == "TrendOverview")
            {
               string paramString = itemNode["Value"].InnerText;

               TrendViewGenerator generator = new TrendViewGenerator(context.Workspace);

               Image image = generator.RenderGraph(paramString, (float)context.Settings.ImageWidth, period, statistics.Time.Periods);

               if (image != null)
               {
                  // Write the file to disk..
                  string fileName = Path.Combine(outputFolder, string.Format("{0}_N{1}.png", name, nightCounter));
                  // File names join header and night: header Trend on night 2 gives Trend_N2.png.
                  // Several trend items under the same header write the same file.
                  image.Save(fileName, ImageFormat.Png);
               }
               else
               {
                  // A null image is logged as error 8, and the remaining items still render.
                  context.WriteError(8, "Failed to generate image: " + name, string.Empty);
               }
            }
         }
      }

      static string GetHeaderName(XmlNode reportPartNode, IReportDescription description)
      {
         // Uses the first Value element found below the title part, and falls back to the
         // template's Name when the part has none.
         XmlNode valueNode = reportPartNode.SelectSingleNode(".//Value");
         if (valueNode != null)
         {
            return valueNode.InnerText;
         }
         return description.Name;
      }
      // Not Generic :/ END

      static void ExportStatistics(WmCommandContext context, int nightNumber)
      {
         // Create the filename
         string filename = string.Format("{0}_N{1}_ReportParameters.xml", context.Settings.StudyID, nightNumber);

         // Get the output path.
         string path = GetOuputDirectory(context, nightNumber);
         // For StudyID S1 on night 2, this writes S1_N2_ReportParameters.xml into the night's
         // output folder, creating the folder if needed.
         if (!Directory.Exists(path))
            Directory.CreateDirectory(path);

         // Build full path
         path = Path.Combine(path, filename);

         // Create XML file.
         XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);

         try
         {
            // Write out the XML file here.
            writer.WriteStartDocument();

            writer.WriteStartElement("parameters");

            // Only workspace parameters are written, each as a parameter element with id, value
            // and unit. A parameter that throws is skipped and the rest continue.
            foreach (IParameter parameter in context.Application.Parameters)
            {
               try
               {
                  if (parameter is IWorkspaceParameter)
                  {
                     string value = ((IWorkspaceParameter)parameter).GetValueAsString(context.Workspace);

                     writer.WriteStartElement("parameter");

                     writer.WriteElementString("id", parameter.Name);
                     writer.WriteElementString("value", value);
                     writer.WriteElementString("unit", ((IWorkspaceParameter)parameter).Unit);

                     writer.WriteEndElement();
                  }
               }
               catch
               {
               }
            }


            // Echo fragments from the stripe file are copied unescaped after the parameters,
            // inside the root element.
            string[] echos = context.GetEcho(nightNumber);
            if (echos != null && echos.Length > 0)
            {
               foreach (string echo in echos)
               {
                  writer.WriteRaw(echo);
               }
            }

            writer.WriteEndElement();

            writer.WriteEndDocument();
         }
         finally
         {
            // The writer is closed even when writing fails, which releases the file.
            writer.Close();
         }
      }

      /// <summary>
      /// Returns OutputFolder when it is set and BasePath otherwise, so nights share one folder
      /// unless ExportAllStatistics changes OutputFolder between them.
      /// </summary>
      static string GetOuputDirectory(WmCommandContext context, int nightNumber)
      {
         // Base is obligatory
         string path = string.IsNullOrEmpty(context.Settings.OutputFolder) ? context.Settings.BasePath : context.Settings.OutputFolder;

         return path;
      }

      static void AnalyzeRecording(WmCommandContext context)
      {
         // The /a value names the protocol. Without a match, error 2 is logged and scorings stay
         // untouched.
         IAnalysisProtocol protocol = context.Application.AnalysisProtocolManager.Protocols.Find(context.Settings.AnalysisProtocol);

         if (protocol != null)
         {
            // Creat/controller for out scorings
            ScoringsController controller = new ScoringsController(context.Workspace.Recording, context.Workspace.ScoringWriter);

            // Clear all scorings
            controller.Clear();

            // Delete all existing automatic scorings
            controller.DeleteGroup("Automatic");

            // Analyze with the protocol
            context.Workspace.Analysis.Start(protocol, context.Workspace.EpochSize, context.Workspace.ActivePeriod, true);

            // Safe the new automatic scorings
            controller.SaveActiveGroupAs("Automatic");

            // Scorings are saved as Automatic before the status check. A canceled run therefore
            // still leaves its output in that group and is reported as error 1.
            if (context.Workspace.Analysis.Status == AnalysisEngineStatus.Canceled)
            {
               context.WriteError(1, "Analysis protocol failed!", string.Empty);
               return;
            }
         }
         else
         {
            context.WriteError(2, "Failed to located the analysis protocol: " + context.Settings.AnalysisProtocol, string.Empty);
         }
      }

      static void ExportRecording(WmCommandContext context)
      {
         // Only the plugin registered as BraneRix.WatermarkExport is used; without it, error 3 is
         // logged.
         IRecordingExport watermarkExport = context.Application.Exports.GetExport("BraneRix.WatermarkExport");

         if (watermarkExport != null)
         {
            // Creat/controller for out scorings
            ScoringsController controller = new ScoringsController(context.Workspace.Recording, context.Workspace.ScoringWriter);

            // Activate the Automatic group, which we've saved if analysis has been run.
            // Otherwise we export the scorings loaded.
            controller.ActivateGroup("Automatic");

            List<ISignal> exportedSignals = new List<ISignal>();

            // An empty or missing /e path fails File.Exists, so every recording signal is
            // exported. Otherwise the definition file picks the signals.
            if (File.Exists(context.Settings.ExportDefinitionFilePath))
            {
               ProcessExportedSignals(context, exportedSignals);
            }
            else
            {
               exportedSignals.AddRange(context.Workspace.Recording.Signals.ToArray());
            }

            // Use full recording for all statistics.
            watermarkExport.Export(context.Settings.BasePath, context.Workspace.Recording.Info, exportedSignals.ToArray(), 
               context.Workspace.Recording.Scorings.Active.Find(), context.Workspace.ActivePeriod);
         }
         else
         {
            context.WriteError(3, "Failed to locate Watermark export plugin.", string.Empty);
         }
      }

      static void ProcessExportedSignals(WmCommandContext context, List<ISignal> exportedSignals)
      {
         XmlDocument doc = new XmlDocument();
         doc.XmlResolver = null;
         doc.Load(context.Settings.ExportDefinitionFilePath);

         // Channels are read in document order, which also sets the order of the exported signals.
         XmlNodeList channelNodes = doc.DocumentElement.SelectNodes(".//Channel");
         foreach (XmlNode channelNode in channelNodes)
         {
            // A channel needs an OutputStatus of "on" in any letter case, such as "ON". Channels
            // without that element are skipped just like "off" ones.
            if (channelNode["OutputStatus"] != null)
            {
               string outputStatus = channelNode["OutputStatus"].InnerText;

               if (outputStatus.ToLower() != "on")
                  continue;

               if (channelNode["ChannelName"] != null)
               {
                  string signalName = channelNode["ChannelName"].InnerText;
                  // Where the lookup yields null, the channel is dropped.
                  ISignal signal = context.Workspace.Recording.Signals[signalName];

                  if (signal != null && channelNode["SampleRate"] != null)
                  {
                     double value;
                     if (Utilities.TryParseInvariant(channelNode["SampleRate"].InnerText, out value))
                     {
                        // Rates within 0.1 of the signal's own rate are kept as is. A signal at
                        // 256 with a requested 256.05 is kept, while 256 against 128 differs by
                        // 128 and is wrapped in a filter at 128. An unparsable rate leaves the
                        // signal unchanged.
                        double diff = Math.Abs(signal.SamplingRate - value);

                        // Set a max allowed diff
                        if (diff > 0.1)
                        {
                           // We need to resample, but the ExportSignals need to be immutable.
                           signal = new SignalMRFilter(signal, value);
                        }
                     }
                  }

                  if (signal != null)
                     exportedSignals.Add(signal);

               }
            }
         }
      }

      static void OpenRecording(WmCommandContext context)
      {
         // The base folder is scanned through the application, so InitializeApplication must have
         // run first.
         IScanResult[] results = context.Application.Scan(context.Settings.BasePath);

         IScanResult actualResult = null;
         // Only the first scan result whose type contains "LORVITOR" is opened.
         foreach (IScanResult result in results)
         {
            if (result.ScanType.Contains("LORVITOR"))
            {
               actualResult = result;
               break;
            }
         }

         if (actualResult != null)
         {
            // A new workspace opens the chosen scan result and is stored on the context. Later
            // steps read it without null checks.
            Workspace workspace = new Workspace(true, context.Application);
            workspace.AddToLibrary = false;

            workspace.Open(actualResult);

            context.Workspace = workspace;

            // Add a Watermark specific signal
            try
            {
               WatermarkGravityPositionSignal signal = new WatermarkGravityPositionSignal();
               // The extra signal is added only when SetSignals and Initialize both return true.
               // Any exception is ignored, and the recording stays open without it.
               if (signal.SetSignals(workspace.Recording.Signals) && signal.Initialize())
               {
                  workspace.Recording.Signals.Add(signal);
               }
            }
            catch { }
         }
         else
         {
            // With no matching scan result the workspace stays null. The next step in
            // HandleCommandLine then throws and is logged as error 0 after this error 4.
            context.WriteError(4, "Failed to open recording: " + context.Settings.BasePath, string.Empty);
         }
      }

      static void InitializeApplication(WmCommandContext context)
      {
         BraneRix.UI.Core.Application application = new BraneRix.UI.Core.Application();
         
         // Data, settings and then the application itself are initialized, in that order, before
         // the instance is placed on the context.
         application.InitializeData();
         application.InitializeApplicationSettings();
         application.Initialize();

         context.Application = application;
      }

      static WmCommandSettings ProcessCommandLine(string[] args)
      {
         WmCommandSettings settings = new WmCommandSettings();

         CommandLineParser parser = new CommandLineParser();
         parser.Parse(args);

         // Fewer than two parsed entries yields null, which HandleCommandLine reports as an
         // invalid base path.
         if (parser.Entries.Length < 2)
            return null;

         CommandLineParser.CommandLineEntry directory = parser.FindSwitch("/d");
         CommandLineParser.CommandLineEntry id = parser.FindSwitch("/id");
         CommandLineParser.CommandLineEntry analysis = parser.FindSwitch("/a");
         CommandLineParser.CommandLineEntry export = parser.FindSwitch("/e");
         CommandLineParser.CommandLineEntry stat = parser.FindSwitch("/s");
         CommandLineParser.CommandLineEntry image = parser.FindSwitch("/i");
         CommandLineParser.CommandLineEntry imageWidth = parser.FindSwitch("/iw");
         CommandLineParser.CommandLineEntry outputFolder = parser.FindSwitch("/o");
         CommandLineParser.CommandLineEntry ignoreUpright = parser.FindSwitch("/u");

         // A switch value counts only when there is exactly one. "/d X" sets BasePath to X, while
         // /d with no value or two values leaves it empty and the settings invalid.
         settings.BasePath = directory != null ? directory.Data.Count == 1 ? directory.Data[0] : string.Empty : string.Empty;
         settings.StudyID = id != null ? id.Data.Count == 1 ? id.Data[0] : string.Empty : string.Empty;
         // Flags follow switch presence alone. For example, /a with no value still turns analysis
         // on with an empty protocol name, and /i, /e and /o behave the same way.
         settings.Analyze = !(analysis == null);
         settings.AnalysisProtocol = settings.Analyze && analysis.Data.Count == 1 ? analysis.Data[0] : string.Empty;

         settings.ExportImages = !(image == null);
         settings.ReportTemplate = settings.ExportImages && image.Data.Count == 1 ? image.Data[0] : string.Empty;

         settings.ExportRecording = !(export == null);
         settings.ExportDefinitionFilePath = settings.ExportRecording && export.Data.Count == 1 ? export.Data[0] : string.Empty;

         settings.ExportStatistics = !(stat == null);
         // Stripe files are collected only when /s or /i is present, and every value after /s is
         // taken: /s a_n1_.xml b_n2_.xml gives two files.
         if (settings.ExportStatistics || settings.ExportImages)
         {
            // Get the scorings files listed.
            if (stat != null && stat.Data != null)
            {
               foreach (string filename in stat.Data)
               {
                  settings.AddStripeFile(filename);
               }
            }
         }

         settings.UseOutputFolder = !(outputFolder == null);
         settings.OutputFolder = settings.UseOutputFolder && outputFolder.Data.Count == 1 ? outputFolder.Data[0] : string.Empty;

         settings.IgnoreUpright = !(ignoreUpright == null);

         // Image width, that results in a decent reolution for the print.
         if(imageWidth != null && imageWidth.Data.Count == 1)
         {
            int value = 700;
            // A non-numeric /iw value leaves the width at the constructor default of 700; a value
            // such as 1200 replaces it.
            if(Int32.TryParse(imageWidth.Data[0], out value))
            {
               settings.ImageWidth = value;
            }
         }

         return settings;
      }
   }
}
