/*
 * Overwrites patient fields of the loaded recording's subject info from command-line settings and
 * saves them. First name, last name, id and date of birth are each applied only when their setting
 * is non-empty, so omitted arguments keep the stored values. With no arguments, as in the plain
 * /patient example, nothing changes but the save still runs.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    internal class LorvitorPatientConfigurationTask : LorvitorCommandLineTask
    {
        /// <summary>
        /// Sets the exact format for the date of birth: "2000-12-20" parses to 20 December 2000,
        /// while "20-12-2000" or "2000-12-20T00:00" is rejected.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd";
        public override string Name { get { return "Edit patient information for recording"; } }

        public override string Description { get { return "Edits the patient information for recording"; } }

        public override string[] Usages
        {
            get
            {
                return new string[] { "/patient" };
            }
        }

        public override string OptionalArguments
        {
            get
            {
                return "/firstname <firstname> /lastname <lastname> /id <id> /DOB <ISODatestring>";
            }
        }

        public override string[] UsageExamples
        {
            get
            {
                return new string[] {"/patient", @"/patient /firstname ""John"" /lastname ""Smith"" /id ""JS123"" /DOB ""2000-12-20""" };
            }
        }

        protected override async Task<bool> Execute(ILorvitorCommandContext context)
        {
            LorvitorCommandLineSettings settings = context.Settings;

            if (context.Workspace == null || !context.Workspace.IsLoaded)
            {
                context.WriteError(LorvitorCommandLineErrorCodes.WorkspaceNotLoaded, "Recording not loaded for modification.", string.Empty);
                return false;
            }

            // Recording, Info and SubjectInfo are each null-checked, so a missing link at any
            // level ends the task with an error instead of a NullReferenceException.
            ISubjectInfo subjectInfo = context.Workspace.Recording?.Info?.SubjectInfo;
            if (subjectInfo == null)
            {
                context.WriteError(LorvitorCommandLineErrorCodes.WorkspaceNotLoaded, "Subject Info is not set", string.Empty);
                return false;
            }

            if (!string.IsNullOrEmpty(settings.RecordingPatientFirstName))
            {
                subjectInfo.FirstName = settings.RecordingPatientFirstName;
            }

            if (!string.IsNullOrEmpty(settings.RecordingPatientLastName))
            {
                subjectInfo.LastName = settings.RecordingPatientLastName;
            }

            if (!string.IsNullOrEmpty(settings.RecordingPatientId))
            {
                subjectInfo.ID = settings.RecordingPatientId;
            }

            if (!string.IsNullOrEmpty(settings.RecordingPatientDOB))
            {
                try
                {
                    // Invariant culture makes the parse independent of the machine's calendar and
                    // separators.
                    var dateOfBirth = DateTime.ParseExact(settings.RecordingPatientDOB, DateFormat, CultureInfo.InvariantCulture);
                    subjectInfo.DateOfBirth = dateOfBirth;
                }
                catch (Exception)
                {
                    context.WriteError(LorvitorCommandLineErrorCodes.WorkspaceNotLoaded, $"Please enter patient date of birth as \"YYYY-MM-DD\" ", string.Empty);
                    // The error is written and the exception is rethrown, so Execute ends with
                    // that exception and SaveSubjectInfo is not reached, even though names and id
                    // may already be set on the in-memory object above.
                    throw;
                }
            }

            context.Workspace.SaveSubjectInfo();
            return await Task.FromResult(true);
        }
    }
}
