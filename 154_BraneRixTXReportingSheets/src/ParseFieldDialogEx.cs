/*
 * Runs the same field resolution as ParseFieldDialog without any window. Given a report file, it
 * reads the report's macro lines, imports matching values into the document's application fields,
 * and replaces each field LorvitorField still rejects with a '?'. Macro lines come from unpacking
 * an embedded tool into the user's Documents folder, running OfficeScanner.exe on a copy of the
 * report, and filtering Module1 to lines mentioning Format or ESStatInfoUtils_. The scanner runs
 * on every call, and its output is read but not logged. All members are static and keep no state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.TXReportingSheets.Properties;
using TXTextControl;

namespace BraneRix.TXReportingSheets
{
    public class ParseFieldDialogEx
    {
        static readonly ILog Logger = LogManager.GetLogger(typeof(ParseFieldDialogEx));

        /// <summary>
        /// Nothing happens unless fileName has content. Import runs before the validity check, so
        /// fields a macro line resolves are kept, and only those still rejected afterwards become
        /// '?'.
        /// </summary>
        public static void ParseExternalFields(string fileName, ServerTextControl textControl, IParameters parameters)
        {

            string selectedFile = fileName;

            if (selectedFile.HasContent())
            {
                List<string> macroLines = ReadSomnoMacrosFromReport(selectedFile);

                TryToParseExternalFields(parameters, textControl, macroLines);

                // Remove invalid fields
                List<ApplicationField> invalidFields = new List<ApplicationField>();

                // Rejected fields are collected first and removed in a separate loop, so the
                // collection is not modified during enumeration.
                TextFieldCollectionBase.TextFieldEnumerator fieldEnumerator = (TextFieldCollectionBase.TextFieldEnumerator)textControl.ApplicationFields.GetEnumerator();
                while (fieldEnumerator.MoveNext())
                {
                    ApplicationField field = (ApplicationField)fieldEnumerator.Current;
                    LorvitorField iField = new LorvitorField(field);
                    if (iField.IsValidField == false)
                    {
                        invalidFields.Add(field);
                    }
                }
                foreach (ApplicationField field in invalidFields)
                {
                    // The caret moves to the field's start, the field is removed, and a '?' is
                    // written there as a visible mark.
                    textControl.InputPosition = new InputPosition(field.Start);
                    textControl.ApplicationFields.Remove(field);
                    textControl.Selection.Text = "?";
                }
            }
        }

        /// <summary>
        /// Each field's first parameter is looked up in quotes. For example, the line Fields("AHI")
        /// = Format(x) passes Format(x), the trimmed text after the first '=', to PerformImport.
        /// Fields without a matching line, or whose line has no '=', are skipped.
        /// </summary>
        private static void TryToParseExternalFields(IParameters parameters, ServerTextControl textControl,
            List<string> macroLines)
        {
            TextFieldCollectionBase.TextFieldEnumerator fieldEnumerator = (TextFieldCollectionBase.TextFieldEnumerator)textControl.ApplicationFields.GetEnumerator();
            while (fieldEnumerator.MoveNext())
            {
                ApplicationField field = (ApplicationField)fieldEnumerator.Current;

                string vbaLine = FindVBALine(macroLines, field.Parameters[0]);
                if (!string.IsNullOrEmpty(vbaLine))
                {
                    int valPos = vbaLine.IndexOf("=");
                    if (valPos != -1)
                    {
                        vbaLine = vbaLine.Substring(valPos + 1).Trim();
                        LorvitorField.PerformImport(field, vbaLine, parameters);
                    }
                }
            }
        }


        /// <summary>
        /// Never throws: on any failure, such as a missing Module1 after the scan, the error is
        /// logged and the lines read so far, usually none, are returned.
        /// </summary>
        private static List<string> ReadSomnoMacrosFromReport(string path)
        {
            var result = new List<string>();
            try
            {
                string macroToolLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Lorvitor Word Macro Extractor");
                string outputZipFile = Path.Combine(macroToolLocation, "output.zip");

                // Only the folder's existence decides whether the embedded tool is unpacked, so it
                // is unpacked only when this folder is missing.
                if (!Directory.Exists(macroToolLocation))
                {
                    Directory.CreateDirectory(macroToolLocation);

                    // Write the embedded file to disk
                    File.WriteAllBytes(outputZipFile, Resources.WordMacroExtractor);

                    using (ZipArchive archive = ZipFile.OpenRead(outputZipFile))
                    {
                        foreach (ZipArchiveEntry entry in archive.Entries)
                        {
                            string destinationPath = Path.Combine(macroToolLocation, entry.FullName);
                            string destinationDirectory = Path.GetDirectoryName(destinationPath);

                            if (!string.IsNullOrEmpty(destinationDirectory) && !Directory.Exists(destinationDirectory))
                            {
                                Directory.CreateDirectory(destinationDirectory);
                            }

                            // An empty Name marks a folder entry, which was created above and has
                            // nothing to extract.
                            if (!string.IsNullOrEmpty(entry.Name))
                            {
                                entry.ExtractToFile(destinationPath, true);
                            }
                        }
                    }

                    File.Delete(outputZipFile);
                }

                string somnoMacroRoot = Path.Combine(macroToolLocation, "WordMacroExtractor");
                // The module folder and the report copy are named after the report's file name
                // alone. Reports with the same name in different folders therefore share these
                // paths.
                var extractedMacroModule = Path.Combine(somnoMacroRoot, Path.GetFileName(path) + "-Macros");
                var somnoMacros = Path.Combine(somnoMacroRoot, Path.GetFileName(path));
                var macrosFilePath = Path.Combine(extractedMacroModule, "Module1");
                // A Module1 from an earlier scan of any file with the same name is removed, so
                // the scanner always runs on this report.
                if (File.Exists(macrosFilePath))
                {
                    File.Delete(macrosFilePath);
                }
                {
                    // A copy left with this name from an earlier call is overwritten.
                    File.Copy(path, somnoMacros, true);

                    //start a new process
                    var start = new ProcessStartInfo { WorkingDirectory = somnoMacroRoot };
                    start.FileName = Path.Combine(start.WorkingDirectory, "OfficeScanner.exe");
                    start.UseShellExecute = false;
                    start.RedirectStandardOutput = true;
                    start.Arguments = "\"" + Path.GetFileName(path) + "\"";
                    start.Arguments += " info";

                    // Output is drained before WaitForExit so the scanner cannot stall on a full
                    // pipe, and Module1 is read only after the scanner exits.
                    using (Process proc = Process.Start(start))
                    {
                        using (StreamReader reader = proc.StandardOutput)
                        {
                            reader.ReadToEnd();
                        }
                        proc.WaitForExit();
                    }


                    result.AddRange(File.ReadAllLines(macrosFilePath));

                    //Clean-up crew
                    try
                    {
                        File.Delete(somnoMacros);
                    }
                    catch (Exception ex)
                    {
                        // A copy that cannot be deleted is only logged; the macro lines already
                        // read are still returned.
                        Logger.Error("Error deleting file " + somnoMacros + ": " + ex.Message);
                    }
                }

                // Delete bad lines
                int index = 0;
                // index advances only for kept lines, because RemoveAt moves the next line into
                // the current slot.
                while (index < result.Count)
                {
                    var item = result[index];
                    if (!item.Contains("Format") && !item.Contains("ESStatInfoUtils_"))
                    {
                        result.RemoveAt(index);
                        continue;
                    }

                    index++;
                }

            }
            catch (Exception ex)
            {
                Logger.Error("Could not read Somno macros from report: " + ex.MessageWithInner());
            }

            return result;
        }

        /// <summary>
        /// Returns the first line containing name in double quotes, or an empty string. For
        /// example, AHI matches "AHI" but not "AHI2".
        /// </summary>
        private static string FindVBALine(List<string> macroLines, string name)
        {
            foreach (string line in macroLines)
            {
                if (line.Contains("\"" + name + "\""))
                {
                    return line;
                }
            }
            return string.Empty;
        }
    }
}
