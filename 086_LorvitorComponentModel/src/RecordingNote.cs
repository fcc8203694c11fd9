/*
 * Plain data holder pairing a note's text with its creator's name and a category.
 */
using Lorvitor.CommonStrings;

namespace Lorvitor.ComponentModel
{
    public class RecordingNote
    {
        public string Data { get; set; }
        public string CreatorName { get; set; }
        public RecordingNoteCategory Category { get; set; }
    }
}
