/*
 * Holds a single settable MarkerId string, with no logic or validation attached.
 */
namespace Lorvitor.RecordingServerCore.Model
{
    public class BioCalDeleted
    {
        public string MarkerId { get; set; }
    }
}
