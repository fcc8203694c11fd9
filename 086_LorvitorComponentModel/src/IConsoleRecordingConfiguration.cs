/*
 * Read-only inputs for a console-driven recording: source file, recording id, subject and study
 * types.
 */
namespace Lorvitor.ComponentModel
{
    public interface IConsoleRecordingConfiguration
    {
        string SourceFile { get; }
        string RecordingId { get; }
        ISubjectInfo SubjectInfo { get; }
        string[] StudyTypes { get; }
    }
}
