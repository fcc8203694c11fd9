/*
 * Turns the recording's RTF interpretation notes into plain text with their application fields
 * filled in. Three separate ServerTextControl instances are used: the first converts the RTF to
 * the internal binary format, LoadFields fills in the field values, and the last reads the plain
 * text. Cancellation makes LoadFields return an empty array instead of a document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Lorvitor.ApplicationModel;
using TXTextControl;

namespace BraneRix.TXReportingSheets
{
    internal static class InterpretationNotesHelper
    {
        public static string Load(IWorkspace workspace, CancellationTokenSource cts)
        {
            var notes = workspace.Recording.Info.InterpretationNotes;
            var notesText = string.Empty;

            // Empty or null notes return an empty string without creating any text control.
            if (string.IsNullOrEmpty(notes))
                return notesText;

            byte[] doc;

            using (var tx = new ServerTextControl())
            {
                tx.Create();
                tx.Load(notes, StringStreamType.RichTextFormat, _loadSettings);

                // save the TXtextControl document
                tx.Save(out doc, BinaryStreamType.InternalUnicodeFormat);
            }

            var docFixed = LoadFields(doc, workspace, cts);

            using (var server = new ServerTextControl())
            {
                server.Create();
                server.Load(docFixed, BinaryStreamType.InternalUnicodeFormat, _loadSettings);

                notesText = server.Text;
            }

            return notesText;
        }

        /// <summary>
        /// Shared by every Load call so that application fields in both merge and form-field format
        /// are recognised.
        /// </summary>
        static readonly LoadSettings _loadSettings = new LoadSettings {ApplicationFieldFormat = ApplicationFieldFormat.MergeFormat | ApplicationFieldFormat.FormFieldFormat};

        /// <summary>
        /// Library fields are first collected across all text parts, and only then is each value
        /// generated and written into the same document. Fields defined as "InterpretationNotes"
        /// are removed instead of filled, so they contribute no text.
        /// </summary>
        private static byte[] LoadFields(byte[] doc, IWorkspace workspace, CancellationTokenSource cts)
        {
            var server = new ServerTextControl();
            try
            {
                server.Create();
                server.Load(doc, BinaryStreamType.InternalUnicodeFormat, _loadSettings);

                var lorvitorFields = new List<LorvitorField>();

                foreach (var part in server.TextParts.OfType<IFormattedText>())
                {
                    // Cancellation is checked before each part and each field and yields an empty
                    // array, never a partial document. The later value-filling loop does not check
                    // it.
                    if (cts.IsCancellationRequested)
                        return Array.Empty<byte>();

                    foreach (ApplicationField field in part.ApplicationFields.Cast<ApplicationField>().ToList())
                    {
                        if (cts.IsCancellationRequested)
                            return Array.Empty<byte>();

                        if(BraneRix.ReportEngine.TXUtilities.IsALorvitorField(field))
                        {
                            var lorvitorField = WordReportEditorControl.CreateLorvitorField(field);
                            
                            if (lorvitorField.FieldContent.Definition == "InterpretationNotes")
                            {
                                // The field is removed from the document's main collection while
                                // the loop is walking a snapshot of the part's collection. For the
                                // main text part these may be the same collection.
                                server.ApplicationFields.Remove(field);
                                continue;
                            }
                            lorvitorFields.Add(lorvitorField);
                        }
                    }
                }

                // notice the text control document may include text for other parts of the report.
                // for each field insert the value
                foreach (var field in lorvitorFields)
                {
                    // GenerateValueAsync returns void and sets Value before it returns.
                    field.GenerateValueAsync(workspace);
                    field.UpdateFieldWithValue(server, workspace, false);
                }

                var saveSettings = new SaveSettings();
                // Saved again in the internal format so that Load can read the result back with
                // the same settings.
                server.Save(out byte[] newDoc, BinaryStreamType.InternalUnicodeFormat, saveSettings);

                return newDoc;
            }
            finally
            {
                server?.Dispose();
            }
        }
    }
}
